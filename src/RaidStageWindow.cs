/*
 * Lists the stages of one raid and shows its remaining attempts and a countdown. OnInit fills the
 * stage list from the raid data handler and builds the count and VIP tip text. It also starts a
 * one-second timer for the countdown and subscribes to three raid notifications that re-read the
 * list and count. The add button opens a purchase window only while the player's VIP level still
 * allows another refresh purchase. Dispose stops the timer, drops the subscriptions and releases
 * the formatter and the package.
 */
using UnityEngine;

using FairyGUI;
using FairyGUIUtil;
using GameLib.NotificationCenter;

using RaidUI;
using CommonUI;
using BattleOverUI;

public class RaidStageWindow : PopupWindow<RaidStageNode>
{
    private DateTimeFormatter _dateTimeFormatter;
    private BaseUISource _uiSource;
    private RaidConfig _raidConfig;
    /// <summary>
    /// ReloadList caches these stage configs and sets the list's item count from their Count, which
    /// ListItemRenderer relies on when it indexes into them.
    /// </summary>
    private System.Collections.Generic.List<RaidStageConfig> _stageDatas;
    public ConfirmAniNode aniNode;
    private string _tips;
    public RaidStageWindow(RaidConfig raidConfig)
    {
        this._uiSource = new BaseUISource(true, "RaidUI");
        this.AddUISource(this._uiSource);
        PackageName = "RaidUI";
        ResourceName = "RaidStageNode";
        _raidConfig = raidConfig;
    }

    protected override void OnInit()
    {
        base.OnInit();
        _mainNode.refreshNode.addBtn.onClick.Add(AddTimesBtnEvent);
        _mainNode.stageList.itemRenderer = ListItemRenderer;
        _mainNode.bgNode.title = Common.LocalizedStringForKey(_raidConfig.Title, true);
        ReloadList();
        aniNode = _mainNode.aniNode as ConfirmAniNode;
        VipScoreData vipData = DataHandler<VipDataHandler>.Instance.GetVipScoreData();
        // The tip key embeds the VIP level read once here, e.g. level 3 gives
        // "vip3buyraidtimestips"; nothing in this window rebuilds it if the level changes.
        _tips = Common.LocalizedStringForKey(string.Format("vip{0}buyraidtimestips", vipData.Level), true);
        ReloadCount();
        // The formatter has to exist before the RefreshTimeLabel call below, which fills the label
        // at once instead of leaving it empty until the first timer tick.
        _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);
        RefreshTimeLabel(null);
        FairyGUI.Timers.inst.Add(1, 0, RefreshTimeLabel);
        NotificationCenter.Default.Register("RaidDataReloadAll", this, (NotificationMessage msg) =>
            {
                ReloadList();
                RefreshTimeLabel();
                ReloadCount();
            });
        NotificationCenter.Default.Register("RaidBuyRefreshResult", this, (NotificationMessage msg) =>
            {
                ReloadList();
                ReloadCount();
            });
        // After a battle result the list and counter are re-read, but the countdown label is left
        // to the timer.
        NotificationCenter.Default.Register("RaidBattleEndResult", this, (NotificationMessage msg) =>
            {
                ReloadList();
                ReloadCount();
            });
    }

    public override void Dispose()
    {
        _dateTimeFormatter.Dispose();
        _dateTimeFormatter = null;
        FairyGUI.Timers.inst.Remove(RefreshTimeLabel);
        NotificationCenter.Default.RemoveRegister("RaidDataReloadAll", this);
        NotificationCenter.Default.RemoveRegister("RaidBuyRefreshResult", this);
        NotificationCenter.Default.RemoveRegister("RaidBattleEndResult", this);
        _uiSource.RemovePackage();
        base.Dispose();
    }

    private void ReloadList()
    {
        _stageDatas = DataHandler<RaidDataHandler>.Instance.GetStageListData(_raidConfig.Id);
        _mainNode.stageList.numItems = _stageDatas.Count;
    }

    private void ReloadCount()
    {
        RaidData data = DataHandler<RaidDataHandler>.Instance.GetCacheData(_raidConfig.Id);
        // The cap is the raid's base count plus the refreshes already bought, e.g. base 3 with 2
        // refreshes shows "x/5". When no attempts remain, the current value is wrapped in red.
        int maxCount = _raidConfig.Count + data.RefreshCount;
        int currentCount = data.Count;
        string format = currentCount == 0 ? Common.LocalizedStringForKey("[color=#ff2a00]{0}[/color]/{1}", true) : "{0}/{1}";
        _mainNode.refreshNode.countLabel.text = string.Format(format, currentCount, maxCount);
    }

    private void ListItemRenderer(int index, GObject obj)
    {
        RaidStageCellNode stageCell = obj as RaidStageCellNode;
        stageCell.raidStageWindow = this;
        stageCell.Reload(_stageDatas[index]);
    }

    /// <summary>
    /// Searches only the list's current child objects for the cell showing stageId, and returns
    /// null if none matches.
    /// </summary>
    public RaidStageCellNode GetCellNode(int stageId)
    {
        foreach (GObject gObject in _mainNode.stageList.GetChildren())
        {
            RaidStageCellNode cellNode = gObject as RaidStageCellNode;
            if (ObjectConvert.isNull(cellNode) == false && cellNode.stageData.StageId == stageId)
            {
                return cellNode;
            }
        }
        return null;
    }

    private void AddTimesBtnEvent()
    {
        VipScoreData vipData = DataHandler<VipDataHandler>.Instance.GetVipScoreData();
        // Refresh limits are keyed by VIP level; if the level has no entry, buying is not offered
        // and the tip plays instead.
        RaidRefreshConfig raidrefreshConfig = MapFieldConvert.objectValue(_raidConfig.Refresh, vipData.Level, null);
        if (ObjectConvert.isNull(raidrefreshConfig) == true)
        {
            aniNode.playAni(_tips);
            return;
        }
        int purchseTimes = raidrefreshConfig.Count;
        RaidData data = DataHandler<RaidDataHandler>.Instance.GetCacheData(_raidConfig.Id);
        // Equal counts mean every refresh allowed at this VIP level has already been bought.
        if (purchseTimes == data.RefreshCount)
        {
            aniNode.playAni(_tips);
            return;
        }
        PurchaseRaidTimesWindow win = new PurchaseRaidTimesWindow(_raidConfig);
        SingletonData<PopupManager>.Instance.ShowWindow(win);
    }

    private void RefreshTimeLabel(object param = null)
    {
        _mainNode.refreshNode.timeLabel.text = _dateTimeFormatter.GetFormatString(DataHandler<RaidDataHandler>.Instance.RemainingTime);
    }
}
