/*
 * Drives the UI card for one mine (a MantoData): its ore and gold product lines, its foreman and
 * skill button, a speed-up label that follows a Spine bone, a full-storage button and a timed
 * spin-reward entry. ConstructFromXML binds the child widgets by index, and ConstructFromResource
 * then runs Awake, which wires click handlers, Spine graphs and notification listeners. Assigning
 * MantoData runs Reload, which rebuilds the product line managers, the icon, the foreman state and
 * the ad entry, and restarts the once-per-second timers. Collect results arrive through
 * MantoData.collectEvent in OnCollectEvent. The spin-entry state is kept in user defaults, so it
 * is shared across mine cards. Dispose calls OnDestroy to undo every registration.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using GameLib.NotificationCenter;
using Spine.Unity;

namespace EducationUI
{
    /// <summary>
    /// One instance serves one mine at a time and can be rebound by assigning MantoData. Product
    /// line managers and pooled child objects are reused across rebinds instead of being recreated.
    /// </summary>
    public class MantoActivateNode : GComponent
    {
        public const string URL = "ui://i5c3g3lsc3lw1w";

        /// <summary>
        /// True from the "speedUp" hook until playSpeedUpLabelAnimationEnd runs. While it is false,
        /// the per-frame UpdateXY returns at once and the label is left alone.
        /// </summary>
        private bool _isPlayed = false;
        /// <summary>
        /// Slot fetched when the label animation starts. Each frame its alpha is copied onto
        /// speedupAniNode.
        /// </summary>
        private Spine.Slot _saSlot = null;
        /// <summary>
        /// Bone "speed1", looked up on the first UpdateXY that runs while a play is active and then
        /// cached for the life of the node. Its position, scale and rotation drive the label.
        /// </summary>
        private Spine.Bone _saBone = null;
        private bool _isSpeedUpMining = false;
        private SkeletonAnimation _speedUpSa;
        private SkeletonAnimation _adEntrySa;
        /// <summary>
        /// Seconds left before the spin-reward entry hides. UpdateDisappearAdEntryTime decrements
        /// it once per second, and it is also handed to SpinRewardWindow when the entry is tapped.
        /// </summary>
        private int _disappearRemainTime = 0;
        /// <summary>
        /// Created in Awake and disposed in OnDestroy. It turns the remaining seconds into the
        /// entry's countdown text.
        /// </summary>
        private DateTimeFormatter _dateTimeFormatter;

        /// <summary>
        /// Shared node that holds the collect counters which pace the appearance of the spin-reward
        /// entry.
        /// </summary>
        public MantoNode mantoNode;

        /// <summary>
        /// Page "added" is selected when a foreman is assigned and "none" otherwise (see
        /// ReloadForeman).
        /// </summary>
        public Controller status;
        public GLoader mantoLayerIcon;
        public ForemanHireButton foremanAddButton;
        public MinerNode minerNode;
        public GGraph impact;
        public GGraph speedUpGraph;
        public SpeedupAniNode speedupAniNode;
        public ForemanNode foremanNode;
        public GButton fullBtn;
        public GButton collectBtn;
        public GGraph adEntryEftGraph;
        public GTextField adRemainTimeLabel;
        public BoostBtn adEntryBtn;
        public GGroup adEntryGroup;
        public Transition speedUpAni;

        private MantoData _mantoData;

        /// <summary>
        /// Supplies MantoIdleGoldAniDelegate to the ForemanWindow opened from the foreman buttons.
        /// </summary>
        public MantoCellNode mantoCellNode;
        /// <summary>
        /// Setting this only starts or stops the transition on a real change, because the playing
        /// check stops an active loop from restarting. Play(-1, …) loops the transition with no
        /// end, using a start delay from FloatConvert.toCCRandom01(1f). Stopping calls
        /// playSpeedUpLabelAnimationEnd directly, so the label is hidden and _isPlayed is cleared
        /// wherever the transition was.
        /// </summary>
        public bool isSpeedUpMining
        {
            get {
                return _isSpeedUpMining;
            }
            set {
                _isSpeedUpMining = value;
                if (_isSpeedUpMining && !speedUpAni.playing) {
                    speedUpAni.Play(-1, FloatConvert.toCCRandom01(1f), null);
                } else if (!_isSpeedUpMining && speedUpAni.playing) {
                    speedUpAni.Stop();
                    playSpeedUpLabelAnimationEnd();
                }
            }
        }

        /// <summary>
        /// Flies the collected product icons into the root view from startPos and tags the flight
        /// with this mine's id.
        /// </summary>
        void CollectProductAnimation(List<ObjectKeyCount> products, Vector2 startPos)
        {
            GlobalController.Instance.CollectObjectsAnimation(products, startPos, this.size, true, 0.7f, this.MantoData.id);
        }

        /// <summary>
        /// Sends one coin flight per entry, from that entry's position converted to root
        /// coordinates to EducationNode.coinPos. A looping sound timer runs alongside the flights.
        /// An empty list returns before any flight or sound starts.
        /// </summary>
        void CollectGoldAnimation(List<ProductAnimationData> productAniDatas)
        {
            if(productAniDatas.Count == 0) {
                return;
            }
            // A single icon config is fetched before the loop and reused for every flight.
            ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("resource", 1);
            for(int i = 0; i < productAniDatas.Count; ++i) {
                ProductAnimationData data = ListConvert.objectValue<ProductAnimationData>(productAniDatas, i);
                Vector2 fromPos = LocalToRoot(data.pos, root);
                GlobalController.Instance.
                    SetLocusAnimation(fromPos, EducationNode.coinPos, config, true, true, 0.65f, null);
            }

            // Timers.Add(interval, repeat, callback) plays the gold sound 8 times at 0.07 s
            // intervals, so the ticks run for about 0.56 s.
            Timers.inst.Add(0.07f, 8, playAddGoldSfx);
        }

        void playAddGoldSfx(object param = null)
        {
            GameSoundManager.playSFX(CommonDefine.AddGoldSFX, 1);
        }

        /// <summary>
        /// Runs through the transition hook "speedUp". It resets the Spine skeleton and plays
        /// "speed1" once. The label starts at scale 0 and alpha 0, so every visible value comes
        /// from the bone. UpdateXY is called at once so the first frame is not stale. It does
        /// nothing without a foreman or when CommonConfig.TestShowUI is off.
        /// </summary>
        void playSpeedUpLabelAnimation()
        {
            if(_foremanData == null || !CommonConfig.TestShowUI) {
                return;
            }
            string slotName = "speed1";
            // Clearing the tracks and returning to the setup pose makes a replay start from its
            // first frame rather than from the pose the previous run left behind.
            _speedUpSa.clearTracks();
            _speedUpSa.skeleton.SetToSetupPose();
            _speedUpSa.setAnimation(slotName, false, 0, 0f);
            _speedUpSa.graph.visible = true;

            // The slot has the same name as the animation and the bone, "speed1".
            _saSlot = _speedUpSa.getSlotByName(slotName);
            _isPlayed = true;
            speedupAniNode.visible = true;
            speedupAniNode.scale = new Vector2(0, 0);
            speedupAniNode.alpha = 0;
            UpdateXY();
        }

        /// <summary>
        /// Runs through the "speedUp" hook named "speedUpEnd" and through the isSpeedUpMining
        /// setter. It puts the label back to hidden, scale 0 and alpha 0, and stops UpdateXY from
        /// moving it.
        /// </summary>
        void playSpeedUpLabelAnimationEnd()
        {
            _isPlayed = false;
            speedupAniNode.visible = false;
            speedupAniNode.scale = new Vector2(0, 0);
            speedupAniNode.alpha = 0;
        }

        /// <summary>
        /// Registered with Timers.AddUpdate, so it runs every frame for the life of the node. It
        /// copies the bone's position (mapped into speedUpGraph space), scale and rotation onto
        /// speedupAniNode.
        /// </summary>
        void UpdateXY(object param = null)
        {
            // Frame callbacks can still fire after the display object is gone, so a disposed node
            // is skipped.
            if (displayObject == null || displayObject.isDisposed) {
                return;
            }

            if (!_isPlayed) {
                return;
            }
            if(_saBone == null) {
                _saBone = _speedUpSa.getBoneByName("speed1");
            }

            Vector3 pos = _speedUpSa.getBonePosition(_speedUpSa.graph, _saBone);
            speedupAniNode.xy = pos;
            // Absolute values are used, so a negative bone scale never mirrors the label.
            speedupAniNode.SetScale(Math.Abs(_saBone.ScaleX), Math.Abs(_saBone.ScaleY));            
            // The sign of the bone rotation is flipped before it is applied to the label.
            speedupAniNode.rotation = -_saBone.Rotation;
            if(_saSlot != null) {
                speedupAniNode.alpha = _saSlot.A;
            }
        }

        /// <summary>
        /// The foreman assigned to this mine, or null when there is none. ReloadForeman sets it
        /// through foremanData.
        /// </summary>
        private ForemanData _foremanData;

        /// <summary>
        /// Computed in ReloadCanProduct, and forced to true by GuideReloadProductAnimation. It
        /// gates the ore timer, ore updates, product animations and all collect handling.
        /// </summary>
        public bool canProduct
        {
            get;
            private set;
        }

        /// <summary>
        /// Assigning the same instance does nothing. Any other value moves the collectEvent
        /// subscription from the old mine to the new one and runs Reload, even when the new value
        /// is null. Reload then frees the product lines and clears the foreman.
        /// </summary>
        public MantoData MantoData {
            get {
                return _mantoData;
            }
            set {
                if(_mantoData == value) {
                    return;
                }
                if(_mantoData != null) {
                    _mantoData.collectEvent -= OnCollectEvent;
                }
                _mantoData = value;
                if(_mantoData!= null) {
                    // Removing before adding leaves exactly one handler on the event, even if this
                    // node was already subscribed.
                    _mantoData.collectEvent -= OnCollectEvent;
                    _mantoData.collectEvent += OnCollectEvent;
                }                
                Reload();
            }
        }

        /// <summary>
        /// Handles a collect pass of the bound mine. It is ignored while off stage, unbound or
        /// unable to produce. It clears the product lines that emptied, then either warns about a
        /// full depot or plays the collect animations. Only a manual collect (automatic false)
        /// reaches WebCollect.
        /// </summary>
        void OnCollectEvent(List<MantoAnimationData> mantoAniDatas, List<ProductAnimationData> productAniDatas,
            List<ObjectKeyCount> showProductLines, bool reachLimit, string storageType, bool automatic)
        {
            if (!onStage || MantoData == null) {
                return;
            }

            if(!canProduct) {
                return;
            }

            foreach(MantoAnimationData aniData in mantoAniDatas) {
                string prodObjectType = aniData.productObjectData.Type;
                MantoProductLineManager lineMgr = _lineMgrs.Find(x => x.animationData == aniData);
                // Gold lines have their gold count reset to 0, and any line whose total reached 0
                // has its product node cleared.
                if(aniData.goldMining) {
                    lineMgr.CleanGoldProductCount (0);
                }
                if (aniData.totalProductCount == 0) {
                    lineMgr.CleanProductNode ();
                }

                // Called once per entry in mantoAniDatas, so one collect with three entries can
                // advance the spin counter by up to three.
                CheckIsShowSpinRewardEntry();
            }

            // With nothing to show, the method returns without WebCollect. A manual collect that
            // hit the storage limit first shows a popup. Its text follows storageType ("gold"
            // selects the gold wording, anything else the ore wording), and its confirm action
            // opens the depot on that page.
            if (showProductLines.Count == 0) {
                if (reachLimit && !automatic) {
                    string goldLimitDesc = Common.LocalizedStringForKey("gold depot full tips desc");
                    string oreLimitDesc = Common.LocalizedStringForKey("ore depot full tips desc");
                    string desc = storageType == "gold" ? goldLimitDesc : oreLimitDesc;
                    string tipsText = Common.LocalizedStringForKey("move to depot");
                    CommonUI.AlertSurePopupWindow window = new CommonUI.AlertSurePopupWindow(string.Empty, desc, tipsText, true, () => {
                        goToDepotWindow(storageType);
                    });
                    SingletonData<PopupManager>.Instance.ShowWindow(window);
                }
                return;
            }
            // Animations play only on the mine tab, with no window on top and with TestShowUI on.
            // The guide notification is posted on the mine tab even when a window hides the
            // animations.
            if (EducationNode.educationNode.isMantoTab()) {
                Window window = GRoot.inst.GetTopWindow();
                if(window == null && CommonConfig.TestShowUI) {
                    // Flights start from the top centre of the collect button, converted to root
                    // coordinates.
                    Vector2 pos = LocalToRoot (new Vector2 (collectBtn.x + collectBtn.width / 2, collectBtn.y), root);
                    CollectProductAnimation (showProductLines, pos);
                    if (!automatic) {
                        CollectGoldAnimation (productAniDatas);
                    }
                }
                NotificationCenter.Default.Post ("GuideStepInMantoCollectOreNotification", null);
            }

            if(!automatic) {
                DataHandler<MantoDataHandler>.Instance.WebCollect ();
            }
        }

        /// <summary>
        /// A plain assignment that triggers no reload. Callers follow it with ReloadForeman-style
        /// refreshes themselves.
        /// </summary>
        public ForemanData foremanData{
            get{
                return _foremanData;
            }
            set{
                _foremanData = value;
            }
        }

        /// <summary>
        /// Awake runs after the base construction because it dereferences child fields bound from
        /// the package. UpdateXY joins the per-frame update here and is removed in Dispose.
        /// </summary>
        public override void ConstructFromResource ()
        {
            base.ConstructFromResource ();
            Awake ();
            Timers.inst.AddUpdate (UpdateXY);
        }

        /// <summary>
        /// OnDestroy runs before base.Dispose, so every handler and timer is detached while the
        /// children still exist.
        /// </summary>
        public override void Dispose ()
        {
            OnDestroy ();
            Timers.inst.Remove (UpdateXY);
            base.Dispose ();
        }

        /// <summary>
        /// Managers are never removed from this list. A manager whose animationData is null is a
        /// free slot that CreateProductLineMgr reuses.
        /// </summary>
        private List<MantoProductLineManager> _lineMgrs;
        /// <summary>
        /// Pooled objects are parented under this component's container transform.
        /// </summary>
        private GObjectPool _pool;

        /// <summary>
        /// Pooled objects come back with visible set to true. A null from the pool is passed
        /// through unchanged.
        /// </summary>
        public GObject GetFromPool(string url) {
            GObject obj = _pool.GetObject(url);
            if(obj != null) {
                obj.visible = true;
            }
            return obj;
        }

        public void ReturnToPool(GObject obj) {
            _pool.ReturnObject(obj);
        }

        /// <summary>
        /// Wires everything that lives as long as the node. No MantoData is assigned yet, so
        /// ReloadCanProduct yields false here; the MantoData setter recomputes it later through
        /// Reload and ReloadForeman.
        /// </summary>
        void Awake() {
            onAddedToStage.Add(AddedToStage);
            onRemovedFromStage.Add(RemovedFromStage);

            ReloadCanProduct();

            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);
            _pool = new GObjectPool(container.cachedTransform);
            _lineMgrs = new List<MantoProductLineManager>();
            foremanAddButton.onClick.Add(ForemanBtnEvent);
            _skillBtn = foremanNode.skillButton as ButtonUI.ForemanActivateButton;
            _skillBtn.onClick.Add(ForemanSkillBtnEvent);
            // Capture phase on the stage, so every touch reaches touchEverywhereEvent before the
            // target's own click handlers. This is used to cancel the skill button's "confirm"
            // state.
            Stage.inst.onTouchBegin.AddCapture (touchEverywhereEvent);
            foremanNode.foremanIcon.onClick.Add(ForemanBtnEvent);
            fullBtn.onClick.Add(mantoFullBtnEvent);
            // Back-reference the foreman node uses to reach this card.
            foremanNode.mantoActivateNode = this;
            adEntryBtn.onClick.Add(AdEntryBtnEvent);

            // The speed-up Spine graph stays hidden until the "speedUp" hook shows it.
            _speedUpSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph ("eft_ui_275", 2f, speedUpGraph); 
            _speedUpSa.graph.visible = false;
            // The transition calls these methods when it reaches the labels "speedUp" and
            // "speedUpEnd".
            speedUpAni.SetHook("speedUp", playSpeedUpLabelAnimation);
            speedUpAni.SetHook("speedUpEnd", playSpeedUpLabelAnimationEnd);

            _adEntrySa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("Ad_minebuff", 1f, adEntryEftGraph);

            // A product line change for this mine binds its animation data to an existing or free
            // manager. Messages for other mines, or with no ProductLineData, are ignored.
            NotificationCenter.Default.Register("ProductLineDataReload", this, (NotificationMessage msg) => {
                if (displayObject == null || displayObject.isDisposed) {
                    return;
                }
                ProductLineData productLineData = msg.UserInfo as ProductLineData;
                if (_mantoData == null || productLineData == null) {
                    return;
                }
                if (_mantoData.id != productLineData.MantoId) {
                    return;
                }
                MantoAnimationData animationData = _mantoData.getAnimationData(productLineData.ObjectKey);
                CreateProductLineMgr(animationData);
            });
            // With a foreman already assigned, only a message about that foreman's Id counts.
            // Without one, a foreman whose MantoId is non-zero and equals this mine's id counts,
            // so a newly hired foreman is picked up.
            NotificationCenter.Default.Register("ForemanDataReload", this, (NotificationMessage msg) => {
                ForemanData foremanData = msg.UserInfo as ForemanData;
                if(_foremanData != null) {
                    if(foremanData.Id != _foremanData.Id) {
                        return;
                    }
                } else if(MantoData == null || foremanData.MantoId == 0 || foremanData.MantoId != MantoData.id) {
                    return;
                }
                ReloadForeman();
            });
            // Refreshes only when the removed foreman's id equals the current foreman's Id.
            NotificationCenter.Default.Register("UpgradeForemanRemoveNotification", this, (NotificationMessage msg) => {
                int foremanId = ObjectConvert.toInt(msg.UserInfo, 0);
                if(_foremanData == null || foremanId != _foremanData.Id) {
                    return;
                }
                ReloadForeman();
            });
            // request.userData carries the list of foreman ids that triggered a skill. A match
            // re-enables touch through useSkill. Afterwards a prompt flag is stored: user levels 5
            // to 7 share the key "playPromptWords", and other levels use a per-mine key. For
            // example, level 6 writes the shared key and level 3 writes "playPromptWords" plus the
            // mine id.
            NotificationCenter.Default.Register("ForemanTriggerSkillResult", this, (NotificationMessage msg) => {
                if (_foremanData == null)
                    return;
                GameHTTP.WebSocketRequest request = msg.Source as GameHTTP.WebSocketRequest;
                List<int> foremanIds = ObjectConvert.toList<int>(request.userData, null);
                foreach(int id in foremanIds) {
                    if (ObjectConvert.toInt(id, 0) != _foremanData.Id) {
                        continue;
                    }
                    bool istouch = useSkill(_foremanData.Id);
                    if (istouch) {
                        break;
                    }
                }
                int level = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;
                if (level <= 4 || level > 7) {
                    Common.SetBoolToUserDefaults (true, "playPromptWords" + MantoData.id);
                } else {
                    Common.SetBoolToUserDefaults (true, "playPromptWords");
                }
            });
            // The foreman id is read from the request's "foremanId" parameter, with a default of
            // 0. The per-mine "refreshSkills" flag is written only for user level 4 or lower.
            NotificationCenter.Default.Register("SpeedUpSkillCooldownResult", this, (NotificationMessage msg) => {
                if (_foremanData == null)
                    return;
                GameHTTP.WebSocketRequest request = msg.Source as GameHTTP.WebSocketRequest;
                int id = DictionaryConvert.intValue(request.Params, "foremanId", 0);
                useSkill (id);
                int level = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;
                if (level > 4) {
                    return;
                }
                Common.SetBoolToUserDefaults (true, "refreshSkills" + MantoData.id);
            });
            // A claimed spin reward hides the entry and frees it from every mine (mine id 0). It
            // schedules the next appearance at now plus AppearIntervalTime and stops the
            // countdown.
            NotificationCenter.Default.Register("GetSpinMantoRewardResult", this, (NotificationMessage msg) => {
                if (adEntryGroup.visible) {
                    adEntryGroup.visible = false;
                    Common.SetIntegerToUserDefaults (0, "ShowSpinEntryMantoId");
                    int time = DataHandler<AdModuleDataHandler>.Instance.AdModuleConfig.AppearIntervalTime + NTPManger.Instance.time;
                    Common.SetIntegerToUserDefaults (time, "SpinEntryAppearTime");
                    Timers.inst.Remove (UpdateDisappearAdEntryTime);
                }
            });
            // Both speed-rate notifications refresh the speed-up state and its label text.
            NotificationCenter.Default.Register("ShowSpeedUpRateChangedNotification", this, (NotificationMessage msg) => {
                ReloadSpeedUpAnimation();
            });
            NotificationCenter.Default.Register("MantoSpeedUpRateChangedNotification", this, (NotificationMessage msg) => {
                ReloadSpeedUpAnimation();
            });
        }

        /// <summary>
        /// Callback handed to ForemanWindow. The miner appearance plays only when the passed
        /// foreman is the same instance as the current one.
        /// </summary>
        void minerAppearance(ForemanData addForemanData)
        {
            if(addForemanData == _foremanData) {
                minerNode.foremanData = _foremanData;
                minerNode.playAppearAnimation();
            }
        }

        /// <summary>
        /// The tip is placed at half the root's actual height.
        /// </summary>
        void mantoFullBtnEvent()
        {
            float posY = root.actualHeight / 2;
            string tipsText = Common.LocalizedStringForKey("the ores are full! collect them!");
            EducationNode.educationNode.PlayConfirmAni(tipsText, posY);
        }

        /// <summary>
        /// Re-enables touch when foremanId matches the current foreman, then returns the node's
        /// touchable state. ForemanSkillBtnEvent clears that state after a successful trigger.
        /// </summary>
        bool useSkill (int foremanId)
        {
            if(_foremanData.Id == foremanId)
            {
                touchable = true;
            }
            return touchable;
        }

        /// <summary>
        /// Mirror of Awake and of every timer started by this class. Unsubscribing from
        /// collectEvent and clearing _mantoData stops the data from calling back into a dead node.
        /// </summary>
        void OnDestroy () {
            _dateTimeFormatter.Dispose ();
            _dateTimeFormatter = null;            
            onAddedToStage.Remove (AddedToStage);
            onRemovedFromStage.Remove (RemovedFromStage);
            _lineMgrs.Clear ();
            _pool.Clear ();
            if(_mantoData != null) {
                _mantoData.collectEvent -= OnCollectEvent;
            }
            _mantoData = null;

            Timers.inst.Remove (UpdateOreProduct);
            Timers.inst.Remove (UpdateGoldProduct);
            Timers.inst.Remove (playAddGoldSfx);
            Timers.inst.Remove (UpdateDisappearAdEntryTime);
            Stage.inst.onTouchBegin.RemoveCapture (touchEverywhereEvent);

            NotificationCenter.Default.RemoveRegister("ProductLineDataReload", this);
            NotificationCenter.Default.RemoveRegister("ForemanDataReload", this);
            NotificationCenter.Default.RemoveRegister("UpgradeForemanRemoveNotification", this);
            NotificationCenter.Default.RemoveRegister("ForemanTriggerSkillResult", this);
            NotificationCenter.Default.RemoveRegister("SpeedUpSkillCooldownResult", this);
            NotificationCenter.Default.RemoveRegister("GetSpinMantoRewardResult", this);
            NotificationCenter.Default.RemoveRegister("ShowSpeedUpRateChangedNotification", this);
            NotificationCenter.Default.RemoveRegister("MantoSpeedUpRateChangedNotification", this);
        }

        /// <summary>
        /// Runs one immediate update, then starts the one-second timers. Ore updates start only
        /// when this mine can produce.
        /// </summary>
        void AddedToStage() {
            UpdateGoldProduct(null);
            AddGoldTimer();
            if(canProduct) {
                UpdateOreProduct(null);
                AddOreTimer();
            }
        }

        void RemovedFromStage () {
            RemoveGoldTimer ();
            RemoveOreTimer ();
        }

        /// <summary>
        /// Timers.Add(1, 0, …) repeats every second with no end until it is removed. It is not
        /// started for an unbound node.
        /// </summary>
        void AddGoldTimer () {
            if(_mantoData != null) {
                Timers.inst.Add (1, 0, UpdateGoldProduct);
            }
        }
        void RemoveGoldTimer () {
            Timers.inst.Remove (UpdateGoldProduct);
        }

        /// <summary>
        /// Ore production only ticks while a foreman is assigned.
        /// </summary>
        void AddOreTimer () {
            if (foremanData != null) {
                Timers.inst.Add (1, 0, UpdateOreProduct);
            }
        }

        void RemoveOreTimer () {
            Timers.inst.Remove (UpdateOreProduct);
        }

        /// <summary>
        /// The gold timer is stopped first so no tick runs against half-rebuilt lines, and it is
        /// restarted last. ReloadForeman recomputes canProduct and restarts the ore timer itself.
        /// </summary>
        void Reload() {
            RemoveGoldTimer();
            ReloadProductLine ();
            ReloadMantoUI ();
            ReloadForeman ();
            CheckIsShowAdEntry ();
            AddGoldTimer ();
        }

        /// <summary>
        /// The layer icon comes from the ore config's LayerUrl. It falls back to a fixed icon when
        /// the mine has no ore.
        /// </summary>
        private void ReloadMantoUI () {
            if(_mantoData == null) {
                return;
            }
            OreData productOreData = _mantoData.productOreData;
            if(productOreData != null) {
                OreConfig config = DataHandler<OreDataHandler>.Instance.GetConfigData(productOreData.id);
                mantoLayerIcon.url = config.LayerUrl;
            } else {
                mantoLayerIcon.url = "ui://OreIconUI/MantoLayerIcon0";
            }
        }

        /// <summary>
        /// Stops the ore timer and looks up the foreman by mine id. The foreman's
        /// ProductAnimationCount is pushed into every bound manager, and the status page and child
        /// nodes are updated. Finally canProduct is recomputed, and when it is true the speed-up
        /// label, ore timer and miner are reloaded.
        /// </summary>
        void ReloadForeman () {
            RemoveOreTimer ();
            if(_mantoData == null) {
                foremanData = null;
            } else {
                foremanData = DataHandler<ForemanDataHandler>.Instance.GetForemanByMantoId (_mantoData.id);
                if(_foremanData != null) {
                    foreach (MantoProductLineManager lineMgr in _lineMgrs) {
                        if(lineMgr.animationData == null) {
                            continue;
                        }
                        lineMgr.productAnimationCount = _foremanData.ProductAnimationCount;
                    }
                }
            }
            status.selectedPage = _foremanData == null ? "none" : "added";
            foremanNode.foremanData = _foremanData;
            minerNode.foremanData = _foremanData;
            ReloadCanProduct ();
            ReloadProductAnimation ();
        }

        /// <summary>
        /// Mine id 1 can produce only after guide step 51 is complete. Every other bound mine
        /// always can, and an unbound node never can.
        /// </summary>
        void ReloadCanProduct() {
            if(MantoData == null) {
                canProduct = false;
            }else if(MantoData.id == 1) {
                canProduct = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(51);            
            }else {
                canProduct = true;
            }
        }

        public void GuidePlayAppearAnimation () {
            minerNode.playAppearAnimation ();
        }

        /// <summary>
        /// Lets the guide enable production before ReloadCanProduct would allow it.
        /// </summary>
        public void GuideReloadProductAnimation () {
            canProduct = true;
            ReloadProductAnimation ();
        }

        void ReloadProductAnimation () {
            if(canProduct) {
                ReloadSpeedUpAnimation();
                AddOreTimer();
                minerNode.reload ();
            }
        }

        /// <summary>
        /// The rate shown is OreSpeedRate times the props rate, where the props rate is raised to
        /// at least 1. For example, 2.5 × 1 shows "X2.5" and 1.5 × 2 shows "X3", because "#.#"
        /// drops the empty decimal. German text gets a 300-wide title label and every other
        /// language 118.
        /// </summary>
        public void ReloadSpeedUpAnimation () {

            isSpeedUpMining = _foremanData == null ? false : _foremanData.Effecting;
            if (_foremanData != null) {
                int speedRate = Mathf.Max(1, DataHandler<SpeedUpPropsDataHandler>.Instance.GetMantoSpeedRate(_mantoData.productOreData.id, _mantoData.id));
                speedupAniNode.speedLabel.text = string.Format(Common.LocalizedStringForKey("X{0}"), (_foremanData.OreSpeedRate * speedRate).ToString("#.#"));
                if(Common.GetCurrentLanguage() == "de") {
                    speedupAniNode.speedTitleLabel.width = 300;
                } else {
                    speedupAniNode.speedTitleLabel.width = 118;
                }
            }
        }

        /// <summary>
        /// Frees every manager (clearing its node and setting animationData to null), then binds
        /// one manager per animation data of the mine. When producing, ore counts are drawn once
        /// without animation.
        /// </summary>
        public void ReloadProductLine () {
            fullBtn.visible = false;
            foreach(MantoProductLineManager lineMgr in _lineMgrs) {
                lineMgr.CleanProductNode ();
                lineMgr.animationData = null;
            }

            if(_mantoData == null) {
                return;
            }
            foreach(MantoAnimationData aniData in _mantoData.aniDatas.ToValues) {
                CreateProductLineMgr(aniData);
            }

            if(canProduct) {
                ReloadOreProduct (false);
            }
        }

        /// <summary>
        /// Returns the manager already bound to this data, or else the first free one, or else a
        /// new one added to the list. For example, with managers A (bound) and B (free), a new data
        /// binds to B and the list stays at two.
        /// </summary>
        public MantoProductLineManager CreateProductLineMgr(MantoAnimationData animationData) {
            MantoProductLineManager lineMgr = _lineMgrs.Find(x => x.animationData == animationData);
            if (lineMgr != null) {
                return lineMgr;
            }
            lineMgr = _lineMgrs.Find(x => x.animationData == null);
            if(lineMgr == null) {
                lineMgr = new MantoProductLineManager();
                lineMgr.root = this;
                _lineMgrs.Add(lineMgr);
            }
            lineMgr.animationData = animationData;
            return lineMgr;
        }

        /// <summary>
        /// Timer callback that updates ore on every line with animation and then refreshes the full
        /// button. A disposed node is skipped.
        /// </summary>
        void UpdateOreProduct (object param = null) {
            if (displayObject == null || displayObject.isDisposed) {
                return;
            }
            ReloadOreProduct(true);
        }

        void ReloadOreProduct (bool animated) {
            foreach (MantoProductLineManager lineMgr in _lineMgrs) {
                lineMgr.UpdateOreProduct (animated);
            }

            ReloadFullBtn ();
        }

        /// <summary>
        /// Timer callback that updates gold on every line with animation. A disposed node is
        /// skipped.
        /// </summary>
        void UpdateGoldProduct (object param = null) {
            if(displayObject == null || displayObject.isDisposed) {
                return;
            }
            ReloadGoldProduct(true);
        }

        void ReloadGoldProduct (bool animated) {
            foreach(MantoProductLineManager lineMgr in _lineMgrs) {
                lineMgr.UpdateGoldProduct(animated);
            }
        }

        /// <summary>
        /// Sums ReloadProduct over the non-gold lines and shows the button once the sum reaches
        /// OreLimit. For example, with a limit of 100 and lines at 60 and 45, the sum is 105 and
        /// the button shows. A limit of 0 never shows it.
        /// </summary>
        void ReloadFullBtn () {
            if (_mantoData == null) {
                return;
            }
            if(fullBtn.displayObject == null || fullBtn.displayObject.isDisposed) {
                return;
            }
            long productCount = 0;
            foreach(MantoAnimationData aniData in _mantoData.aniDatas.ToValues) {
                if (aniData.goldMining) {
                    continue;
                }
                productCount += aniData.ReloadProduct();
            }
            fullBtn.visible = productCount >= _mantoData.config.OreLimit && _mantoData.config.OreLimit > 0;
        }

        /// <summary>
        /// Stopping propagation keeps the tap from also reaching the parent's handlers. The window
        /// gets minerAppearance so a newly hired foreman plays its entrance here.
        /// </summary>
        void ForemanBtnEvent (EventContext context) {
            NotificationCenter.Default.Post("GuideInHideGesturesNotification", null);
            context.StopPropagation ();
            ForemanWindow window = new ForemanWindow(_mantoData, minerAppearance, mantoCellNode.MantoIdleGoldAniDelegate);
            SingletonData<PopupManager>.Instance.ShowWindow (window);
        }

        /// <summary>
        /// Set in Awake by casting foremanNode.skillButton.
        /// </summary>
        ButtonUI.ForemanActivateButton _skillBtn;
        /// <summary>
        /// Acts on the button's page. "available" triggers the skill. "cooldown" asks for a second
        /// tap and switches to "confirm". "confirm" pays to skip the cooldown.
        /// CANT_NOT_TRIGGER_SKILL returns silently, and a successful trigger disables touch until
        /// ForemanTriggerSkillResult restores it. The whole handler is skipped when supportAutoLine
        /// is set.
        /// </summary>
        void ForemanSkillBtnEvent (EventContext context) {
            if(CommonConfig.supportAutoLine) {
                return;
            }
            if(_skillBtn.status.selectedPage == "available") {
                NotificationCenter.Default.Post ("GuideStepInTouchForemanSkillButtonNotification", null);
                context.StopPropagation ();
                if(_foremanData == null)
                    return;
                ServerErrorCode errorCode = DataHandler<ForemanDataHandler>.Instance.WebTriggerSkill(new List<int>{_foremanData.Id}, false);
                if(errorCode == ServerErrorCode.CANT_NOT_TRIGGER_SKILL) {
                    return;
                }else if(errorCode != ServerErrorCode.SUCCESS) {
                    PopupManager.ProcessErrorCode(errorCode);
                } else {
                    GameSoundManager.playSFX (CommonDefine.CowboySkillsSFX, 1f);
                    touchable = false;
                }
            } else if(_skillBtn.status.selectedPage == "cooldown") {
                _skillBtn.alert.Play ();
                // Position of the alert, used only for the vertical placement of the confirm tip.
                Vector2 pos = _skillBtn.LocalToGlobal (_skillBtn.position);
                string tipsText = Common.LocalizedStringForKey ("click again to confirm!");
                EducationNode.educationNode.PlayConfirmAni (tipsText, pos.y);
                _skillBtn.status.selectedPage = "confirm";
            } else if (_skillBtn.status.selectedPage == "confirm") {
                ServerErrorCode errorCode = DataHandler<ForemanDataHandler>.Instance.WebSpeedUpSkillCooldown(_foremanData.Id);
                // Lack of currency gets a popup that carries the cooldown cost. Any other failure
                // gets the generic error popup.
                if (errorCode == ServerErrorCode.DOLLAR_NOT_ENOUGH) {
                    PopupManager.ProcessErrorCodeForLackCount (errorCode, _foremanData.CooldownCostCount);
                } else if (errorCode != ServerErrorCode.SUCCESS) {
                    PopupManager.ProcessErrorCode (errorCode);
                } else {
                    _skillBtn.alert.Stop ();
                    foremanNode.foremanData = _foremanData;
                    // On success the foreman node is refreshed, and when the cooldown has a cost,
                    // a cost icon flies from the skill button's animation node.
                    Vector2 pos = _skillBtn.aniNode.TransformPoint (_skillBtn.aniNode.position, root);
                    if(_foremanData.CooldownCostCount > 0) {
                        if(ObjectConvert.toInt(_skillBtn.costLabel.text, 0) > 0) {
                            DataHandler<BoostDataHandler>.Instance.checkShow("BoostUsageDollarCount");
                        }

                        GlobalController.Instance.CollectObjectAnimation (_foremanData.CooldownCostData, pos, this.size, false, 0.6f, false);
                    }
                    GameSoundManager.playSFX (CommonDefine.CowboySkillsSFX, 1f);
                }
            }
            NotificationCenter.Default.Post("GuideStepInTouchSpeedupButtonNotification", null);
        }

        /// <summary>A tap on collect: a collect pass of this mine by hand (see OnCollectEvent).</summary>
        public void MantoCollectBtnEvent(EventContext context) {
            // With no mine bound, the tap does nothing.
            if (_mantoData != null) {
                _mantoData.Collect(false);
            }
        }

        /// <summary>
        /// Opens the ore storage window and then selects the page named by the collect's
        /// storageType.
        /// </summary>
        void goToDepotWindow(string page) {
            StorageWindow window = new StorageWindow(StorageId.ore);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
            window.setPage(page);            
        }

        /// <summary>
        /// Any touch outside the skill button returns it from "confirm" to "cooldown", except while
        /// a guide is running. Touches on the button keep "confirm" so that the second tap can
        /// reach ForemanSkillBtnEvent.
        /// </summary>
        void touchEverywhereEvent(EventContext context) {
            GObject obj = GRoot.inst.touchTarget;
            if(_skillBtn.status.selectedPage == "confirm" &&
               !_skillBtn.IsAncestorOf(obj) && !DataHandler<GuideDataHandler>.Instance.IsGuiding) {
                _skillBtn.status.selectedPage = "cooldown";
            }
        }

        /// <summary>
        /// Restores an entry this mine owned before its stored disappear time. For example, a
        /// stored 1000 with the time now at 940 gives 60 seconds, shows the label at once and ticks
        /// every second. If this mine owns an entry that has expired, the next appearance is
        /// scheduled at now plus AppearIntervalTime and ownership is cleared.
        /// </summary>
        void CheckIsShowAdEntry()
        {
            adEntryGroup.visible = false;
            if (_mantoData == null) {
                return;
            }
            Timers.inst.Remove (UpdateDisappearAdEntryTime);
            int time = Common.IntegerFromUserDefaults ("SpinEntryDisappearTime");
            int mantoId = Common.IntegerFromUserDefaults ("ShowSpinEntryMantoId");
            if(mantoId == _mantoData.id && time > NTPManger.Instance.time)
            {
                adEntryGroup.visible = true;
                _adEntrySa.setAnimationForTrack (0, "hold", true, 0f);
                _disappearRemainTime = time - NTPManger.Instance.time;
                UpdateDisappearAdEntryTime (null);
                Timers.inst.Add (1, 0, UpdateDisappearAdEntryTime);
            } else if (mantoId == _mantoData.id) {
                int appearTime = DataHandler<AdModuleDataHandler>.Instance.AdModuleConfig.AppearIntervalTime + NTPManger.Instance.time;
                Common.SetIntegerToUserDefaults (appearTime, "SpinEntryAppearTime");
                Common.SetIntegerToUserDefaults (0, "ShowSpinEntryMantoId");
            }
        }

        /// <summary>
        /// The window receives the seconds left on this entry.
        /// </summary>
        void AdEntryBtnEvent()
        {
            SpinRewardWindow spinRewardWindow = new SpinRewardWindow(_disappearRemainTime);
            SingletonData<PopupManager>.Instance.ShowWindow(spinRewardWindow);
        }

        /// <summary>
        /// Advances the shared collect counter only when the feature is unlocked, no mine owns the
        /// entry (id 0), the appear time has passed and fewer than TriggerLimit spin rewards were
        /// claimed. When the counter reaches collectMaxCountForSpin it resets to 0 and the entry
        /// appears for DisappearIntervalTime seconds. The owner mine id and the disappear time are
        /// stored in user defaults so the entry survives rebinds.
        /// </summary>
        void CheckIsShowSpinRewardEntry()
        {
            bool isOpen = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked ("spinMantoReward", null);
            if (!isOpen) {
                return;
            }
            int mantoId = Common.IntegerFromUserDefaults ("ShowSpinEntryMantoId");
            int appearTime = Common.IntegerFromUserDefaults ("SpinEntryAppearTime");
            int currentTime = NTPManger.Instance.time;
            if (mantoId == 0 && appearTime <= currentTime) {
                AdModuleConfig config = DataHandler<AdModuleDataHandler>.Instance.AdModuleConfig;
                AdModuleData data = DataHandler<AdModuleDataHandler>.Instance.AdModuleData;
                if (DataHandler<AdModuleDataHandler>.Instance.SpinMantoRewardCount < config.TriggerLimit) {
                    mantoNode.collectCurrentCountForSpin += 1;
                    if(mantoNode.collectCurrentCountForSpin >= mantoNode.collectMaxCountForSpin) {
                        mantoNode.collectCurrentCountForSpin = 0;                        
                        adEntryGroup.visible = true;
                        // Plays "showdown" once and then loops "hold".
                        _adEntrySa.runSeriesAnimation(new string[] {"showdown", "hold"}, 0, true);
                        int disappearTime = config.DisappearIntervalTime + currentTime;
                        _disappearRemainTime = disappearTime - currentTime;
                        UpdateDisappearAdEntryTime (null);

                        Timers.inst.Add (1, 0, UpdateDisappearAdEntryTime);
                        Common.SetIntegerToUserDefaults(_mantoData.id, "ShowSpinEntryMantoId");
                        Common.SetIntegerToUserDefaults(disappearTime, "SpinEntryDisappearTime");
                    }
                }                
            }
        }

        /// <summary>
        /// Ticks every second. Each tick decrements the counter and formats it while the counter is
        /// at 0 or above. Starting from 2, three ticks leave 1, 0 and then -1, and the fourth tick
        /// hides the entry, schedules the next appearance and stops the timer.
        /// </summary>
        void UpdateDisappearAdEntryTime(object param = null)
        {
            if(displayObject == null || displayObject.isDisposed) {
                return;
            }
            if(_disappearRemainTime >= 0) {
                _disappearRemainTime--;
                adRemainTimeLabel.text = _dateTimeFormatter.GetFormatString(_disappearRemainTime);
            } else {
                adEntryGroup.visible = false;
                int time = DataHandler<AdModuleDataHandler>.Instance.AdModuleConfig.AppearIntervalTime + NTPManger.Instance.time;
                Common.SetIntegerToUserDefaults(time, "SpinEntryAppearTime");
                Common.SetIntegerToUserDefaults(0, "ShowSpinEntryMantoId");
                Timers.inst.Remove (UpdateDisappearAdEntryTime);
            }
        }

        /// <summary>
        /// Creates the component from the "EducationUI" package; the cast requires the package to
        /// map it to this class.
        /// </summary>
        public static MantoActivateNode CreateInstance()
        {
            return (MantoActivateNode)UIPackage.CreateObject("EducationUI", "MantoActivateNode");
        }
        
        /// <summary>
        /// Binds controllers, children and transitions by their index in the package layout, so the
        /// indices must match that layout and each cast must match the child's class. Awake uses
        /// these fields, so they have to be set before it runs.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            
            this.status = this.GetControllerAt(0);
            this.mantoLayerIcon = (GLoader)this.GetChildAt(0);
            this.foremanAddButton = (ForemanHireButton)this.GetChildAt(1);
            this.minerNode = (MinerNode)this.GetChildAt(2);
            this.impact = (GGraph)this.GetChildAt(3);
            this.speedUpGraph = (GGraph)this.GetChildAt(4);
            this.speedupAniNode = (SpeedupAniNode)this.GetChildAt(5);
            this.foremanNode = (ForemanNode)this.GetChildAt(6);
            this.fullBtn = (GButton)this.GetChildAt(7);
            this.collectBtn = (GButton)this.GetChildAt(8);
            this.adEntryEftGraph = (GGraph)this.GetChildAt(9);
            this.adRemainTimeLabel = (GTextField)this.GetChildAt(10);
            this.adEntryBtn = (BoostBtn)this.GetChildAt(11);
            this.adEntryGroup = (GGroup)this.GetChildAt(12);
            this.speedUpAni = this.GetTransitionAt(0);
        }
    }
}
