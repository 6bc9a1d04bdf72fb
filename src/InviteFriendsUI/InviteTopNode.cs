/*
 * Shows the invite reward entry with id 1: its description, its reward list and a claim button
 * whose page follows the cached reward status. After construction, awake wires the button and the
 * list renderer, registers two notifications and does a first reload. A successful reward response
 * for this entry plays collect effects and reloads, and a reload-all notification reloads too.
 * Claiming makes the whole node untouchable until a reward notification arrives. Dispose
 * unregisters both notifications before disposing the base.
 */
namespace InviteFriendsUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using GameLib.NotificationCenter;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UIAssetPackage;
    using UIUtils;
    using UnityEngine;

    public class InviteTopNode : GComponent
    {
        public const string URL = "ui://s3qlub9ubce47";
        private InviteFriendsItemData _itemData;
        private List<ObjectKeyCount> _rewards;
        public GTextField descLabel;
        public InviteClaimBtn claimBtn;
        public GList rewardList;

        public InviteTopNode()
        {
        }

        public static InviteTopNode CreateInstance()
        {
            return (InviteTopNode) UIPackage.CreateObject("InviteFriendsUI", "InviteTopNode");
        }

        public override void ConstructFromResource()
        {
            // The base call builds the children and runs ConstructFromXML, so the fields awake
            // uses are set by the time it runs.
            base.ConstructFromResource();
            this.awake();
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.descLabel = (GTextField) base.GetChildAt(1);
            this.claimBtn = (InviteClaimBtn) base.GetChildAt(2);
            this.rewardList = (GList) base.GetChildAt(3);
        }

        public override void Dispose()
        {
            this.onDestroy();
            base.Dispose();
        }

        private void awake()
        {
            this.claimBtn.onClick.Add(new EventCallback0(this.claimBtnEvent));
            this.rewardList.itemRenderer = new ListItemRenderer(this.itemRenderer);
            NotificationCenter.Default.Register("InviteFriendsGetReward", this, delegate (NotificationMessage msg) {
                // Touch is restored on every reward response, even a failed one or one for another
                // entry, so a failed claim does not leave the node frozen.
                this.touchable = true;
                GameHTTP.WebSocketRequest source = msg.Source as GameHTTP.WebSocketRequest;
                GameHTTP.HTTPMessage userInfo = msg.UserInfo as GameHTTP.HTTPMessage;
                if (userInfo.ErrorCode == 0)
                {
                    // The item id is read back from the request parameters, defaulting to 0. Only
                    // a response whose id matches this entry plays the effect.
                    int itemId = DictionaryConvert.intValue<string, object>(source.Params, "itemId", 0);
                    if (this._itemData.Id == itemId)
                    {
                        // The effect runs before reload, while _rewards and the list cells still
                        // describe the rewards that were just claimed.
                        this.playGetRewardAni();
                        this.reload();
                    }
                }
            });
            NotificationCenter.Default.Register("InviteFriendsDataReloadAll", this, delegate (NotificationMessage msg) {
                this.reload();
            });
            // Initial fill; later refreshes come only from the two notifications above.
            this.reload();
        }

        private void claimBtnEvent()
        {
            // Clicks in any other status are ignored, and no request is sent.
            if (this._itemData.CanGetReward == InviteFriendsItemRewardStatus.CanGet)
            {
                // Blocks repeat clicks while the request is pending. The GetReward notification
                // handler sets it back.
                this.touchable = false;
                DataHandler<InviteFriendsDataHandler>.Instance.GetReward(this._itemData.Id);
            }
        }

        private void itemRenderer(int index, object obj)
        {
            CommonUI.CommonRewardNode node = obj as CommonUI.CommonRewardNode;
            // Every reward cell here is forced to the "Bg1" background page, whatever page it had
            // before.
            node.bgStatus.selectedPage = "Bg1";
            ObjectKeyCount okc = this._rewards[index];
            node.reload(okc, true);
        }

        private void onDestroy()
        {
            NotificationCenter.Default.RemoveRegister("InviteFriendsGetReward", this, null);
            NotificationCenter.Default.RemoveRegister("InviteFriendsDataReloadAll", this, null);
        }

        private void playGetRewardAni()
        {
            // Cell i of rewardList is assumed to show _rewards[i], which holds because reload sets
            // numItems from the same list.
            for (int i = 0; i < this._rewards.Count; i++)
            {
                ObjectKeyCount okc = this._rewards[i];
                GObject child = this.rewardList.GetChildAt(i);
                // Takes the top centre of the cell in this node's space, converted to root
                // coordinates. The fly effect then starts 100 right and 200 down from that point.
                Vector2 vector = base.LocalToRoot(new Vector2(child.x + (child.width / 2f), child.y), base.root);
                ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(okc.Key);
                // A foreman reward opens a window for the foreman with the highest id instead of a
                // fly effect. If there is no such foreman, nothing is shown for that reward.
                if (objectConfig.Type == "foreman")
                {
                    ForemanData maxIdForemanData = DataHandler<ForemanDataHandler>.Instance.GetMaxIdForemanData();
                    if (maxIdForemanData != null)
                    {
                        GetForemanWindow wd = new GetForemanWindow(maxIdForemanData, true);
                        SingletonData<PopupManager>.Instance.ShowWindow(wd);
                    }
                }
                else
                {
                    GlobalController.Instance.CollectObjectAnimation(okc, vector + new Vector2(100f, 200f), Vector2.one, true, 1f, true);
                }
            }
        }

        private void reload()
        {
            // Always reads cached entry 1; this node never shows any other invite entry.
            this._itemData = DataHandler<InviteFriendsDataHandler>.Instance.GetCacheData(1);
            this._rewards = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(this._itemData.Config.RewardId);
            // Setting numItems makes the list call itemRenderer once for each reward, so _rewards
            // must be assigned first.
            this.rewardList.numItems = this._rewards.Count;
            if (this._itemData.CanGetReward == InviteFriendsItemRewardStatus.CanGet)
            {
                this.claimBtn.status.selectedPage = "claim";
            }
            else
            {
                this.claimBtn.status.selectedPage = "none";
            }
            this.descLabel.text = this._itemData.Desc;
        }
    }
}
