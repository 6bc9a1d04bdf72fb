/*
 * Announces a league promotion: it shows the player's current league icon, level and name, and
 * lists the promotion rewards of the previous league. OnInit resets LeagueDataHandler.IsPromotion
 * to false, which stops LeagueMainWindow.reload from opening this window again on later rank
 * replies. The OK button just closes the window.
 */
using UnityEngine;
using System.Collections.Generic;

using FairyGUI;

using GameHTTP;
using GameLib.NotificationCenter;
using DG.Tweening;
using Spine.Unity;

using LeagueUI;

public class LeagueCongratulationWindow : PopupWindow<LeagueCongratulationNode> {
    private BaseUISource _uiSource;
    private List<ObjectKeyCount> _rewardList;

    public LeagueCongratulationWindow() {
        _uiSource = new BaseUISource(true, new string[] { "LeagueUI" });
        AddUISource(_uiSource);

        PackageName = "LeagueUI";
        ResourceName = "LeagueCongratulationNode";
    }

    protected override void OnInit() {
        base.OnInit();

        _mainNode.okBtn.onClick.Add(CloseBtnEvent);

        var leagueData = ConfigHandler<LeagueDataHandler>.Instance.getMyLeagueData();
        var icon = _mainNode.leagueIcon as CommonUI.LeagueIconNode;
        icon.icon = leagueData.ResourceUrl;
        icon.lvLabel.text = leagueData.Level.ToString();

        var msg = Common.LocalizedStringForKey("YOU WON {0} FIGHT AND INSTANTLY PROMOTED TO {1} {2}");
        var leagueName = Common.LocalizedStringForKey(leagueData.LeageueName);
        var lastLeagueData = ConfigHandler<LeagueDataHandler>.Instance.getPreviousLeagueData(leagueData.LeagueId);
        // The win count comes from the previous league's HelicopterCount, while the name and level
        // come from the league just reached.
        _mainNode.infoLabel.text = string.Format(msg, lastLeagueData.HelicopterCount, leagueName, leagueData.Level);
        ConfigHandler<LeagueDataHandler>.Instance.IsPromotion = false;

        _mainNode.rewardList.itemRenderer = relegationItemRenderer;
        // Rewards are the previous league's PromoteRewardList; the field must be set before
        // numItems is assigned, because that renders the rows through relegationItemRenderer.
        _rewardList = lastLeagueData.PromoteRewardList;
        mainNode.rewardList.numItems = _rewardList.Count;
	}

    public override void Dispose() {
        _uiSource.RemovePackage();
        _mainNode.okBtn.onClick.Remove(CloseBtnEvent);
        base.Dispose();
    }

    private void relegationItemRenderer(int index, GObject obj) {
        var node = obj as CommonUI.CommonRewardNode;
        var data = _rewardList[index];
        node.reload(data, false);
	}
}
