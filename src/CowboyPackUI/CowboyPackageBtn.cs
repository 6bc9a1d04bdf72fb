/*
 * A list button for one cowboy package that shows its count, cost and effect. On click it either
 * invites friends, opens the package or starts a purchase. Reload sets the package data and free
 * flag once the button is in a list. ReloadStatus then picks the open or buy page from the package
 * count, and ReloadResource shows the cost in red when it can't be paid. In free mode the status
 * page stays on free and both notification handlers skip refreshing.
 */
using UnityEngine;
using FairyGUI;
using GameLib;
using GameLib.NotificationCenter;

namespace CowboyPackUI
{
    public class CowboyPackageBtn : GButton
    {
        public CowboyPackageData cowboyPackageData;

        public const string URL = "ui://gb6c1bmsdw85o";

        //Effect
        private Spine.Unity.SkeletonAnimation _effect;
        /// <summary>
        /// Set by Reload; when true, the status page stays on free and notification refreshes are
        /// ignored.
        /// </summary>
        private bool _isFree;

        //Obj
        public Controller status;
        public Controller type;

        public GImage bg;
        public GTextField countLabel;
        public GTextField openLabel;
        public GComponent starNode;

        public GLoader resourceIcon;
        public GTextField resourceCountLabel;

        public GGraph effectGraph;
        public Transition alertAni;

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

        private void Awake()
        {
            //effect
            _effect = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_229", 2, effectGraph);

            //event
            this.onClick.Add(BtnEvent);

            //Notification
            NotificationCenter.Default.Register("CowboyPackageDataReload", this, delegate (NotificationMessage msg)
            {
                // Free buttons keep their free page, so package and resource updates leave them
                // alone.
                if (!_isFree)
                {
                    ReloadStatus();
                }
            });

            NotificationCenter.Default.Register("ResourceDataReload", this, delegate (NotificationMessage msg)
            {
                if (!_isFree)
                {
                    ReloadResource();
                }
            });
        }

        private void OnDestroy()
        {
            NotificationCenter.Default.RemoveRegister("CowboyPackageDataReload", this);
            NotificationCenter.Default.RemoveRegister("ResourceDataReload", this);
        }

        /// <summary>
        /// call after add to listView
        /// </summary>
        public void Reload(CowboyPackageData data, bool isFree = false)
        {
            //Info reload
            cowboyPackageData = data;
            _isFree = isFree;

            // The object config keyed by this package's id supplies the type page key and the
            // button icon, and the star range node uses the same key.
            ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("cowboyPackage", cowboyPackageData.Id);

            type.selectedPage = config.Key;
            this.icon = config.FullUrl;

            //rangeNode
            CommonUI.PackageStarRangeNode2 rangeNode = starNode as CommonUI.PackageStarRangeNode2;
            rangeNode.status.selectedPage = config.Key;

            //Status process
            if (_isFree)
            {
                // Free mode sets its page here; ReloadStatus then returns early and leaves it in
                // place.
                status.selectedPage = "free";
            }

            ReloadStatus();

            //language process
            if (Common.GetCurrentLanguage() == "fr")
            {
                // The "fr" language gets a title font size of 60 instead of 70.
                this.titleFontSize = 60;
            }
            else
            {
                this.titleFontSize = 70;
            }
        }

        private void ReloadStatus()
        {
            //free type return
            if (_isFree)
            {
                return;
            }

            // The effect is reset to the non-looping ui2 animation and hidden, then switched to
            // looping ui1 and shown only on the open page; e.g. Count 2 gives open, Count 0 gives
            // buy.
            _effect.setAnimationForTrack(0, "ui2", false, 0);
            effectGraph.visible = false;
            status.selectedPage = cowboyPackageData.Count > 0 ? "open" : "buy";
            if (status.selectedPage == "open")
            {
                effectGraph.visible = true;
                _effect.setAnimationForTrack(0, "ui1", true, 0);
            }

            countLabel.text = string.Format(Common.LocalizedStringForKey("X{0}"), cowboyPackageData.Count);

            ReloadResource();
        }

        public void ReloadResource()
        {
            // The cost shown is the first cost entry of the real cost id, and CheckEnough on the
            // same id decides whether the amount is drawn in red.
            int costId = cowboyPackageData.Config.RealCostId;
            ObjectKeyCount costData = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(costId);
            long count = costData.Count;

            ServerErrorCode errorCode = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(costId);

            resourceIcon.icon = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(costData.Key).FullUrl;
            resourceCountLabel.text = errorCode == ServerErrorCode.Success ? ObjectConvert.toMPString(count) : string.Format("[color=#FF0000]{0}[/color]", ObjectConvert.toMPString(count));
        }

        /// <summary>
        /// Buy or Open
        /// </summary>
        private void BtnEvent()
        {
            // The action depends on the status page that Reload and ReloadStatus selected.
            if (status.selectedPage == "free")
            {
                InviteFriendsWindow window = new InviteFriendsWindow("bag");
                SingletonData<PopupManager>.Instance.ShowWindow(window);
            }
            else if (status.selectedPage == "open")
            {
                // Open re-checks the package with the data handler; any error goes to the shared
                // error popup and no window opens.
                ServerErrorCode error = DataHandler<CowboyPackageDataHandler>.Instance.CheckPackage(cowboyPackageData.Id);
                if (error != ServerErrorCode.Success)
                {
                    PopupManager.ProcessErrorCode(error);
                    return;
                }

                OpenPackageWindow window = new OpenPackageWindow(cowboyPackageData.Id, 0);
                SingletonData<PopupManager>.Instance.ShowWindow(window);
            }
            else
            {
                ServerErrorCode error = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(cowboyPackageData.Config.RealCostId);
                // A friendship point shortfall offers a jump to the friends tab, with
                // JumpToFriendTab as the callback.
                if (error == ServerErrorCode.FRIENDSHIP_POINT_NOT_ENOUGH)
                {
                    string title = Common.LocalizedStringForKey("short on mate points!");
                    string tips = Common.LocalizedStringForKey("get more mate points from friends.get 2xpoints from facebook friends!");
                    JumpPopupWindow jumpWindow = new JumpPopupWindow(title, tips, JumpPopupWindow.JumpDestination.Friends, JumpToFriendTab);
                    SingletonData<PopupManager>.Instance.ShowWindow(jumpWindow);
                }
                else if (error == ServerErrorCode.DOLLAR_NOT_ENOUGH)
                {
                    // A dollar shortfall is passed to the shared handler together with the cost id
                    // and BtnEvent as the callback.
                    PopupManager.ProcessErrorCode(error, cowboyPackageData.Config.RealCostId, BtnEvent);
                }
                else
                {
                    // Any other result, success or another error code, opens the purchase confirm
                    // window.
                    BuyPackageConfirmWindow window = new BuyPackageConfirmWindow(cowboyPackageData.Id, true);
                    SingletonData<PopupManager>.Instance.ShowWindow(window);
                }
            }
        }

        /// <summary>
        /// If the mates tab is unlocked, goes to it and closes the open cowboy window; otherwise
        /// shows the locked-tab window.
        /// </summary>
        private void JumpToFriendTab()
        {
            bool isUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("matesTab");

            if (isUnlocked)
            {
                //Go to tab
                EducationUI.EducationNode.educationNode.GotoMatesEvent();

                //Close window
                IPopupWindow cowboyPackageWindow = SingletonData<PopupManager>.Instance.GetWindow("CowboyNode");
                // The popup may be missing or of another type, so both cases are checked before
                // closing.
                if (cowboyPackageWindow != null)
                {
                    CowboyWindow window = cowboyPackageWindow as CowboyWindow;
                    if (window != null)
                    {
                        window.CloseBtnEvent();
                    }
                }
            }
            else
            {
                TabLockedWindow lockWindow = new TabLockedWindow("matesTab");
                SingletonData<PopupManager>.Instance.ShowWindow(lockWindow);
            }
        }

        public static CowboyPackageBtn CreateInstance()
        {
            return (CowboyPackageBtn)UIPackage.CreateObject("CowboyPackUI", "CowboyPackageBtn");
        }

        /// <summary>
        /// Binds controllers, children and the transition by fixed index, so the indices must match
        /// the component's published layout.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.status = GetControllerAt(0);
            this.type = GetControllerAt(1);
            this.bg = (GImage)GetChildAt(0);
            this.countLabel = (GTextField)GetChildAt(3);
            this.openLabel = (GTextField)GetChildAt(4);
            this.starNode = (GComponent)GetChildAt(5);
            this.resourceIcon = (GLoader)GetChildAt(7);
            this.resourceCountLabel = (GTextField)GetChildAt(8);
            this.effectGraph = (GGraph)GetChildAt(9);
            this.alertAni = GetTransitionAt(0);
        }
    }
}
