/*
 * Shows one invite-friends milestone with its reward icon, description, invited-count progress and
 * a claim button. reload fills every element from an item and its first configured reward. A claim
 * click disables the cell and asks InviteFriendsDataHandler for the reward. The
 * InviteFriendsGetReward notification re-enables the cell and, for a zero error code and this
 * cell's item id, plays the reward animation and reloads. Both notification registrations made in
 * awake are removed in Dispose through onDestroy.
 */
using UnityEngine;
using FairyGUI;
using GameLib.NotificationCenter;
using GameHTTP;

using DragonBones;

using InviteFriendsUI;
using CommonUI;

namespace InviteFriendsUI
{
    public class InviteCellNode : GComponent
    {
        /// <summary>
        /// Set by reload; the click and notification handlers read it, so reload must run before
        /// any of them fire.
        /// </summary>
        InviteFriendsItemData _itemData = null;
        /// <summary>
        /// The first reward of the item's RewardId, shown in the icon and used by the reward
        /// animation.
        /// </summary>
        ObjectKeyCount _reward = null;

        public Controller staticStatus;
        public GLoader background;
        public GComponent iconNode;
        public GTextField descLabel;
        public InviteClaimBtn claimBtn;
        public GProgressBar progressBar;
        public GTextField progressLabel;
        public GImage normalMask;

        public const string URL = "ui://s3qlub9ubce49";

        public InviteCellNode()
        {

        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            awake();
        }

        private void awake()
        {
            claimBtn.onClick.Add(claimBtnEvent);
            NotificationCenter.Default.Register("InviteFriendsGetReward", this, (NotificationMessage msg) =>
            {
                // Touch is restored for every response, including errors and responses for other
                // cells' items.
                touchable = true;
                WebSocketRequest req = msg.Source as WebSocketRequest;
                HTTPMessage httpMessage = msg.UserInfo as HTTPMessage;
                // Only a response with ErrorCode 0 goes on to the item check.
                if (httpMessage.ErrorCode == 0)
                {
                    int itemId = DictionaryConvert.intValue(req.Params, "itemId");
                    // Every cell receives the broadcast, so the request's itemId decides which
                    // cell animates and reloads.
                    if (_itemData.Id == itemId)
                    {
                        playGetRewardAni();
                        reload(_itemData);
                    }
                }
            });
            NotificationCenter.Default.Register("InviteFriendsDataReloadAll", this, (NotificationMessage msg) =>
            {
                // Re-reads the current item so status and progress follow refreshed handler data.
                reload(_itemData);
            });
        }


        public override void Dispose()
        {
            onDestroy();
            base.Dispose();
        }

        private void onDestroy()
        {
            // Both removals use this instance as the observer, matching the registrations in
            // awake.
            NotificationCenter.Default.RemoveRegister("InviteFriendsGetReward", this, null);
            NotificationCenter.Default.RemoveRegister("InviteFriendsDataReloadAll", this, null);
        }


        public void reload(InviteFriendsItemData itemData)
        {
            _itemData = itemData;
            _reward = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(itemData.Config.RewardId);
            // CanGet shows "claim" and CanNotGet shows "none"; any other status shows "complete".
            InviteFriendsItemRewardStatus status = itemData.CanGetReward;
            if (status == InviteFriendsItemRewardStatus.CanGet)
            {
                staticStatus.selectedPage = "claim";
            }
            else if (status == InviteFriendsItemRewardStatus.CanNotGet)
            {
                staticStatus.selectedPage = "none";
            }
            else
            {
                staticStatus.selectedPage = "complete";
            }

            // iconNode has to actually be a CommonRewardInfoNode for the next lines to work.
            CommonRewardInfoNode infoNode = iconNode as CommonRewardInfoNode;
            infoNode.reload(_reward, true);
            infoNode.bgStatus.selectedPage = "Bg1";

            // The count is capped at the requirement; 7 invited against 5 needed shows 5/5 and a
            // full bar.
            int invitedCount = Mathf.Min(DataHandler<InviteFriendsDataHandler>.Instance.InviteCount, itemData.Config.Count);

            // Counts below the requirement are coloured #F93400 and a met requirement is white; 3
            // of 5 gives "[color=#F93400]3[/color]/5".
            string str = (invitedCount != itemData.Config.Count) ? string.Format("[color=#F93400]{0}[/color]",(invitedCount)) : string.Format("[color=#FFFFFF]{0}[/color]",(invitedCount));
            progressLabel.text = str + "/" + itemData.Config.Count;

            progressBar.max = itemData.Config.Count;
            progressBar.value = invitedCount;
            descLabel.text = Common.LocalizedStringForKey(itemData.Desc, true);
        }

        private void claimBtnEvent()
        {
            // Only a claimable item sends a request; touch stays off until the reward notification
            // arrives.
            if (_itemData.CanGetReward == InviteFriendsItemRewardStatus.CanGet)
            {
                touchable = false;
                DataHandler<InviteFriendsDataHandler>.Instance.GetReward(_itemData.Id);
            }
        }

        private void playGetRewardAni()
        {
            // The top-centre of the icon, converted to root coordinates as the start of the
            // collect animation.
            Vector2 iconPosition = LocalToRoot(new Vector2(iconNode.x + iconNode.width / 2, iconNode.y), root);
            ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(_reward.Key);
            // Foreman rewards open a GetForemanWindow for the handler's highest-id foreman, if
            // there is one; other rewards fly from the icon position offset by (50,50).
            if (config.Type == "foreman")
            {

                ForemanData foremanData = DataHandler<ForemanDataHandler>.Instance.GetMaxIdForemanData();
                if (foremanData != null)
                {
                    GetForemanWindow window = new GetForemanWindow(foremanData, true);
                    SingletonData<PopupManager>.Instance.ShowWindow(window);
                }
            }
            else{
                GlobalController.Instance.CollectObjectAnimation(_reward, iconPosition + new Vector2(50,50), Vector2.one, true);
            }
        }
        static public InviteCellNode CreateInstance()
        {
            return (InviteCellNode)UIPackage.CreateObject("InviteFriendsUI", "InviteCellNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Controller 0 and children are bound by index; children 3 to 5 are not stored in
            // fields.
            staticStatus = GetControllerAt(0);
            background = (GLoader)GetChildAt(0);
            iconNode = (GComponent)GetChildAt(1);
            descLabel = (GTextField)GetChildAt(2);
            claimBtn = (InviteClaimBtn)GetChildAt(6);
            progressBar = (GProgressBar)GetChildAt(7);
            progressLabel = (GTextField)GetChildAt(8);
            normalMask = (GImage)GetChildAt(9);
			
        }
    }
}
