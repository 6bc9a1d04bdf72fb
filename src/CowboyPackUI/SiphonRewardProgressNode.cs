/*
 * Shows siphon reward progress for cowboy package 1 and lets the player claim it. Awake reads the
 * package config once, takes the star count and icon from the first item of the siphon reward,
 * loads a Spine effect and registers for two server notifications. Reload re-reads the package
 * data and switches between the claimable page, with a multiplied reward amount, and the progress
 * page. Clicking the icon either opens an info popup or sends a claim request that locks the
 * window's touch. The reward-result notification restores touch, and on success plays the effect
 * and collect animation, then reloads. Dispose removes both registrations.
 */
using CommonUI;
using FairyGUI;
using GameLib.NotificationCenter;
using GameHTTP;
using DG.Tweening;
using UnityEngine;
using Spine.Unity;
using Logger = GameLib.Logger;

namespace CowboyPackUI
{
    public class SiphonRewardProgressNode : GComponent
    {
        public CowboyWindow window;

        /// <summary>
        /// These are page indexes of the status controller: the progress view and the claimable
        /// view.
        /// </summary>
        const int none = 0;
        const int getable = 1;

        CowboyPackageData _data;
        CowboyPackageConfig _config;
        /// <summary>
        /// This reward instance is reused. Reload fills it when something is claimable, and the
        /// collect animation flies whatever it last held.
        /// </summary>
        ObjectKeyCount _reward = new ObjectKeyCount();

        SkeletonAnimation _eftSa;

        public Controller status;
        public GProgressBar progressBar;
        public GProgressBar maxBar;
        public GTextField progressLabel;
        public GLoader rewardIcon;
        public GComponent starNode;
        public GTextField countLabel;
        public GGraph eftGraph;
        public Transition alert;
        public Transition stop;

        public const string URL = "ui://gb6c1bmslb9x24l";


        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }

        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }

        void Awake()
        {
            StarGradeNode grid = starNode as StarGradeNode;
            // Package id 1 is fixed here, in Reload, and in the use-result filter below.
            _config = DataHandler<CowboyPackageDataHandler>.Instance.GetConfigData(1);
            ObjectKeyCount pieceReward = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(_config.SiphonRewardId);
            ObjectConfig o = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(pieceReward.Key);
            var pieceConfig = DataHandler<CowboyPieceDataHandler>.Instance.GetCacheConfig(o.Fid);
            // One star is shown per grade of the piece that the siphon reward contains.
            grid.list.numItems = pieceConfig.Grade;
            rewardIcon.icon = o.FullUrl;
            _eftSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_276", 2, eftGraph);
            Reload();

            rewardIcon.onClick.Add(GetRewardEvent);

            NotificationCenter.Default.Register(
                "CowboyPackageUseResult",
                this,
                msg =>
                {
                    var request = msg.Source as GameHTTP.WebSocketRequest;
                    var cowboyId = DictionaryConvert.intValue(request.Params, "cowboyPackageId");
                    // Only use results for package 1 affect this node.
                    if (cowboyId == 1)
                    {
                        Reload();
                    }
                }
            );

            NotificationCenter.Default.Register(
                "CowboyPackageGetReward", 
                this, 
                msg => 
            {
                HTTPMessage rs = msg.UserInfo as HTTPMessage;
                if (rs.ErrorCode == ServerErrorCode.None)
                {
                    _eftSa.setAnimationForTrack(0, "ui1", false);
                    // The effect position is converted to root space and raised 300 px, so
                    // collected items start above the icon.
                    Vector2 pt = eftGraph.TransformPoint(xy, root);
                    pt = pt + new Vector2(0, -300);
                    GlobalController.Instance.CollectObjectAnimation(_reward, pt, Vector2.one, true, 0.65f, true);
                    Reload();
                }
                // Touch is restored whether or not the claim succeeded, undoing the lock set in
                // GetRewardEvent.
                window.touchable = true;
            }
            );
        }

        void OnDestroy()
        {
            NotificationCenter.Default.RemoveRegister("CowboyPackageUseResult", this);
            NotificationCenter.Default.RemoveRegister("CowboyPackageGetReward", this);
        }

        void Reload()
        {
            _data = DataHandler<CowboyPackageDataHandler>.Instance.GetCacheData(1);
            ObjectKeyCount pieceReward = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(_config.SiphonRewardId);;

            if (_data.SiphonRewardCount > 0)
            {
                status.selectedIndex = getable;
                _reward.Key = pieceReward.Key;
                // The claimable total is pending claims times the per-claim amount. For example, 3
                // pending claims of 5 pieces each shows x15.
                _reward.Count = _data.SiphonRewardCount * pieceReward.Count;
                countLabel.text = string.Format("x{0}", _reward.Count.toMPString());
                alert.Play();
            }
            else
            {
                status.selectedIndex = none;
                // With nothing to claim, the label shows the amount of a single claim instead.
                countLabel.text = string.Format("x{0}", pieceReward.Count.toMPString());
                float progress = _data.SiphonRewardProgress;
                float max = _config.SectionMax;
                progressLabel.text = string.Format("{0}/{1}", progress, max);
                // Progress is shown as a percentage of the section. For example, 30 of 120 shows
                // "30/120" and fills the bar to 25.
                progressBar.value = progress / max * 100;
                alert.Stop();
                stop.Play();
            }
        }

        void GetRewardEvent()
        {
            if (window.isNull())
                return;

            if (_data.SiphonRewardCount <= 0)
            {
                var infoLabel = Common.LocalizedStringForKey("info");
                var infoDesc = Common.LocalizedStringForKey("siphoncowboypackagerewarddesc");
                var infoWindow = new SiphonRewardInfoWindow(infoLabel, infoDesc);
                SingletonData<PopupManager>.Instance.ShowWindow(infoWindow);
            }
            else
            {
                // A None code means the request went out. The window then stays untouchable until
                // the CowboyPackageGetReward notification arrives.
                ServerErrorCode code = DataHandler<CowboyPackageDataHandler>.Instance.WebGetReward();
                if (code == ServerErrorCode.None)
                {
                    window.touchable = false;
                }
                else
                {
                    PopupManager.ProcessErrorCode(code);
                }
            }
        }

        public static SiphonRewardProgressNode CreateInstance()
        {
            return (SiphonRewardProgressNode)UIPackage.CreateObject("CowboyPackUI", "SiphonRewardProgressNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.status = this.GetControllerAt(0);
            this.progressBar = (FairyGUI.GProgressBar)this.GetChildAt(1);
            this.maxBar = (FairyGUI.GProgressBar)this.GetChildAt(2);
            this.progressLabel = (FairyGUI.GTextField)this.GetChildAt(3);
            this.rewardIcon = (FairyGUI.GLoader)this.GetChildAt(5);
            this.starNode = (FairyGUI.GComponent)this.GetChildAt(6);
            this.countLabel = (FairyGUI.GTextField)this.GetChildAt(7);
            this.eftGraph = (FairyGUI.GGraph)this.GetChildAt(8);
            this.alert = this.GetTransitionAt(0);
            this.stop = this.GetTransitionAt(1);
        }
    }
}
