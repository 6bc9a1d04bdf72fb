/*
 * Shows the end-of-season league result. It compares the current LeagueId with FinalLeagueId to
 * pick one of three background states and reward lists, then shows the current league's icon, name
 * and level. The OK button queues the league node as a popup option and closes this window.
 */
using UnityEngine;
using System.Collections.Generic;

using FairyGUI;

using GameHTTP;
using GameLib.NotificationCenter;
using DG.Tweening;
using Spine.Unity;

using LeagueUI;

public class LeagueGetRewardMainWindow : PopupWindow<LeagueGetRewardMainNode> {
    private BaseUISource _uiSource;
    private List<ObjectKeyCount> _rewardList;

    public LeagueGetRewardMainWindow() {
        _uiSource = new BaseUISource(true, new string[] { "LeagueUI" });
        AddUISource(_uiSource);

        PackageName = "LeagueUI";
        ResourceName = "LeagueGetRewardMainNode";
    }

    protected override void OnInit () {
        base.OnInit ();

        _mainNode.okBtn.onClick.Add(showLeagueWindow);

        var model = ConfigHandler<LeagueDataHandler>.Instance;
        int finalLeagueId = model.FinalLeagueId;
        int nowLeagueId = model.LeagueId;
        var leagueData = model.getMyLeagueData();
        _mainNode.iconNode.icon = leagueData.ResourceUrl;

        _mainNode.rewardList.itemRenderer = relegationItemRenderer;
        
        // "keep" with RelegationRewardList is the default; LeagueId 5 against FinalLeagueId 4
        // gives "up" with PromoteRewardList, and 3 against 4 gives "down" with DemotionRewardList.
        string changeState = "keep";
        _rewardList = leagueData.RelegationRewardList;

        if (nowLeagueId > finalLeagueId) {
            changeState = "up";
            _rewardList = leagueData.PromoteRewardList;
        } else if (nowLeagueId < finalLeagueId) {
            changeState = "down";
            _rewardList = leagueData.DemotionRewardList;
        }

        _mainNode.bgStatus.selectedPage = changeState;
        // numItems is set only after _rewardList is chosen, because the renderer indexes that
        // field for each row.
        mainNode.rewardList.numItems = _rewardList.Count;

        _mainNode.leagueName.text = Common.LocalizedStringForKey(leagueData.LeageueName);
        var icon = _mainNode.iconNode as CommonUI.LeagueIconNode;
        icon.lvLabel.text = leagueData.Level.ToString();
    }

    public override void Dispose() {
        _uiSource.RemovePackage();
        _mainNode.okBtn.onClick.Remove(showLeagueWindow);
        base.Dispose();
    }

    private void relegationItemRenderer(int index, GObject obj) {
        var node = obj as CommonUI.CommonRewardNode;
        var data = _rewardList[index];
        node.reload(data, false);
	}

    /// <summary>
    /// 显示联盟页面
    /// </summary>
    private void showLeagueWindow() {
		// The league node option is queued first and the window closes after it, leaving
		// PopupManager to act on the queued option.
		SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.LeaguekNode);
		CloseBtnEvent();
	}
}
