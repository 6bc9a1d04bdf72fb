/*
 * Popup listing the cup-rank reward tiers from CupRankDataHandler, with the player's current rank
 * shown above them. OnInit loads the reward array once and uses it to size the list, and
 * renderListItem reads it by index.
 */
using FairyGUI;

public class ChampionRewardsWindow : PopupWindow<ChampionBoardUI.ChampionRewardsNode>
{
    BaseUISource _uiSource;
    CupRankRewardConfig[] _cupRankDatas;
    public ChampionRewardsWindow()
        : base()
    {
        _uiSource = new BaseUISource(true, "ChampionBoardUI");
        AddUISource(_uiSource);
        PackageName = "ChampionBoardUI";
        ResourceName = "ChampionRewardsNode";
    }
    protected override void OnInit()
    {
        base.OnInit();
        _mainNode.list.itemRenderer = renderListItem;
        // Must be loaded before numItems is set, because that triggers renderListItem.
        _cupRankDatas = ConfigHandler<CupRankDataHandler>.Instance.getCupRankRewardDatas();
        _mainNode.list.numItems = _cupRankDatas.Length;
        updateInfo();
    }

    public override void Dispose()
    {
        _cupRankDatas = null;

        _uiSource.RemovePackage();
        base.Dispose();
    }
    void renderListItem(int index, GObject obj)
    {
        var node = obj as ChampionBoardUI.ChampionRewardsCellNode;
        // Cells get a 1-based index, so the first row has index 1.
        node.index = index + 1;
        node.reload(_cupRankDatas[index], _cupRankDatas.Length);
    }
    void updateInfo()
    {
        var rank = ConfigHandler<CupRankDataHandler>.Instance.rank;
        // For example, rank 1 selects "rank1" and -1 selects "noRank", while the label below still
        // shows the raw number such as "-1".
        this._mainNode.rankStatus.selectedPage = RankingCommon.judgmentRankingIcon(rank);
        this._mainNode.rankLevel.text = ObjectConvert.toString(rank);
    }
}
