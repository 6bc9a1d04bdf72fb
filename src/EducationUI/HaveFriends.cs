/*
 * Drives a friends panel with a friendship-point counter, an invite-to-clan button and a claim-all
 * button. The base resource construction binds the controllers and children by index in
 * ConstructFromXML, then awake wires both buttons, subscribes to four notifications that all call
 * reload, runs reload once and fills the description text. reload refreshes the counter and the
 * joined or not-joined state from data handlers. The button handlers build lists of friend ids and
 * pass them to FriendDataHandler's web requests. Dispose drops the subscriptions.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using CoreLib;
using CommonUI;
using ButtonUI;
using GameLib.EventHandler;
using GameLib.NotificationCenter;

namespace EducationUI
{
	public class HaveFriends : GComponent
	{
        /// <summary>
        /// Typed view of friendsShipNode, set once in awake, so reload can write to its count
        /// label.
        /// </summary>
        private ResourceNode _friendsShipNode;

        public Controller status;
        public Controller claimStatus;
        public Controller joinStatus;
        public GGraph mask;
        public GImage background;
        public GTextField titleLabel;
        public GButton removeButton;
        public GButton completeButton;
        public GComponent friendsShipNode;
        public GRichTextField inviteDescLabel;
        public GRichTextField descLabel;
        public GButton claimBtn;
        public GButton inviteBtn;
        public const string URL = "ui://i5c3g3lsidc988";

        public HaveFriends()
        {
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            // Called after the base construction so that the fields bound in ConstructFromXML
            // already exist when awake uses them.
            awake();
        }

        private void awake()
        {
            _friendsShipNode = this.friendsShipNode as ResourceNode;
            
			claimBtn.onClick.Add(claimBtnEvent);
            inviteBtn.onClick.Add(inviteBtnEvent);
            // All four notifications re-run reload. They are registered with this instance as
            // owner so that Dispose can remove them by name.
            NotificationCenter.Default.Register("ResourceDataReload", this, (msg) => {
                reload();
            });
            NotificationCenter.Default.Register("AllianceJoinNotification", this, (msg) => {
                reload();
            });
            NotificationCenter.Default.Register("AllianceCreateNotification", this, (msg) => {
                reload();
            });
            NotificationCenter.Default.Register("AllianceQuitNotification", this, (msg) => {
                reload();
            });
            // The first call fills the counter and join state before any notification arrives.
            reload();

            string values = "<img src='ui://CommonUI/FriendshipPoint' width='100' height='100'/>";

            string img = "<img src='ui://CommonUI/FBIcon1' width='60' height='60'/>";
            // The localized template takes the small icon markup at {0}, the point icon markup at
            // {1} and the number 2 at {2}.
            descLabel.text = string.Format(Common.LocalizedStringForKey("{0}Facebook friends{1}X{2}"), img, values, 2);
        }

        public override void Dispose()
        {
            // Removing the registrations before base.Dispose keeps later notifications from
            // calling reload on a disposed component.
            NotificationCenter.Default.RemoveRegister("ResourceDataReload", this);
            NotificationCenter.Default.RemoveRegister("AllianceJoinNotification", this);
            NotificationCenter.Default.RemoveRegister("AllianceCreateNotification", this);
            NotificationCenter.Default.RemoveRegister("AllianceQuitNotification", this);
            base.Dispose();
        }

        void reload() {
            // The counter shows the cached entry's ShowCount as text.
            ResourceData resourceData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(5);
            _friendsShipNode.count.text = ObjectConvert.toString(resourceData.ShowCount, null);

            bool hadAlliance = DataHandler<AllianceDataHandler>.Instance.HadAlliance;
            // Only the joined branch sets the clan icon and invite text. Leaving a clan just
            // switches the page and leaves those values as they were.
            joinStatus.selectedPage = hadAlliance ? "hasJoined" : "notJoined";
            if (hadAlliance) {
                AllianceData allianceData = DataHandler<AllianceDataHandler>.Instance.MyAllianceData;
                OrangeButton15 noThanksBtn = inviteBtn as OrangeButton15;
                string path = SingletonData<FileUtils>.Instance.GetFullPath(string.Format("AllianceIcon{0}.png", allianceData.SymbolIconId));
                noThanksBtn.itemIcon.icon = path;

                inviteDescLabel.text = Common.LocalizedStringForKey("Invite all friends to your clan");
            }
        }

        void inviteBtnEvent()
		{
			// A friend is added only if not already invited and not in the player's own clan. For
			// example, friends 1, 2 and 3, where 2 was invited and 3 shares the clan, give the
			// list [1].
			var friendDatas = DataHandler<FriendDataHandler>.Instance.FriendDatas;
			List<int> friendIds = new List<int>();
            List<int> allianceFriendIds = DataHandler<FriendDataHandler>.Instance.InvitedAllianceFriendDatas;
            foreach (var item in friendDatas) {
                if (!allianceFriendIds.Contains(item.userId) && item.PlayerData.allianceId != DataHandler<AllianceDataHandler>.Instance.MyAllianceData.AllianceId) {
                    friendIds.Add(item.userId);
                }
            }

            // When no one is left to invite, an alert is shown and no request is sent.
            if (friendIds.Count == 0) {
                string title = Common.LocalizedStringForKey("Can't Invite");
                string content = Common.LocalizedStringForKey("You already invite all friends.");
                AlertSurePopupWindow w = new AlertSurePopupWindow(title, content);
                SingletonData<PopupManager>.Instance.ShowWindow(w);
                return;
            }
            string t = Common.LocalizedStringForKey("successfully");
            // The confirmation animation starts before the request is sent, centred vertically on
            // the screen.
            EducationNode.educationNode.PlayConfirmAni(t, Screen.height / 2f);
            DataHandler<FriendDataHandler>.Instance.WebInviteFriendJoinAlliance(friendIds);
        }

        void claimBtnEvent()
		{
			// Animations come from the visible friend nodes, while the request ids come from the
			// full friend data list. The two loops are separate, so the requests do not depend on
			// which nodes exist.
			var nodes = EducationNode.educationNode.matesNode.friendNodes;
			var friendDatas = DataHandler<FriendDataHandler>.Instance.FriendDatas;
			List<int> donationIds = new List<int>();
			List<int> collectionIds = new List<int>();
			foreach (var item in nodes) {
                if (DataHandler<FriendDataHandler>.Instance.checkCanDonate(item.FriendData.userId)) {
                    // A friend who qualifies both ways plays the donate animation and then the
                    // receive animation.
                    item.playFriendshipAnimation(true);
                }
                if (DataHandler<FriendDataHandler>.Instance.checkCanReceive(item.FriendData.userId)) {
                    item.playFriendshipAnimation(false);
                }
            }

            foreach (var item in friendDatas)
            {
                if (DataHandler<FriendDataHandler>.Instance.checkCanDonate(item.userId))
                {
                    donationIds.Add(item.userId);
                }
                if (DataHandler<FriendDataHandler>.Instance.checkCanReceive(item.userId))
                {
                    collectionIds.Add(item.userId);
                }
            }

            // The alert appears only when both lists are empty. Otherwise each non-empty list is
            // sent in its own request.
            if (collectionIds.Count == 0 && donationIds.Count == 0)
            {
                string title = Common.LocalizedStringForKey("Wait a second");
                string content = Common.LocalizedStringForKey("NoDonationAndNoCollection");
                AlertSurePopupWindow w = new AlertSurePopupWindow(title, content);
                SingletonData<PopupManager>.Instance.ShowWindow(w);
                return;
            }

            if (donationIds.Count != 0)
            {
                DataHandler<FriendDataHandler>.Instance.WebDonateAll(donationIds);
            }
            if (collectionIds.Count != 0)
            {
                DataHandler<FriendDataHandler>.Instance.WebReceiveAll(collectionIds);
            }
        }

		public static HaveFriends CreateInstance()
		{
			return (HaveFriends)UIPackage.CreateObject("EducationUI", "HaveFriends");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Everything is bound by position, so the component's controller and child order in
			// the package must match these indices and casts.
			status = this.GetControllerAt(0);
			claimStatus = this.GetControllerAt(1);
			joinStatus = this.GetControllerAt(2);
			mask = (GGraph)this.GetChildAt(0);
			background = (GImage)this.GetChildAt(1);
			titleLabel = (GTextField)this.GetChildAt(2);
			removeButton = (GButton)this.GetChildAt(3);
			completeButton = (GButton)this.GetChildAt(4);
			friendsShipNode = (GComponent)this.GetChildAt(5);
			inviteDescLabel = (GRichTextField)this.GetChildAt(7);
			descLabel = (GRichTextField)this.GetChildAt(8);
			claimBtn = (GButton)this.GetChildAt(9);
			inviteBtn = (GButton)this.GetChildAt(10);
		}
	}
}
