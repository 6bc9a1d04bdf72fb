/*
 * Shows the final cup-rank result and the rewards for that rank. OnInit reads finalRank and sets
 * the rank icon and label. It then scans the reward configs for the first tier whose MinRank to
 * MaxRank range contains the rank, and sizes the rewards list from it; renderListItem reads that
 * tier's RewardList. The OK button queues the cup-rank popup and then closes.
 */
using DG.Tweening;
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;

using System.Collections.Generic;

public class ChampionSettlementRewardWindow : PopupWindow<ChampionBoardUI.ChampionSettlementRewardNode>
{
    BaseUISource _uiSource;
    public CupRankRewardConfig cupRankData;
    public ChampionSettlementRewardWindow()
        : base()
    {
        _uiSource = new BaseUISource(true, "ChampionBoardUI");
        AddUISource(_uiSource);
        PackageName = "ChampionBoardUI";
        ResourceName = "ChampionSettlementRewardNode";
    }
    protected override void OnInit()
    {
        base.OnInit();
        _mainNode.okButton.onClick.Add(showLeagueWindow);
        var rank = ConfigHandler<CupRankDataHandler>.Instance.finalRank;
        // Gives the same page that judgmentRankingIcon returns for -1.
        if (rank == -1)
        {
            _mainNode.rankStatus.selectedPage = RankingCommon.NoRank;
        }
        else
        {
            _mainNode.rankStatus.selectedPage = RankingCommon.judgmentRankingIcon(rank);
        }

        _mainNode.rankLabel.text = ObjectConvert.toString(rank);
        _mainNode.rewardsList.itemRenderer = renderListItem;
        foreach (CupRankRewardConfig data in ConfigHandler<CupRankDataHandler>.Instance.getCupRankRewardDatas())
        {
            // Both bounds are inclusive and the first match wins; for example, rank 5 matches a
            // tier from 4 to 10.
            if (rank >= data.MinRank && rank <= data.MaxRank )
            {
                cupRankData = data;
                break;
            }
        }
        // With no matching tier the list is left empty, so renderListItem is never reached while
        // cupRankData is null.
        _mainNode.rewardsList.numItems = cupRankData != null ? cupRankData.RewardList.Count : 0;
    }
    public override void Dispose()
    {
        _uiSource.RemovePackage();
        _mainNode.okButton.onClick.Remove(CloseBtnEvent);
        base.Dispose();
    }
    void renderListItem(int index, GObject obj)
    {
        var node = obj as CommonUI.CommonRewardNode;
        // Indexes the tier chosen in OnInit, and numItems equals its RewardList count.
        ObjectKeyCount rewardData = cupRankData.RewardList[index];
        node.reload(rewardData, false);
    }
    void showLeagueWindow()
    {
        // Queues the cup-rank node as a popup option before this window closes.
        SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.CupRankNode);
        CloseBtnEvent();
    }
}
