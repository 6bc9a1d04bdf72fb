/*
 * A card for one fusion recipe, showing the result icon and count, a list of required materials
 * and a fuse button. When locked, it shows a required level and a desaturated icon. Setting
 * complexConfigData or isUnlocked redraws everything through Reload, and ReloadCostList rebuilds
 * the material list whenever resource data changes. Pressing fuse sends an add request and clears
 * tradeNode.touchable, which acts as a busy flag until AddComplexResult for the same recipe
 * restores it. A Spine unlock animation can be played, and its "UnlockComplete" event switches the
 * card to unlocked.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using Spine.Unity;
using Spine;
using GameHTTP;
using GameLib.NotificationCenter;

namespace EducationUI
{
    public class FuseCellNode : GComponent
    {
        DateTimeFormatter _dateTimeFormatter = default(DateTimeFormatter);
        private List<ObjectKeyCount> _costList;
        private bool _isUnlocked;
        public TradeNode tradeNode;
        private ComplexConfig _complexConfigData;
        SkeletonAnimation _unlockSa;
        private List<FuseSlotData> _slotList;
        /// <summary>
        /// Holds the first slot in _slotList whose status is Empty, or null. It is passed to the
        /// slot window when fusion fails for lack of slots.
        /// </summary>
        private FuseSlotData _fuseSlotData;

        public Controller count;
        public Controller status;
        public GImage bg;
        public ComplexItemNode complexNode;
        public GList itemList;
        public FuseBtn fuseBtn;
        public GTextField levelLabel;
        public GGraph unlockEffectGraph;
        public Transition showTra;

        public const string URL = "ui://i5c3g3lsjjhdadiim";

        public FuseCellNode() : base()
        {
        }

        /// <summary>
        /// Write-only; the setter redraws at once. Because Reload reads _complexConfigData,
        /// complexConfigData must be set before this property.
        /// </summary>
        public bool isUnlocked
        {
            set
            {
                _isUnlocked = value;
                Reload();
            }
        }

        public ComplexConfig complexConfigData
        {
            get{
                return _complexConfigData;
            }
            set{
                _complexConfigData = value;
                Reload();
            }
        }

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
            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 1);

            
            this.fuseBtn.onClick.Add(fuseBtnEvent);

            this.itemList.itemRenderer = ListItemRenderer;
           
            // Spine animation attached to unlockEffectGraph; its events go to AnimatEvent.
            _unlockSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_235", 1, this.unlockEffectGraph);
            _unlockSa.state.Event += this.AnimatEvent;

            // The slot list is fetched once here and rescanned by ReloadUnlockSlotData on each
            // UnlockFuseSlotResult.
            _slotList = DataHandler<FuseSlotDataHandler>.Instance.GetSlotShowList();
            ReloadUnlockSlotData();
            NotificationCenter.Default.Register("ComplexDataReload", this, (msg)=>{
                ReloadCostList();
            });

            // Handles only results for this card's recipe. The guide notification is posted when
            // materials ran short, or when they are still enough but no slot is Empty. The cost
            // list is then refreshed and the card accepts touches again.
            NotificationCenter.Default.Register("AddComplexResult", this, (msg)=>{
                var request = msg.Source as WebSocketRequest;
                int complexId = DictionaryConvert.intValue(request.Params, "complexId");
                if(complexId != _complexConfigData.Id){ return; }
                var errorCode = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(_complexConfigData.CostId);
                if(errorCode == ServerErrorCode.OK)
                {
                    var fuseSlotDatas = DataHandler<FuseSlotDataHandler>.Instance.fuseSlotDatas.Values;
                    int emptySlotCount = 0;
                    foreach(var fuseSlotData in fuseSlotDatas)
                    {
                        if(fuseSlotData.Status == FuseSlotStatus.Empty)
                        {
                            emptySlotCount++;
                        }
                    }

                    if(emptySlotCount == 0)
                    {
                        NotificationCenter.Default.Post("GuideStepInTouchFuseButtonNotification");
                    }
                }else{
                    NotificationCenter.Default.Post("GuideStepInTouchFuseButtonNotification");
                }
                ReloadCostList();
                tradeNode.touchable = true;
            });

            NotificationCenter.Default.Register("OreDataReload", this, (msg)=>{
                ReloadCostList();
            });

            NotificationCenter.Default.Register("UnlockFuseSlotResult", this, (msg)=>{
                ReloadUnlockSlotData();
            });
        }
        void OnDestroy()
        {
            // Detaches the event handler and removes the animation's graph before dropping the
            // reference.
            if(_unlockSa != null)
            {
                _unlockSa.state.Event -= this.AnimatEvent;
                _unlockSa.graph.RemoveFromParent();
                _unlockSa = null;
            }
            NotificationCenter.Default.RemoveRegister("ComplexDataReload", this);
            NotificationCenter.Default.RemoveRegister("AddComplexResult", this);
            NotificationCenter.Default.RemoveRegister("OreDataReload", this);
            NotificationCenter.Default.RemoveRegister("UnlockFuseSlotResult", this);
            _dateTimeFormatter.Dispose();
            _dateTimeFormatter = null;
        }

        /// <summary>
        /// When locked, shows the unlock level and applies a ColorFilter that lowers the icon's
        /// saturation by 0.8; the filter is assigned first and adjusted afterwards. When unlocked,
        /// shows the fuse time on the button and removes the filter.
        /// </summary>
        void Reload()
        {
            ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("complex", _complexConfigData.Id);
            this.complexNode.icon = objectConfig.FullUrl;
            GObject complexIconImgObject = this.complexNode.GetChild("icon");
            if(!_isUnlocked)
            {
                this.status.selectedPage = "locked";
                this.levelLabel.text = string.Format(Common.LocalizedStringForKey("LV.{0}"), _complexConfigData.UnlockUserLevel);
                ColorFilter colorFilter = new ColorFilter();
                complexIconImgObject.filter = colorFilter;
                colorFilter.AdjustSaturation(-0.8f);
            }else{
                this.status.selectedPage = "normal";
                this.fuseBtn.timeLebel.text = _dateTimeFormatter.GetFormatString(_complexConfigData.FuseTime);
                complexIconImgObject.filter = null;
            }
            // The result count comes from the first entry of the reward and is shown as "X"
            // followed by the toMPString text.
            long count = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(_complexConfigData.RewardId).Count;
            this.complexNode.countLabel.text = string.Format("X{0}", ObjectConvert.toMPString(count));

            ReloadCostList();
        }

        void ReloadCostList()
        {
            _costList = ConfigHandler<CostDataHandler>.Instance.GetCostList(_complexConfigData.CostId);
            this.itemList.numItems = _costList.Count;
            // The count controller page follows the number of costs; e.g. 3 costs select page 2.
            this.count.selectedIndex = _costList.Count - 1;
            
        }

        void ListItemRenderer(int index, GObject obj)
        {
            FuseNeedCellNode fuseNeedCellNode = obj as FuseNeedCellNode;
            // The unlock state is set before the cost entry is assigned.
            fuseNeedCellNode.isUnlocked = _isUnlocked;
            fuseNeedCellNode.neededObj = ListConvert.objectValue<ObjectKeyCount>(_costList, index);
        }

        /// <summary>
        /// After the loop, _fuseSlotData is the first Empty slot, or null when the list has slots
        /// but none is Empty. An empty list keeps the previous value.
        /// </summary>
        void ReloadUnlockSlotData()
        {
            foreach(var slotData in _slotList)
            {
                if(slotData.Status == FuseSlotStatus.Empty)
                {
                    _fuseSlotData = slotData;
                    break;
                }
                else
                {
                    _fuseSlotData = null;
                }
            }
        }

        void fuseBtnEvent()
        {
            // Ignores presses while a previous add request is waiting for its result.
            if(!this.tradeNode.touchable) { return; }
            var errorCode = DataHandler<FuseSlotDataHandler>.Instance.WebAddComplex(_complexConfigData.Id);
            if(errorCode != ServerErrorCode.OK)
            {
                NotificationCenter.Default.Post("GuideStepInTouchFuseButtonNotification");
                // When slots run out, the window gets the Empty slot if one was found. Otherwise
                // it shows only the message to speed up or buy slots.
                if(errorCode == ServerErrorCode.FUSESlOT_INSUFFICIENT)
                {
                    if(_fuseSlotData != null)
                    {
                        string title = Common.LocalizedStringForKey("not enough slots");
                        string content = Common.LocalizedStringForKey("all slots are full!need to unlock more slots?");
                        var window = new UnlockedSlotWindow(_fuseSlotData, title, content);
                        SingletonData<PopupManager>.Instance.ShowWindow(window);
                    } else {
                        string title = Common.LocalizedStringForKey("not enough slots");
                        string content = Common.LocalizedStringForKey("all slots are full!speed up or buy more slots!");
                        var window = new UnlockedSlotWindow(title, content);
                        SingletonData<PopupManager>.Instance.ShowWindow(window);
                    }
                } else if(errorCode == ServerErrorCode.COMPLEX_NOT_ENOUGH)
                {
                    // The resource window lists the materials still lacking for this recipe's
                    // cost.
                    string title = Common.LocalizedStringForKey("short on resource");
                    List<ObjectKeyCount> lackCountList = ConfigHandler<ObjectDataHandler>.Instance.GetLackCountList(_complexConfigData.CostId, true);
                    var window = new GetOreTipsWinsow(title, lackCountList);
                    SingletonData<PopupManager>.Instance.ShowWindow(window);
                }
            }else{
                // Success blocks further presses until AddComplexResult re-enables tradeNode.
                this.tradeNode.touchable = false;
            }
        }

        /// <summary>
        /// Plays "ui1" once on track 0 and returns its length, so callers can wait for it to
        /// finish.
        /// </summary>
        public float PlayUnlockAni()
        {
            TrackEntry trackEntry = _unlockSa.setAnimationForTrack(0, "ui1", false, 0);
            return trackEntry.Animation.Duration;
        }

        void AnimatEvent(TrackEntry trackEntry, Spine.Event e)
        {
            if(e.Data.Name == "UnlockComplete")
            {
                this.isUnlocked = true;
            }
        }

        public static FuseCellNode CreateInstance()
        {
            return (FuseCellNode)UIPackage.CreateObject("EducationUI", "FuseCellNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers and children are taken by position and must match the package layout.
            this.count = this.GetControllerAt(0);
            this.status = this.GetControllerAt(1);
            this.bg = (GImage)this.GetChildAt(1);
            this.complexNode = (ComplexItemNode)this.GetChildAt(2);
            this.itemList = (GList)this.GetChildAt(3);
            this.fuseBtn = (FuseBtn)this.GetChildAt(5);
            this.levelLabel = (GTextField)this.GetChildAt(11);
            this.unlockEffectGraph = (GGraph)this.GetChildAt(13);
            this.showTra = this.GetTransitionAt(0);
        }
    }
}
