/*
 * Shows one order card with its reward icons and counts, the resources it asks for, a locked
 * state, a batch-size picker and a speed-up countdown, and submits the order when the confirm
 * button is pressed. Setting OrderData pulls the cached order and redraws costs, rewards and
 * speed-up state, and several notifications trigger the same redraws later. Completing an order
 * runs two halves side by side: the server reply (CompleteOrderResult) and a shrink-and-fade
 * tween. The card refreshes and grows back only after both flags, _resultComplete and
 * _completeAniEnd, are set, in either order. While a speed-up prop is active, a one-second timer
 * drives the countdown.
 */
using GameLib.NotificationCenter;
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using Spine.Unity;

namespace EducationUI
{
    public class OrderCellNode : GComponent
    {
        /// <summary>
        /// Posted when the grow-back tween after a completed order ends and the card is touchable
        /// again.
        /// </summary>
        public const string RefreshOrderAniEnd = "RefreshOrderAniEnd";
        /// <summary>
        /// Pages of the status controller: normal when UnlockMantoId is 0, locked for any other
        /// value.
        /// </summary>
        private const int normal = 0;
        private const int locked = 1;
        /// <summary>
        /// Pages of the propStatus controller: no speed-up badge, or the badge shown.
        /// </summary>
        private const int _none = 0;
        private const int _using = 1;

        private OrderData _orderData;
        private SpeedUpPropsData _speedUpPropsData;
        private DateTimeFormatter _dateTimeFormatter;
        private GGraph _eft253graph;
        /// <summary>
        /// Holds the first reward key of the current order that is not resourceExp, set by Reload.
        /// CompleteOrderAni uses it to choose where the second reward flight goes.
        /// </summary>
        public string originalObjectKey="resourceGold";
        private SkeletonAnimation _refreshSa;
        private SkeletonAnimation _speedRefreshSa;
        /// <summary>
        /// Set when the server reply for this card's order arrives. While set, the speed-up
        /// refreshes return early. PlayCompleteAniEnd clears it together with _completeAniEnd.
        /// </summary>
        private bool _resultComplete;
        private bool _completeAniEnd;

        public TradeNode tradeNode;
        public Controller status;
        public Controller propStatus;
        public GLoader background;
        public GLoader overRewardIcon;
        public GLoader underRewardIcon;
        public GTextField overRewardCount;
        public GTextField underRewardCount;
        public GTextField levelLabel;
        public GTextField pointLabel;
        public OrderRequestItem costNode;
        public OrderCompleteCountSelectedNode selectedNode;
        public TradeConfirmButton confirmButton;
        public GGraph refreshGraph;
        public OrderCellSpeedLabel speedLabel;
        public GGraph speedRefreshGraph;
        public const string URL = "ui://i5c3g3lssqcetadis2";
        
        /// <summary>
        /// A null value is ignored and the previous order stays. Reload then swaps _orderData for
        /// the handler's cached entry with the same OreId, so later reads see that entry rather
        /// than the assigned instance.
        /// </summary>
        public OrderData OrderData
        {
            get { return _orderData; }
            set
            {
                if (ObjectConvert.isNull(value))
                {
                    return;
                }
                _orderData = value;
                Reload();
                ReloadSpeedUpPropsStatus();
            }
        }

        /// <summary>
        /// base.ConstructFromResource runs ConstructFromXML, so the child fields are bound before
        /// Awake reads them.
        /// </summary>
        public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			Awake();
		}

        /// <summary>
        /// OnDestroy runs first so the timer and notification registrations are removed before the
        /// component is torn down.
        /// </summary>
        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }

        private void Awake()
        {
            selectedNode.visible = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("multigroupOrder");
            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto,DateTimeFormatType.Normal);
            // Buttons are named from btn1, so with a three-entry count list btn1, btn2 and btn3
            // each get SelectButtonEvent.
            int i = 1;
            var list = DataHandler<OrderDataHandler>.Instance.GetMultigroupOrderList();
            foreach (var item in list)
            {
                var child = this.selectedNode.GetChild(string.Format("btn{0}", i)) as OrderCompleteCountSelectedBtn;
                child.onClick.Add(this.SelectButtonEvent);
                i++;
            }
            // This graph's position is set in EducationNode coordinates each time an order is
            // confirmed.
            this._eft253graph = UIObjectFactory.NewObject(ObjectType.Graph).asGraph;
            EducationNode.educationNode.AddChild(this._eft253graph);
            this._refreshSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_253", 2f, this._eft253graph);
            this._speedRefreshSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_297", 2f, this.speedRefreshGraph);
            // The speed-up effect loops from the start; ReloadSingleOreUI and the completion
            // tweens only toggle its visibility.
            this._speedRefreshSa.setAnimation("ui1", true, 0, 0.0f);
            this.speedRefreshGraph.visible = false;
            this.confirmButton.onClick.Add(new EventCallback0(this.ConfirmBtnEvent));
           
            // Every completion reply reaches every card, so replies for another OreId return
            // early. The flag marks the reply half; if the tween has already ended, the card
            // finishes here.
            NotificationCenter.Default.Register("CompleteOrderResult", this, msg =>
            {
                var request = msg.Source as GameHTTP.WebSocketRequest;
                int oreId = DictionaryConvert.intValue(request.Params, "oreId");
                if (oreId != this._orderData.OreId)
                {
                    return;
                }
                _resultComplete = true;
                if (_completeAniEnd && _resultComplete)
                {
                    PlayCompleteAniEnd();
                }
                var webSocketMessage = msg.UserInfo as GameHTTP.WebSocketMessage;
                // The guide step is posted only for an error-free reply while guiding, and only
                // when the current guide config Id is 51.
                if (webSocketMessage.ErrorCode == ServerErrorCode.NO_ERROR && DataHandler<GuideDataHandler>.Instance.IsGuiding)
                {
                    GuideData currentGuideData = DataHandler<GuideDataHandler>.Instance.CurrentGuideData;
                    if (currentGuideData == null)
                        return;
                    if (currentGuideData.GuideConfig.Id != 51)
                        return;
                    NotificationCenter.Default.Post("GuideStepContinuousCompletionTradeNotification");
                }
            });
            // The "ore" source redraws the card once it has data. The "multigroupOrder" source
            // re-checks whether the batch picker should show.
            NotificationCenter.Default.Register("UnlockSystemReloadData", this, msg =>
            {
                var type = ObjectConvert.toString(msg.Source);
                if (type=="ore" && _orderData != null)
                { 
                    this.Reload();
                    ReloadSpeedUpPropsStatus();
                }
                if (type=="multigroupOrder")
                {
                    this.selectedNode.visible = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("multigroupOrder");
                }
            });
            // Only costs and rewards are redrawn, and only when the changed ore is this card's.
            NotificationCenter.Default.Register("OreSingleDataReload", this, msg =>
            {
                var oreData = msg.UserInfo as OreData;
                if (_orderData != null && oreData.id == _orderData.OreId)
                {
                    ReloadCost();
                }
            });
            NotificationCenter.Default.Register("ShowSpeedUpRateChangedNotification", this, msg =>
            {
                ReloadSpeedUpPropsStatus();
            });
        }
        
        /// <summary>
        /// Removing UpdateTime stops the countdown timer from ticking on a disposed card.
        /// </summary>
        private void OnDestroy()
        {
            _dateTimeFormatter.Dispose();
            _dateTimeFormatter = null;
            Timers.inst.Remove(UpdateTime);
            // The effect graph sits on EducationNode, not on the card, so it goes by hand.
            _eft253graph.Dispose();
            NotificationCenter.Default.RemoveRegister("CompleteOrderResult", this, null);
            NotificationCenter.Default.RemoveRegister("UnlockSystemReloadData", this, null);
            NotificationCenter.Default.RemoveRegister("OreSingleDataReload", this, null);
            NotificationCenter.Default.RemoveRegister("ShowSpeedUpRateChangedNotification", this, null);
        }
        
        /// <summary>
        /// Re-reads the order from the cache by OreId and restores the saved batch index when the
        /// picker is visible. It then sets the lock page, layer label and costs. Example: with
        /// MultiplyRewards [resourceExp, resourceGold], originalObjectKey becomes "resourceGold";
        /// if only resourceExp is present, the key keeps its previous value.
        /// </summary>
        public void Reload()
        {
            _orderData = DataHandler<OrderDataHandler>.Instance.GetCacheData(_orderData.OreId);
            if (selectedNode.visible)
            {
                selectedNode.SelectIndex = DataHandler<OrderDataHandler>.Instance.GetSelectIndex(_orderData.Id);
            }
            status.selectedIndex = _orderData.UnlockMantoId == 0 ? normal : locked;
            levelLabel.text = string.Format(Common.LocalizedStringForKey("layer {0}"), ObjectConvert.toString(_orderData.UnlockMantoId));
            ReloadCost();
            foreach (var objectKeyCount in _orderData.MultiplyRewards)
            {
                if(objectKeyCount.Key!="resourceExp")
                {
                    originalObjectKey = objectKeyCount.Key;
                    break;
                }
            }
        }

        /// <summary>
        /// Syncs the batch count between the picker and the order. When index 2 is the "all" button
        /// (count 0), the order computes its own count and pushes it into the picker. Otherwise the
        /// picker's count goes into the order; for example, index 1 with count 5 sets SelectCount
        /// to 5. Rewards and requests are then drawn from the multiplied lists.
        /// </summary>
        private void ReloadCost()
        {
            if (selectedNode.SelectIndex == 2 && selectedNode.LastBtn.isAll)
            {
                _orderData.ReloadSelectCount();
                selectedNode.SelectCount = _orderData.SelectCount;
            }
            else
            {
                _orderData.SelectCount = selectedNode.SelectCount;
            }
            // Only resourceExp, resourceGold and orderPoint are drawn; other reward keys leave the
            // labels unchanged.
            foreach (var objectKeyCount in _orderData.MultiplyRewards)
            {
                ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(objectKeyCount.Key);
                if (objectKeyCount.Key == "resourceExp")
                {
                    overRewardIcon.url = objectConfig.FullUrl;
                    overRewardCount.text=ObjectConvert.toMPString(objectKeyCount.Count);
                }
                else if (objectKeyCount.Key == "resourceGold")
                {
                    underRewardIcon.url = objectConfig.FullUrl;
                    underRewardCount.text=ObjectConvert.toMPString(objectKeyCount.Count);
                }
                else if(objectKeyCount.Key=="orderPoint")
                {
                    pointLabel.text=ObjectConvert.toMPString(objectKeyCount.Count);
                }
            }

            costNode.ObjectKeyCount = _orderData.MultiplyRequest;
            ServerErrorCode serverErrorCode = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(_orderData.MultiplyRequest);
            // CheckEnough on the multiplied request picks the confirm button's "enough" or "lack"
            // page.
            confirmButton.status.selectedPage = serverErrorCode == ServerErrorCode.NO_ERROR ? "enough" : "lack";
        }

        private void ReloadSpeedUpPropsStatus(object param = null)
        {
            ReloadSpeedUpPropUI();
            ReloadSingleOreUI();
        }

        /// <summary>
        /// Shows the badge only on an unlocked order whose show rate is above 1. For example, rate
        /// 2 selects _using, writes "2" into all three labels and fetches the prop data. Any other
        /// case clears _speedUpPropsData, which turns the countdown off in ReloadSingleOreUI.
        /// </summary>
        private void ReloadSpeedUpPropUI()
        {
            if (_orderData == null||_resultComplete) return;
            var rate = DataHandler<SpeedUpPropsDataHandler>.Instance.GetShowSpeedRate(_orderData.OreId);
            if (status.selectedIndex != locked&&rate>1)
            {
                propStatus.selectedIndex = _using;
                costNode.PlayEffect();
                speedLabel.speedLabel1.text = ObjectConvert.toString(rate);
                speedLabel.speedLabel2.text = ObjectConvert.toString(rate);
                speedLabel.speedLabel3.text = ObjectConvert.toString(rate);
                _speedUpPropsData = DataHandler<SpeedUpPropsDataHandler>.Instance.GetSingleOrePropsData(_orderData.OreId);
            }
            else
            {
                _speedUpPropsData = null;
                propStatus.selectedIndex = _none;
                costNode.StopEffect();
            }
        }
        
        private void ReloadSingleOreUI()
        {
            // The timer is removed before every other check, so repeated calls never stack more
            // than one UpdateTime on this card.
            Timers.inst.Remove(UpdateTime);
            if (_orderData == null||_resultComplete) return;
            // A prop counts as active while RemainTime is 0 or more; it decides the red or yellow
            // label and the effect's visibility.
            var hasSpeedUpProps = _speedUpPropsData != null&&!(_speedUpPropsData.RemainTime<0);
            speedLabel.colorStatus.selectedPage = hasSpeedUpProps ? "red" : "yellow";
            speedRefreshGraph.visible = hasSpeedUpProps;
            if (hasSpeedUpProps)
            {
                UpdateTime();
                // Ticks every second with repeat 0, so it runs until removed here or in OnDestroy.
                Timers.inst.Add(1, 0, UpdateTime);
            }
        }
        
        /// <summary>
        /// Shows PositiveRemainTime each tick. Once RemainTime drops below 0, ReloadSingleOreUI
        /// removes this timer and switches the label to yellow.
        /// </summary>
        private void UpdateTime(object param = null)
        {
            if (_speedUpPropsData == null) return;
            speedLabel.timeLabelNode.titleLabel.text = _dateTimeFormatter.GetFormatString(_speedUpPropsData.PositiveRemainTime);
            if (_speedUpPropsData.RemainTime<0)
            {
                ReloadSingleOreUI();
            }
        }

        /// <summary>
        /// Returns without acting when tradeNode is missing or untouchable, which blocks repeat
        /// presses during the completion animation. On an error, it opens a tips window with the
        /// order's unmultiplied Request. On success, it locks tradeNode, centers the effect on the
        /// card and plays "ui4" once. The guide notification is posted in both cases.
        /// </summary>
        private void ConfirmBtnEvent()
        {
            if (tradeNode == null || !tradeNode.touchable) return;
            var errorcode = DataHandler<OrderDataHandler>.Instance.WebCompleteTrade(_orderData.OreId);
            if (errorcode != ServerErrorCode.NO_ERROR)
            {
                string message = Common.LocalizedStringForKey("short on resource");
                GetOreTipsWinsow win = new GetOreTipsWinsow(message, _orderData.Request);
                SingletonData<PopupManager>.Instance.ShowWindow(win);
            }
            else
            {
                this.tradeNode.touchable = false;
                // Converts the card's center into EducationNode coordinates because the effect
                // graph is a child of EducationNode.
                Vector2 new_xy = base.TransformPoint(new Vector2(this.width / 2f, this.height / 2f), EducationNode.educationNode);
                this._eft253graph.xy = new_xy;
                this._refreshSa.clearTracks();
                this._refreshSa.setAnimationForTrack(0, "ui4", false, 0f);
                this.PlayAni();
            }
            NotificationCenter.Default.Post("GuideStepInTouchOrderButtonNotification");
        }

        /// <summary>
        /// Launches the reward flights, hides the speed-up visuals, then shrinks to half size while
        /// fading out over about 0.067 s. When the tween ends it marks the animation half and
        /// finishes if the reply has already come.
        /// </summary>
        private void PlayAni()
        {
            this.CompleteOrderAni();
            this.costNode.StopEffect();
            this.speedRefreshGraph.visible = false;
            Sequence seenquence = FairyGUIAction.CreateSequence(this);
            seenquence.Append(this.DoTweenScale(Vector2.one*0.5f, 0.06666667f, true)).Join(this.DoTweenFade(0.0f, 0.06666667f, true)).OnComplete(() =>
            {
                _completeAniEnd = true;
                if (_completeAniEnd && _resultComplete)
                {
                    PlayCompleteAniEnd();
                }
            });
        }

        /// <summary>
        /// Both flags are cleared first so the ReloadSpeedUpPropsStatus calls below are not
        /// skipped. Timeline: wait about 0.267 s, snap to 0.8 scale, grow to 1.02 over about 0.067
        /// s while fading in over about 0.033 s, redraw speed-up, then settle to 1 over about 0.067
        /// s. At the end it redraws again, re-enables tradeNode and posts RefreshOrderAniEnd.
        /// </summary>
        public void PlayCompleteAniEnd()
        {
            _completeAniEnd = false;
            _resultComplete = false;
            this.Reload();
            Sequence seenquence = FairyGUIAction.CreateSequence(this);
            seenquence.AppendInterval(0.26666668f).AppendCallback(() => base.scale = Vector2.one * 0.8f).Append(this.DoTweenScale(Vector2.one * 1.02f, 0.06666667f, true)).Join(this.DoTweenFade(1f, 0.033333335f, true)).AppendCallback(() => ReloadSpeedUpPropsStatus()).Append(this.DoTweenScale(Vector2.one, 0.06666667f, true)).OnComplete(delegate
            {
                this.costNode.StopEffect();
                this.speedRefreshGraph.visible = false;
                ReloadSpeedUpPropsStatus();
                this.tradeNode.touchable = true;
                NotificationCenter.Default.Post(RefreshOrderAniEnd);
            });
        }
        
        /// <summary>
        /// Saves the picked index under the order Id, so later Reload calls restore it through
        /// GetSelectIndex.
        /// </summary>
        private void SelectButtonEvent(EventContext context)
        {
            OrderCompleteCountSelectedBtn sender = context.sender as OrderCompleteCountSelectedBtn;
            this.selectedNode.SelectIndex = sender.SelectIndex;
            DataHandler<OrderDataHandler>.Instance.SaveSelectOrderCountIndex(this._orderData.Id, this.selectedNode.SelectIndex);
            this.Reload();
            NotificationCenter.Default.Post("GuideStepTouchMultigroupOrderNotification", null);
        }

        /// <summary>
        /// The first flight goes from x 500 on the card to the experience icon. The second goes
        /// from x 1000 to the gold counter for resourceGold, or to the bag entry for food1. Other
        /// keys get no second flight, and food1 gets none if the bag button is missing.
        /// </summary>
        private void CompleteOrderAni()
        {
            EducationNode educationNode = EducationNode.educationNode;
            Vector2 startPos = base.TransformPoint(new Vector2(500f, this.size.y/2), educationNode);
            Vector2 xy = this.overRewardIcon.TransformPoint(Vector2.zero, educationNode);
            ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("resource", 3);
            educationNode.TradeRewardAnimation(startPos, xy, objectConfig,5);
            Vector2 startPos2 = base.TransformPoint(new Vector2(1000f, this.size.y/2), educationNode);
            if (originalObjectKey=="resourceGold")
            {
                Vector2 xy2 = educationNode.statusNode.gold.TransformPoint(Vector2.zero, educationNode);
                ObjectConfig objectConfig2 = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(originalObjectKey);
                educationNode.TradeRewardAnimation(startPos2, xy2, objectConfig2,10);
            }else if(originalObjectKey=="food1")
            {
                GButton bagNode=educationNode.entryComboxBox.entryListNode.getBtn(UnlockSystemDataHandler.Bag) as GButton;
                if(ObjectConvert.isNull(bagNode))return;
                ObjectConfig foodData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(originalObjectKey);
                // The target is read inside the callback, so it uses the bag button's position at
                // the moment dropEntryList invokes it.
                educationNode.entryComboxBox.dropEntryList(() =>
                {
                    Vector2 xy2 = bagNode.TransformPoint(new Vector2(bagNode.width/2,bagNode.height/2), educationNode);
                    educationNode.TradeRewardAnimation(startPos2, xy2, foodData,10);
                });
            }
        }

        public static OrderCellNode CreateInstance()
        {
            return UIPackage.CreateObject("EducationUI", "OrderCellNode") as OrderCellNode;
        }

        /// <summary>
        /// Child indexes follow the package layout. Indexes 1–4, 9, 10, 12, 13 and 18 are not bound
        /// to fields.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            status = GetControllerAt(0);
            propStatus = GetControllerAt(1);
            background = GetChildAt(0) as GLoader;
            overRewardIcon = GetChildAt(5) as GLoader;
            underRewardIcon = GetChildAt(6) as GLoader;
            overRewardCount = GetChildAt(7) as GTextField;
            underRewardCount = GetChildAt(8) as GTextField;
            levelLabel = GetChildAt(11) as GTextField;
            pointLabel = GetChildAt(14) as GTextField;
            costNode = GetChildAt(15) as OrderRequestItem;
            selectedNode = GetChildAt(16) as OrderCompleteCountSelectedNode;
            confirmButton = GetChildAt(17) as TradeConfirmButton;
            refreshGraph = GetChildAt(19) as GGraph;
            speedLabel = GetChildAt(20) as OrderCellSpeedLabel;
            speedRefreshGraph = GetChildAt(21) as GGraph;
        }
	}
}
