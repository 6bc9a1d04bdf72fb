/*
 * Shows one foreman as a FairyGUI component: its Spine figure, run by a HumanData state machine, a
 * skill button and an upgrade node with level, stars and a speed-up effect. Assigning foremanData
 * rebuilds everything through Reload, while assigning the same object again only refreshes the
 * upgrade button and the speed-up effect. Awake registers a per-second timer for the skill button
 * and several notifications that re-run those refreshes. An upgrade tap either opens the promote
 * window or sends a level upgrade. On success further taps are blocked until
 * "UpgradeForemanNotification" for this foreman arrives. Dispose runs OnDestroy first so timers
 * and registrations are removed before the component goes away.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using FairyGUI.Utils;
using DG.Tweening;
using Spine.Unity.Modules;
using EducationAnimation;
using Spine.Unity;

namespace EducationUI
{
    public class ForemanNode : GComponent
    {
        /// <summary>
        /// Set by doReloadUpgradeBtn from ForemanDataHandler; upgradeBtnEvent reads it to open the
        /// promote window before trying a level upgrade.
        /// </summary>
        private bool canUpgradeGrade = false;
        /// <summary>
        /// Set with canUpgradeGrade; it picks the upgrade button page when the foreman is neither
        /// level-upgradable nor in the max-level grade case.
        /// </summary>
        private bool _canUpgradeTier = false;
        private DateTimeFormatter _dateTimeFormatter;
        public MantoNode mantoNode;
        private HumanData _humanData;
        private ForemanData _foremanData;
        private SkeletonAnimation _sa;
        private SkeletonAnimation _speedUpSa;
        /// <summary>
        /// Passed with every level upgrade request made from upgradeBtnEvent.
        /// </summary>
        private List<int> consumeForemans = new List<int>();
        private ButtonUI.ForemanActivateButton _skillBtn;
        public MantoActivateNode mantoActivateNode;
        /// <summary>
        /// Sticky visibility of the upgrade button: once true it stays true, because
        /// doReloadUpgradeBtn ORs it with the incoming flag.
        /// </summary>
        private bool _updateBtnVisible;
        private float _barWidth;
        /// <summary>
        /// Food and gold spent by the last upgrade tap, captured in upgradeBtnEvent so
        /// playLevelUpEffect can fly those resources after the request succeeds.
        /// </summary>
        private ObjectKeyCount _foodKeyCount;
        private ObjectKeyCount _goldKeyCount;

        public Controller status;
        public Controller showStatus;
        public GGraph speedUpGraph;
        public GGraph foremanGraph;
        public GButton skillButton;
        public GButton foremanIcon;
        public GButton sayPopupsNode;
        public GGraph guideTouchNode;
        public ForemanEduUpNode eduUpNode;
        public Transition showPopupAnimation;
        public Transition hidePopupAnimation;
        public const string URL = "ui://i5c3g3lsc3lw26";

        public static int[] pixels = new int[] { 0, 49, 91, 126, 154, 175, 189, 196 };

        /// <summary>
        /// The setter owns the per-frame UpdateAnimation timer: it stops the timer and ends the old
        /// state machine with End(true), then starts the timer for a non-null new value.
        /// </summary>
        public HumanData humanData
        {
            get { return _humanData; }
            set
            {
                //------ oldvalue的空判断不要动---------
                if (_humanData != null)
                {
                    FairyGUI.Timers.inst.Remove(UpdateAnimation);
                    _humanData.End(true);
                }
                _humanData = value;
                //------ newvalue的空判断不要动---------
                if (_humanData != null)
                {
                    FairyGUI.Timers.inst.AddUpdate(UpdateAnimation);
                }
            }
        }
        /// <summary>
        /// Identity check: the same object only refreshes the upgrade button and speed-up effect; a
        /// different object, null included, runs the full Reload.
        /// </summary>
        public ForemanData foremanData
        {
            get { return _foremanData; }
            set
            {
                if (_foremanData == value)
                {
                    reloadUpgradeBtn();
                    reloadSpeedUpAni();
                    return;
                }
                _foremanData = value;
                this.Reload();
            }
        }

        public override void ConstructFromResource()
        {
            // The base call builds the children through ConstructFromXML, so the fields Awake uses
            // are already bound when it runs.
            base.ConstructFromResource();
            Awake();
        }

        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }

        /// <summary>
        /// Setting humanData to null goes through the setter, which ends the state machine with
        /// End(true) and drops the update timer.
        /// </summary>
        void OnDestroy()
        {
            _skillBtn.status.onChanged.Remove(skillBtnStatusChanged);
            humanData = null;
            FairyGUI.Timers.inst.Remove(UpdateAnimation);
            FairyGUI.Timers.inst.Remove(ReloadSkillButton);
            _dateTimeFormatter.Dispose();
            _dateTimeFormatter = null;
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("ResourceDataReload", this);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("FoodDataReload", this);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister(
                "UpgradeForemanNotification", this);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister(
                "BatchUpgradeForemanNotification", this);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("GuideCowboyShowQuickUpgradeNotification", this);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("SpeedUpRateChangedNotification", this);
        }

        void Awake()
        {
            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 3);
            _skillBtn = skillButton as ButtonUI.ForemanActivateButton;
            // The manual skill button is hidden when CommonConfig.supportAutoLine is on.
            _skillBtn.visible = !CommonConfig.supportAutoLine;
            _skillBtn.status.onChanged.Add(skillBtnStatusChanged);
            // Repeat count 0 makes FairyGUI repeat forever, so the skill button refreshes once a
            // second until OnDestroy removes it.
            FairyGUI.Timers.inst.Add(1f, 0, ReloadSkillButton);
            eduUpNode.upgradeBtn.onClick.Add(upgradeBtnEvent);
            _barWidth = _skillBtn.progressBar.width;
            // At the transition's "scaleMax" point the label switches from the old level, shown by
            // playLevelUpAnimation, to the current one.
            eduUpNode.levelUpAni.SetHook("scaleMax", reloadCurrentLevelLabel);

            _speedUpSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_205", 2f, speedUpGraph);

            GameLib.NotificationCenter.NotificationCenter.Default.Register(
                "ResourceDataReload", this, delegate (GameLib.NotificationCenter.NotificationMessage a)
                {
                    // Notifications can arrive after the display object is gone; each handler
                    // bails out instead of touching disposed children.
                    if (this.displayObject == null || this.displayObject.isDisposed)
                        return;
                    reloadUpgradeBtn();
                });
            GameLib.NotificationCenter.NotificationCenter.Default.Register(
                "FoodDataReload", this, delegate (GameLib.NotificationCenter.NotificationMessage a)
                {
                    if (this.displayObject == null || this.displayObject.isDisposed)
                        return;
                    reloadUpgradeBtn();
                });
            GameLib.NotificationCenter.NotificationCenter.Default.Register("GuideCowboyShowQuickUpgradeNotification",
                this, delegate(GameLib.NotificationCenter.NotificationMessage a)
                {
                    if (this.displayObject == null || this.displayObject.isDisposed)
                        return;
                    if (_foremanData == null)
                        return;
                    // Forces the upgrade button visible; through the sticky _updateBtnVisible it
                    // then stays shown on later refreshes.
                    doReloadUpgradeBtn(true);
                }); 
            GameLib.NotificationCenter.NotificationCenter.Default.Register(
                "UpgradeForemanNotification", this,
                delegate(GameLib.NotificationCenter.NotificationMessage msg)
                {
                    UpgradeForemanReload(msg);
                });
            GameLib.NotificationCenter.NotificationCenter.Default.Register(
                "BatchUpgradeForemanNotification", this,
                delegate(GameLib.NotificationCenter.NotificationMessage msg)
                {
                    UpgradeForemanReload(msg);
                });
            GameLib.NotificationCenter.NotificationCenter.Default.Register("SpeedUpRateChangedNotification", this, delegate(GameLib.NotificationCenter.NotificationMessage msg)
            {
                reloadSpeedUpAni();
            });
        }

        /// <summary>
        /// The message's UserInfo carries a foreman id, read as int with 0 as fallback; only a
        /// match with this node's foreman plays the level-up animation and re-enables mantoNode
        /// taps.
        /// </summary>
        private void UpgradeForemanReload(GameLib.NotificationCenter.NotificationMessage msg)
        {
            if (this.displayObject == null || this.displayObject.isDisposed)
                return;
            var foremanId = ObjectConvert.toInt(msg.UserInfo, 0);
            if (_foremanData != null && _foremanData.Id == foremanId)
            {
                GameLib.NotificationCenter.NotificationCenter.Default.Post("GuideTouchMantoUpgradeBtnNotification", null, null, false);
                mantoNode.touchable = true;
                playLevelUpAnimation();
            }

        }

        /// <summary>
        /// Spawns a one-shot effect just after foremanGraph in the display list, removed once its
        /// "ui1" animation ends. The resource fly-out is skipped while any popup window is on top.
        /// </summary>
        private void playLevelUpEffect()
        {
            if (_foremanData == null)
                return;
            var sa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_274", 2f, null);
            foremanGraph.AddAfterMe(sa.graph);
            sa.graph.position = foremanGraph.position;
            sa.runRemoveActionByAnimation("ui1", 0f, true);
            IPopupWindow activeWindow = SingletonData<PopupManager>.Instance.GetTopWindow();
            if (activeWindow != null)
                return;
            // The fly-out starts 135 pixels right of the upgrade button in root space. Gold flies
            // at once and food follows 0.5 seconds later.
            Vector2 pos = this.eduUpNode.upgradeBtn.TransformPoint(eduUpNode.upgradeBtn.position, root) +
                          new Vector2(135, 0);
            if (_goldKeyCount != null)
            {
                GlobalController.Instance.CollectObjectAnimation(_goldKeyCount,
                    pos, Vector2.one, false, 0.65f, true);
            }
            if (_foodKeyCount != null)
            {
                var seq = FairyGUIAction.CreateSequence(this, UpdateType.Normal, false);
                seq.AppendInterval(0.5f).OnComplete(
                    delegate()
                    {
                        GlobalController.Instance.CollectObjectAnimation(_foodKeyCount,
                            pos,
                            Vector2.one, false, 0.65f, true);
                    });
            }
        }

        /// <summary>
        /// Shows the previous level first. For example, at Level 5 the label reads 4 until the
        /// "scaleMax" hook sets it to 5.
        /// </summary>
        private void playLevelUpAnimation()
        {
            if (_foremanData == null)
                return;
            reloadLevelLabel(_foremanData.Level - 1);
            eduUpNode.levelUpAni.Play();
        }

        /// <summary>
        /// Clears the old figure, then creates a fresh state machine, Spine skeleton and skill
        /// binding for the new foreman, and finally refreshes the skill button, upgrade node and
        /// speed-up effect.
        /// </summary>
        private void Reload()
        {
            foremanGraph.SetNativeObject(null);
            _sa = null;
            // The old state machine is ended with End(false) and the field cleared directly,
            // bypassing the setter's End(true); the setter call below then sees null and does
            // nothing more.
            if (humanData != null)
            {
                FairyGUI.Timers.inst.Remove(UpdateAnimation);
                humanData.End(false);
                _humanData = null;
            }
            humanData = null;
            if (_foremanData != null)
            {
                // Going through the setter registers UpdateAnimation for the new state machine.
                humanData = ConfigHandler<HumanDataHandler>.Instance.GetCacheData(1);
                humanData.userInfo = _foremanData;
                // The Spine asset name is "Foreman" plus the config id, so each foreman config has
                // its own skeleton asset.
                var spineVersionString = "Foreman" + foremanData.ConfigId;
                _sa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph(spineVersionString, 2f, foremanGraph);
                foremanIcon.icon = null;
                var initState = humanData.GetInitState<AnimateState>();
                initState.sa = _sa;
                initState.com = this;

                // The initial state is given the skeleton and this component, and the "skill"
                // state the foreman data, before Begin starts the machine.
                var skillState = humanData.GetState<SkillState>("skill");
                skillState.foremanData = _foremanData;
                humanData.Begin(initState);
            }
            ReloadSkillButton();
            reloadUpgradeBtn();
            reloadSpeedUpAni();
        }

        /// <summary>
        /// The skill button as the foreman's times stand, each second: "working" while the skill
        /// works, "cooldown" while it cools down with the time left and the cost of skipping it
        /// (a tap there arms the skip, "confirm", which is kept), else "available".
        /// </summary>
        private void ReloadSkillButton(object param = null)
        {
            if (_foremanData == null || this.displayObject == null || this.displayObject.isDisposed)
                return;
            // Times are compared against the NTP clock. For example, EffectTime = now + 90 shows
            // "working" with 90 seconds formatted, and the cooldown branch is reached only after
            // EffectTime has passed.
            int now = NTPManger.Instance.time;
            if (_foremanData.EffectTime > now)
            {
                _skillBtn.status.selectedPage = "working";
                _skillBtn.workTimeLabel.text = _dateTimeFormatter.GetFormatString(_foremanData.EffectTime - now);
            }
            else if (_foremanData.Cooldown > now)
            {
                // A pending "confirm" survives the per-second refresh; only the labels update
                // under it.
                if (_skillBtn.status.selectedPage != "confirm")
                    _skillBtn.status.selectedPage = "cooldown";
                _skillBtn.leftTimeLabel.text = _dateTimeFormatter.GetFormatString(_foremanData.CooldownRemainingTime);
                _skillBtn.costLabel.text = ObjectConvert.toString(_foremanData.CooldownCostCount);
            }
            else
            {
                _skillBtn.status.selectedPage = "available";
            }
        }

        /// <summary>
        /// Both upgrade flags are reset first, so with no foreman they stay false.
        /// </summary>
        private void reloadUpgradeBtn()
        {
            eduUpNode.visible = (_foremanData != null);
            canUpgradeGrade = false;
            _canUpgradeTier = false;
            // The button may show when the "shortcutUpgradeCowboy" system is unlocked. During the
            // guide with config Id 15 this is replaced by "not currently guiding", whether or not
            // the system is unlocked.
            var upgradeEnable =
                DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("shortcutUpgradeCowboy", null);
            GuideData guideData = DataHandler<GuideDataHandler>.Instance.CurrentGuideData;
            if (guideData != null && guideData.GuideConfig.Id == 15)
            {
                upgradeEnable = !DataHandler<GuideDataHandler>.Instance.IsGuiding;
            }
            doReloadUpgradeBtn(upgradeEnable);
        }

        private void doReloadUpgradeBtn(bool updateBtnVisible)
        {
            // For example, if _updateBtnVisible is false, a true argument shows the button. A
            // later false argument keeps it shown, since the stored flag is now true. Without a
            // foreman it is always hidden.
            bool visible = (_foremanData == null ? false : (_updateBtnVisible || updateBtnVisible));
            eduUpNode.upgradeBtnStatus.selectedPage = (visible ? "show" : "hide");
            if (_foremanData == null)
                return;
            _updateBtnVisible = visible;
            CommonUI.StarGradeNode gradeNode = eduUpNode.gradeNode as CommonUI.StarGradeNode;
            gradeNode.reload(_foremanData.Grade);
            // Grades 6 and above add the red star decoration.
            eduUpNode.starStatus.selectedPage = (_foremanData.Grade >= 6 ? "redStar" : "none");
            reloadCurrentLevelLabel();
            ButtonUI.SmallUpgradeButton btn = eduUpNode.upgradeBtn as ButtonUI.SmallUpgradeButton;
            Dictionary<string, int> regularCoinDict =
                DataHandler<ForemanDataHandler>.Instance.getCanUpgradeLevelEatFoodDict(_foremanData.Id);
            canUpgradeGrade = DataHandler<ForemanDataHandler>.Instance.getCanUpgrade(_foremanData.Id);
            _canUpgradeTier = DataHandler<ForemanDataHandler>.Instance.getCanUpgradeTier(_foremanData.Id);
            // Order of cases: a level upgrade whose food cost is known and that is not the tier's
            // last level wins. Then, at max level with no tiers or the top tier, the grade upgrade
            // decides. Otherwise the tier upgrade decides.
            if (regularCoinDict != null && !_foremanData.isCurrentTireMaxLevel)
            {
                btn.status.selectedPage = "normal";
            }
            else if ((_foremanData.MaxTier == 0 && _foremanData.IsMaxLevel) ||
                     (_foremanData.isMaxTier && _foremanData.IsMaxLevel))
            {
                btn.status.selectedPage = (canUpgradeGrade ? "normal" : "disable");
            }
            else
            {
                btn.status.selectedPage = (_canUpgradeTier ? "normal" : "disable");
            }
            // The button's idle animation is stopped whenever the button is disabled.
            if (btn.status.selectedPage == "disable")
            {
                btn.normalAni.Stop();
            }
        }

        private void reloadCurrentLevelLabel()
        {
            reloadLevelLabel(_foremanData.Level);
        }

        private void reloadLevelLabel(int level)
        {
            eduUpNode.levelValueLabel.text = string.Format("{0}", level);
        }

        /// <summary>
        /// Runs every frame while humanData is set, advancing the state machine by Time.deltaTime.
        /// </summary>
        private void UpdateAnimation(System.Object param)
        {
            if (this.displayObject == null || this.displayObject.isDisposed)
                return;
            humanData.Update(Time.deltaTime);
        }

        /// <summary>
        /// Entering "cooldown" and entering "available" post guide notifications; the latter
        /// carries the foreman's MantoId. "working" and "confirm" post nothing.
        /// </summary>
        private void skillBtnStatusChanged(EventContext context)
        {
            Controller controller = context.sender as Controller;
            if (controller.selectedPage == "cooldown")
            {
                GameLib.NotificationCenter.NotificationCenter.Default.Post("GuideTriggerForemanCooldownNotification", null, null, false);
            }
            else if (controller.selectedPage == "working")
            {
            }
            else if (controller.selectedPage == "available")
            {
                GameLib.NotificationCenter.NotificationCenter.Default.Post("GuideTriggerForemanCooldownEndNotification", null,
                    (object) _foremanData.MantoId, false);
            }
        }

        private void upgradeBtnEvent()
        {
            // mantoNode is made untouchable after a successful upgrade request, so repeated taps
            // are ignored until UpgradeForemanReload restores it.
            if (!mantoNode.touchable)
                return;
            GameLib.NotificationCenter.NotificationCenter.Default.Post(
                "GuideInHideGesturesNotification", null, null, false);
            Dictionary<string, int> regularCoinDict =
                DataHandler<ForemanDataHandler>.Instance.getCanUpgradeLevelEatFoodDict(_foremanData.Id);
            if (regularCoinDict != null)
            {
                // Only the first food entry is used: key 1 maps to food1, 2 to food2, and any
                // other key to food3.
                foreach (string key in regularCoinDict.Keys)
                {
                    int intkey = ObjectConvert.toInt(key, 0);
                    int intvalue = regularCoinDict[key];
                    string foodType = string.Empty;
                    if (intkey == 1)
                        foodType = "food1";
                    else if (intkey == 2)
                        foodType = "food2";
                    else
                        foodType = "food3";
                    _foodKeyCount = new ObjectKeyCount(foodType, intvalue);
                    break;
                }
                // Gold shown in the fly-out is the level-to-level+1 gold cost at the current grade
                // plus the gold charged for the food.
                ObjectKeyCount goldNeedValue = DataHandler<ForemanDataHandler>.Instance.GetConsumeFoodCostNeedGold(foremanData.Grade, regularCoinDict);
                int currentGrade = foremanData.Grade;
                int level = foremanData.Level;
                long coinCost = DataHandler<ForemanDataHandler>.Instance.GetUpgradeLevelNeedGold(currentGrade, currentGrade, level, level + 1);
                _goldKeyCount = new ObjectKeyCount("resourceGold", coinCost + goldNeedValue.Count);
            }
            // Promotion takes priority: grade upgrade, then tier upgrade, open the promote window.
            // A level upgrade is requested only when neither applies and a food cost exists, and
            // the promote window is also the fallback with no food cost.
            if (canUpgradeGrade)
            {
                showPromoteWindow();
            }
            else if (foremanData.CanUpgradeTier)
            {
                showPromoteWindow();
            }
            else if (regularCoinDict != null)
            {
                // On SUCCESS the effect plays and taps are blocked. Other error codes leave
                // mantoNode touchable and show nothing here.
                ServerErrorCode errorCode = DataHandler<ForemanDataHandler>.Instance.WebUpgradeForeman(_foremanData.Id, consumeForemans, regularCoinDict);
                if (errorCode == ServerErrorCode.SUCCESS)
                {
                    playLevelUpEffect();
                    mantoNode.touchable = false;
                }
            }
            else
            {
                showPromoteWindow();
            }
        }

        private void showPromoteWindow()
        {
            var window = new CowboyPromoteWindow(foremanData, null, true);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        /// <summary>
        /// Pending delay actions on speedUpGraph are cancelled first, so a hide queued by
        /// playStopSpeedAni cannot hide an effect that was just restarted.
        /// </summary>
        private void reloadSpeedUpAni()
        {
            FairyGUIAction.stopAllActions(speedUpGraph, false);

            bool show = false;
            if (foremanData != null && foremanData.MantoData != null)
            {
                // The effect shows only when the speed rate for the manto's produced ore is above
                // 1.
                int rate =
                    DataHandler<SpeedUpPropsDataHandler>.Instance.GetSpeedRate(
                        foremanData.MantoData.productOreData.id);
                if (rate > 1)
                    show = true;
            }

            if (show)
            {
                playSpeedAni();
            }
            else if (speedUpGraph.visible)
            {
                playStopSpeedAni();
            }
        }

        private void playSpeedAni()
        {
            speedUpGraph.visible = true;
            _speedUpSa.setAnimation("ui1", true, 0, 0f);
        }

        private void playStopSpeedAni()
        {
            // setAnimation returns the length of the non-looping "ui2" clip, and the graph is
            // hidden after that delay.
            float stopTime = _speedUpSa.setAnimation("ui2", false, 0, 0f);
            FairyGUIAction.runDelayAction(speedUpGraph, stopTime, () =>
            {
                stopSpeedAni();
            });
        }

        private void stopSpeedAni()
        {
            speedUpGraph.visible = false;
        }

        public static ForemanNode CreateInstance()
        {
            return (ForemanNode)UIPackage.CreateObject("EducationUI", "ForemanNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children and controllers are bound by index, so their order must match the
            // component's layout in the "EducationUI" package.
            status = GetControllerAt(0);
            showStatus = GetControllerAt(1);
            speedUpGraph = (GGraph)GetChildAt(0);
            foremanGraph = (GGraph)GetChildAt(1);
            skillButton = (GButton)GetChildAt(2);
            foremanIcon = (GButton)GetChildAt(3);
            sayPopupsNode = (GButton)GetChildAt(4);
            guideTouchNode = (GGraph)GetChildAt(5);
            eduUpNode = (ForemanEduUpNode)GetChildAt(6);
            showPopupAnimation = GetTransitionAt(0);
            hidePopupAnimation = GetTransitionAt(1);
        }
    }
}
