/*
 * Renders one daily quest row: progress, description, reward, and a button whose page reflects the
 * quest state. reload stores the quest, keeps a single subscription of the given close handler,
 * and picks the claimed, complete, go or none page. A complete quest's button requests the reward
 * and locks the row until the DailyQuestsGetReward notification arrives. A go quest's button opens
 * the matching window, or navigates through the education node and then fires the close handler
 * once. On a successful reward result for this quest id, the row plays a reward animation and
 * reloads itself with the same handler.
 */
using FairyGUI;
using GameHTTP;
using GameLib;
using GameLib.NotificationCenter;
using UnityEngine;

namespace DailyQuestsUI
{
    public class QuestsCellNode : GComponent
    {
        /// <summary>
        /// These are page names of staticStatus. claimBtnEvent reads the selected page back to
        /// decide what a click does.
        /// </summary>
        private const string None = "none";
        private const string Claim = "claim";
        private const string Complete = "complete";
        private const string Go = "go";

        /// <summary>
        /// Close handler for the owning window; closeWindow fires and then clears it.
        /// </summary>
        private event DailyQuestCloseWindowEvent _dailyQuestCloseWindowEvent;

        private DailyQuestsData _dailyQuestsData;
        private ObjectKeyCount _reward;

        public Controller status;
        public Controller staticStatus;
        public GLoader background;
        public GButton infoBtn;
        public GComponent iconNode;
        public QuestsDescNode descNode;
        public QuestsClaimBtn claimBtn;
        public GProgressBar progressBar;
        public GTextField progressLabel;
        public GGraph topMask;
        public GImage normalMask;

        public const string URL = "ui://s2u8cr0znth84";

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            awake();
        }

        private void awake()
        {
            claimBtn.onClick.Add(claimBtnEvent);
            NotificationCenter.Default.Register("DailyQuestsGetReward", this, msg =>
            {
                // Touch is restored on every reward response, including failures and results for
                // other quests.
                touchable = true;
                var request = msg.Source as WebSocketRequest;
                var rs = msg.UserInfo as HTTPMessage;
                if (rs.ErrorCode == ServerErrorCode.None)
                {
                    var questsId = DictionaryConvert.intValue(request.Params, "dailyQuestsId");
                    if (_dailyQuestsData.Id == questsId)
                    {
                        // The animation uses the _reward set by the previous reload, before this
                        // reload replaces it.
                        playGetRewardAni();
                        reload(_dailyQuestsData, _dailyQuestCloseWindowEvent);
                    }
                }
            });
        }

        public override void Dispose()
        {
            onDestroy();
            base.Dispose();
        }

        void onDestroy()
        {
            NotificationCenter.Default.RemoveRegister("DailyQuestsGetReward", this);
        }

        public void reload(DailyQuestsData data, DailyQuestCloseWindowEvent closeEvent = null)
        {
            _dailyQuestsData = data;
            // Removing before adding keeps a single copy when the same handler is passed on every
            // reload. A null handler changes nothing, and the self-reload passes the whole current
            // delegate back in.
            _dailyQuestCloseWindowEvent -= closeEvent;
            _dailyQuestCloseWindowEvent += closeEvent;
            // Promote quests measure against ShowCount and others against Count. For example, 3 of
            // 5 shows "3/5", with the bar at 3 of max 5.
            var count = data.Id == (int) DailyQuestsType.Promote ? data.Config.ShowCount : data.Config.Count;
            progressLabel.text = data.Count + "/" + count;
            progressBar.max = count;
            progressBar.value = data.Count;
            descNode.SetDesc(data.Config.GetShowDesc.LocalizedStringForKey());
            topMask.visible = false;
            normalMask.visible = false;
            var statusDesc = None;
            // Claimed takes precedence over complete, and complete over go. A quest matching none
            // of these gets the none page.
            if (data.Claim)
            {
                statusDesc = Claim;
                // A claimed Promote quest is covered by topMask; any other claimed quest is
                // covered by normalMask.
                normalMask.visible = data.Id != (int) DailyQuestsType.Promote;
                topMask.visible = data.Id == (int)DailyQuestsType.Promote;
            }
            else if (data.Complete)
            {
                statusDesc = Complete;
            }
            else if (data.Config.HadGoButton)
            {
                statusDesc = Go;
            }
            staticStatus.selectedPage = statusDesc;
            _reward = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(data.RewardId);
            var info = iconNode as CommonUI.CommonRewardInfoNode;
            info.bgStatus.selectedPage = "havaBg";
            info.reload(_reward,true);
        }

        private void claimBtnEvent()
        {
            var status = staticStatus.selectedPage;
            var questsId = _dailyQuestsData.Id;
            // Clicks on the claimed and none pages do nothing.
            if (status == Complete)
            {
                DataHandler<DailyQuestsDataHandler>.Instance.GetReward(questsId);
                touchable = false;
            }
            else if (status == Go)
            {
                var eduNode = EducationUI.EducationNode.educationNode;
                switch (questsId)
                {
                    case (int)DailyQuestsType.Champion:
                    {
                        var window = new ChampionMainWindow(true);
                        SingletonData<PopupManager>.Instance.ShowWindow(window);
                        break;
                    }
                    case (int)DailyQuestsType.Shop:
                    {
                        var window = new ShopWindow();
                        SingletonData<PopupManager>.Instance.ShowWindow(window);
                        break;
                    }
                    // These farm quest types all open the cowboy window.
                    case (int)DailyQuestsType.FarmFarm:
                    case (int)DailyQuestsType.FarmFarmPromote:
                    case (int)DailyQuestsType.FarmShakeTree:
                    {
                        var window = new CowboyWindow();
                        SingletonData<PopupManager>.Instance.ShowWindow(window);
                        break;
                    }
                    // Navigation cases close the daily quests window after moving; window cases
                    // open on top of it.
                    case (int)DailyQuestsType.Rank:
                    {
                        eduNode.GotoBattleRankEvent();
                        closeWindow();
                        break;
                    }
                    case (int)DailyQuestsType.Trade:
                    {
                        eduNode.GotoTradeOrderEvent();
                        closeWindow();
                        break;
                    }
                        
                    case (int)DailyQuestsType.Fuse:
                    {
                        eduNode.GotoTradeFuseEvent();
                        closeWindow();
                        break;

                    }
                    case (int)DailyQuestsType.Formation:
                    {
                        eduNode.GotoBattlePrepareHeroEvent();
                        closeWindow();
                        break;

                    }
                    case (int)DailyQuestsType.Amigos:
                    {
                        eduNode.GotoFriendShipEvent();
                        closeWindow();
                        break;

                    }
                    case (int)DailyQuestsType.Raid:
                    {
                        var window = new RaidWindow();
                        SingletonData<PopupManager>.Instance.ShowWindow(window);
                        break;
                    }
                    // Promote goes to the same hero preparation screen as Formation.
                    case (int)DailyQuestsType.Promote:
                    {
                        eduNode.GotoBattlePrepareHeroEvent();
                        closeWindow();
                        break;
                    }
                }
            }
        }

        private void closeWindow()
        {
            if (_dailyQuestCloseWindowEvent != null)
            {
                _dailyQuestCloseWindowEvent();
                // Cleared after firing, so later navigation closes nothing until a reload adds a
                // handler again.
                _dailyQuestCloseWindowEvent = null;
            }
        }

        private void playGetRewardAni()
        {
            // The top centre of the reward icon in root coordinates, used as the start point of
            // the collect animation.
            var pt = LocalToRoot(new Vector2(iconNode.x + iconNode.width / 2, iconNode.y), root);
            var config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(_reward.Key);
            // Foreman rewards open a window for the data returned by GetMaxIdForemanData instead
            // of flying an icon.
            if (config.Type == "foreman")
            {
                var data = DataHandler<ForemanDataHandler>.Instance.GetMaxIdForemanData();
                if (data != null)
                {
                    var window = new GetForemanWindow(data, true);
                    SingletonData<PopupManager>.Instance.ShowWindow(window);
                }
            }
            else
            {
                GlobalController.Instance.CollectObjectAnimation(_reward, pt, Vector2.one, true, 1f, true);
            }
        }
        public static QuestsCellNode CreateInstance()
        {
            return (QuestsCellNode)UIPackage.CreateObject("DailyQuestsUI", "QuestsCellNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.status = this.GetControllerAt(0);
            this.staticStatus = this.GetControllerAt(1);
            this.background = (FairyGUI.GLoader)this.GetChildAt(0);
            this.infoBtn = (FairyGUI.GButton)this.GetChildAt(2);
            this.iconNode = (FairyGUI.GComponent)this.GetChildAt(3);
            this.descNode = (QuestsDescNode)this.GetChildAt(4);
            this.claimBtn = (QuestsClaimBtn)this.GetChildAt(8);
            this.progressBar = (FairyGUI.GProgressBar)this.GetChildAt(9);
            this.progressLabel = (FairyGUI.GTextField)this.GetChildAt(10);
            this.topMask = (FairyGUI.GGraph)this.GetChildAt(11);
            this.normalMask = (FairyGUI.GImage)this.GetChildAt(12);
        }
    }
}
