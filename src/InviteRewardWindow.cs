/*
 * Shows the invite-reward popup on its "accepted" page when FriendDataHandler reports the reward
 * as taken, and on "invited" otherwise. The operate button calls WebInviteShareLink.
 */
using UnityEngine;

using FairyGUI;

using GameHTTP;
using GameLib.NotificationCenter;
using DG.Tweening;
using Spine.Unity;

public class InviteRewardWindow : PopupWindow<InviteRewardUI.InviteRewardNode> {
    private BaseUISource _uiSource;

    public InviteRewardWindow() {
		_uiSource = new BaseUISource(true, new string[] { "InviteRewardUI" });
		AddUISource(_uiSource);

        PackageName = "InviteRewardUI";
        ResourceName = "InviteRewardNode";
    }

    protected override void OnInit() {
        base.OnInit();

        _mainNode.operateBtn.onClick.Add(OperateBtnEvent);

        _mainNode.status.selectedPage = DataHandler<FriendDataHandler>.Instance.hasGetInviteReward ? "accepted" : "invited";
        // The page chosen above is read back here, so the reward icon is loaded with the first
        // reward of inviteRewardId only while the reward is unclaimed.
        if (_mainNode.status.selectedPage == "invited") {
            var award = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(DataHandler<FriendDataHandler>.Instance.inviteRewardId);
            (_mainNode.objectNode as CommonUI.ObjectIconNode).Reload(award);
		}
	}

    public override void Dispose() {
        base.Dispose();
    }

    private void OperateBtnEvent() {
        DataHandler<FriendDataHandler>.Instance.WebInviteShareLink();
	}
}
