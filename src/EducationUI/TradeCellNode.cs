/*
 * Shows one trade or order-section entry in a list: its requested items, its reward icons and
 * counts, a countdown while the entry is "super", and for order sections a cooldown with a paid
 * refresh. Data arrives through the TradeData or OrderSectionData setter. Each setter clears the
 * other kind and calls Reload, which picks the cooldown layout or the normal one and then runs
 * ReloadCellNode and ReloadStatus. While the node is on stage, once-a-second timers update the
 * countdown labels, and notifications about ore or complex data re-run ReloadStatus. Completion
 * and refresh effects use DOTween sequences and Spine animations, and disableScreenTouch blocks
 * screen touch while they play.
 */
using UnityEngine;
using System.Collections.Generic;
using FairyGUI;
using DG.Tweening;
using Spine;
using Spine.Unity;
using NotificationCenter = GameLib.NotificationCenter;

namespace EducationUI { public class TradeCellNode : GComponent {
		/// <summary>
		/// Pages of the status controller. "available" is set once a real trade is shown, and
		/// "none" when ConfigId is 0. ReloadStatus acts only on "available".
		/// </summary>
		public const string TradeCellNodeStatusAvailable = "available";
		public const string TradeCellNodeStatusNone = "none";
		/// <summary>
		/// Notification names. OnCompleteAniEnd posts only the second, and OnRefreshAniEnd posts
		/// both.
		/// </summary>
		public const string RefreshTradeAniEnd = "RefreshTradeAniEnd";
		public const string TradeCellNodeAniEnd = "TradeCellNodeAniEnd";

		/// <summary>
		/// Indices for the type controller. exchange is chosen only for plain trades whose Type is
		/// "exchange", and it enables the VIP bonus on reward counts.
		/// </summary>
		private const int trade = 0;
		private const int exchange = 1;

		/// <summary>
		/// Backing field for Page; it holds the last page set through the setter.
		/// </summary>
		private string _page;

		/// <summary>
		/// These graphs are created in Awake and added to EducationNode.educationNode, not to this
		/// component. Their effects can then play at _pos while the cell is scaled to zero or
		/// faded. OnDestroy disposes them.
		/// </summary>
		private GGraph _eft252graph;
		private GGraph _eft253graph;
		private GGraph _eft256graph;
		/// <summary>
		/// _superTradeSa and _eft255Sa play on graphs inside this component; the other three play
		/// on the detached graphs above.
		/// </summary>
		private SkeletonAnimation _superTradeSa;
		private SkeletonAnimation _eft252Sa;
		private SkeletonAnimation _eft253Sa;
		private SkeletonAnimation _eft255Sa;
		private SkeletonAnimation _eft256Sa;

		/// <summary>
		/// True only after ReloadCellNode finds a positive super remaining time. Reward counts are
		/// multiplied by the super multiple only then.
		/// </summary>
		private bool _isSuperTrade;
		/// <summary>
		/// Set by PlayRefreshAni and cleared in OnRefreshAniEnd. While it is true, Reload returns
		/// at once, so data updates cannot cut into the refresh animation.
		/// </summary>
		private bool _isRefreshing = false;

		public event OnTradeConfirm OnConfirm;
		public event OnTradeConfirmEnd OnConfirmEnd;

		/// <summary>
		/// Id of the shown data, set in Reload; CheckPlayBreakAni uses it as the message key.
		/// </summary>
		private int _tradeId;
		/// <summary>
		/// Cell centre in EducationNode coordinates, where the detached effect graphs are placed.
		/// </summary>
		private Vector2 _pos;
		private DateTimeFormatter _dateTimeFormatter;

		/// <summary>
		/// Chooses which of _tradeData or _orderSectionData is read. A non-null assignment through
		/// either setter nulls the other.
		/// </summary>
		private bool _isSection;
		private TradeData _tradeData;
		private OrderSectionData _orderSectionData;

		/// <summary>
		/// Records that this cell was showing a cooldown. When the cooldown ends,
		/// WebRefreshTradeGroup(false) is requested once, from Reload or from
		/// ReloadCooldowningTime, and the flag is cleared.
		/// </summary>
		private bool _isCooldowning;
		/// <summary>
		/// Records whether this cell currently holds one count of EducationNode's touch block.
		/// </summary>
		private bool _disableScreenTouch;
		/// <summary>
		/// Reload clears this. CheckIsPlayRefreshAni plays the refresh animation only when it is
		/// true and the page was "none".
		/// </summary>
		public bool isRefresh = false;

		public Controller status;
		public Controller level;
		public Controller type;
		public Controller btnType;
		public Controller deletedStatus;
		public GImage background;
		public GImage rewardBg;
		public ConfirmDeleteButton deletedBtn;
		public TradeConfirmButton confirmButton;
		public GImage clockIcon;
		public GTextField timeLabel;
		public GGraph superTradeGraph;
		public GGraph eft255Graph;
		public GImage separateLine;
		public GLoader overRewardIcon;
		public GLoader underRewardIcon;
		public GTextField underRewardCount;
		public GTextField tipLabel;
		public GTextField overRewardCount;
		public GList requestList;
		public GGroup orderGroup;
		public GTextField refreshLabel;
		public Transition disTra;
		public Transition showTra;

		public const string URL = "ui://i5c3g3lslp6u3k";

		/// <summary>
		/// Key of the first reward that is not experience, set in Reload. It keeps its previous
		/// value when rewards are null or hold only experience.
		/// </summary>
		public string originalObjectKey = "resourceGold";

		/// <summary>
		/// Awake runs after base construction because it uses children that ConstructFromXML binds,
		/// such as confirmButton and requestList.
		/// </summary>
		public override void ConstructFromResource() {
			base.ConstructFromResource ();
			Awake ();
		}

		/// <summary>
		/// OnDestroy runs before base.Dispose so that timers, handlers and detached graphs are
		/// released while the fields are still valid.
		/// </summary>
		public override void Dispose() {
			OnDestroy ();
			base.Dispose();
		}

		/// <summary>
		/// Hooks the stage events, creates a formatter showing two units with an automatic largest
		/// unit, and builds the Spine effects. EducationNode.educationNode and its tradeNode must
		/// already exist, because the detached graphs are added there and follow its drag.
		/// </summary>
		private void Awake() {
			onAddedToStage.Add(AddedToStage);
			onRemovedFromStage.Add(RemovedFromStage);
			_dateTimeFormatter = DateTimeFormatter.CreateFormatter
				(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);
			confirmButton.onClick.Add(ConfirmBtnEvent);
			requestList.itemRenderer = ListItemRenderer;

			_superTradeSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph ("eft_ui_245", 2F, superTradeGraph);
			_eft255Sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph ("eft_ui_255", 2F, eft255Graph);

			// Dragging the trade node does not move graphs parented to EducationNode, so
			// GraphFollowEvent puts them back at _pos.
			EducationNode.educationNode.tradeNode.onDragMove.Add(GraphFollowEvent);
			_eft252graph = UIObjectFactory.NewObject (ObjectType.Graph).asGraph;
			EducationNode.educationNode.AddChild (_eft252graph);
			_eft252Sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph ("eft_ui_252", 2F, _eft252graph);

			_eft253graph = UIObjectFactory.NewObject (ObjectType.Graph).asGraph;
			EducationNode.educationNode.AddChild (_eft253graph);
			_eft253Sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph ("eft_ui_253", 2F, _eft253graph);

			_eft256graph = UIObjectFactory.NewObject (ObjectType.Graph).asGraph;
			EducationNode.educationNode.AddChild (_eft256graph);
			_eft256Sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph ("eft_ui_256", 2F, _eft256graph);

			// Both handlers only refresh the confirm button's state. The HasTrade check of the
			// current data decides whether that is done.
			NotificationCenter.NotificationCenter.Default.Register ("OreDataReload", this, delegate (NotificationCenter.NotificationMessage msg) {
				if (!_isSection && _tradeData.HasTrade) {
					ReloadStatus(); 
				} else if (_isSection && _orderSectionData.HasTrade) {
					ReloadStatus();
				}
			});
			NotificationCenter.NotificationCenter.Default.Register ("ComplexDataReload", this, delegate (NotificationCenter.NotificationMessage msg) {
				if (!_isSection && _tradeData.HasTrade) {
					ReloadStatus(); 
				} else if (_isSection && _orderSectionData.HasTrade) {
					ReloadStatus();
				}
			});
		}

		/// <summary>
		/// Starts the once-a-second timers for whichever countdowns apply. It calls each updater
		/// first so the label is filled at once rather than after one second. ReloadCellNode also
		/// calls this while the node is already on stage.
		/// </summary>
		private void AddedToStage () {
			if (ObjectConvert.isNull (_tradeData) && ObjectConvert.isNull (_orderSectionData)) {
				return;
			}
			// Timers.inst.Add with repeat 0 keeps firing until the callback is removed;
			// ReloadRemainingTime removes itself at zero.
			if (!_isSection && _tradeData.SuperTradeRemainingTime > 0) {
				ReloadRemainingTime (null);
				Timers.inst.Add(1, 0, ReloadRemainingTime);
			}
			else if (_isSection && _orderSectionData.SuperTradeRemainingTime > 0){
				ReloadRemainingTime (null);
				Timers.inst.Add(1, 0, ReloadRemainingTime);
			}

			if (_isSection && _orderSectionData.IsCooldowning) {
				ReloadCooldowningTime (null);
				Timers.inst.Add (1, 0, ReloadCooldowningTime);
			}
		}

		/// <summary>
		/// Stops both timers off stage; AddedToStage starts them again if they are still needed.
		/// </summary>
		private void RemovedFromStage() {
			Timers.inst.Remove (ReloadRemainingTime);
			Timers.inst.Remove (ReloadCooldowningTime);
		}

		/// <summary>
		/// Undoes everything Awake set up: animations, timers, stage handlers, the drag handler,
		/// detached graphs, notification handlers and the formatter.
		/// </summary>
		private void OnDestroy() {
			StopAnimation();
			Timers.inst.Remove(ReloadCooldowningTime);
			Timers.inst.Remove(ReloadRemainingTime);
			onAddedToStage.Remove(AddedToStage);
			onRemovedFromStage.Remove(RemovedFromStage);
			// The home clears educationNode before its children go; its trade node then goes too.
			if (EducationNode.educationNode != null)
				EducationNode.educationNode.tradeNode.onDragMove.Remove(GraphFollowEvent);
			_eft252graph.Dispose ();
			_eft253graph.Dispose ();
			_eft256graph.Dispose ();

			NotificationCenter.NotificationCenter.Default.RemoveRegister ("OreDataReload", this);
			NotificationCenter.NotificationCenter.Default.RemoveRegister ("ComplexDataReload", this);
			_dateTimeFormatter.Dispose();
			_dateTimeFormatter = null;
		}

		/// <summary>
		/// Setting Page switches the status controller. Reading it returns the last value set here,
		/// not the controller's current page.
		/// </summary>
		public string Page {
			get { return _page; }
			set {
				_page = value;
				status.selectedPage = _page;
			}
		}

		/// <summary>
		/// A null assignment is ignored and the current data stays. A non-null value switches the
		/// cell to trade mode and reloads it.
		/// </summary>
		public TradeData TradeData {
			get { return _tradeData; }
			set {
				if (ObjectConvert.isNull (value)) {
					return;
				}
				_orderSectionData = null;

				_isSection = false;
				_tradeData = value;
				Reload ();
			}
		}

		/// <summary>
		/// Works like the TradeData setter but for order sections, and nulls _tradeData.
		/// </summary>
		public OrderSectionData OrderSectionData {
			get { return _orderSectionData; }
			set {
				if (ObjectConvert.isNull (value)) {
					return;
				}
				_tradeData = null;

				_isSection = true;
				_orderSectionData = value;
				Reload ();
			}
		}

		/// <summary>
		/// Acts only on a real change, so calls to increaseDisableTouch and decreaseDisableTouch
		/// stay paired. Setting true twice adds only one count.
		/// </summary>
		protected bool disableScreenTouch {
			get { return _disableScreenTouch; }
			set {
				if (_disableScreenTouch == value) {
					return;
				}
				_disableScreenTouch = value;
				if (_disableScreenTouch) {
					EducationNode.educationNode.increaseDisableTouch ();
				} else {
					EducationNode.educationNode.decreaseDisableTouch ();
				}
			}
		}

		/// <summary>
		/// Rebuilds the cell. It resets the super visuals and the button first. A cooling order
		/// section then gets the refresh button with its diamond cost and returns without touching
		/// the rewards. Otherwise Reload reads the id and rewards, may start the refresh animation,
		/// and calls ReloadCellNode and then ReloadStatus.
		/// </summary>
		public void Reload() {
			if (_isRefreshing) {
				return;
			}

			eft255Graph.visible = false;
			superTradeGraph.visible = false;
			_superTradeSa.clearTracks ();

			this.level.selectedPage = "ordinary";
			_isSuperTrade = false;

			this.confirmButton.status.selectedPage = "enough"; // 最开始是冷却中状态，要重置一下

			// The cooldown timer is removed first so that repeated Reloads never leave two copies
			// running.
			Timers.inst.Remove (ReloadCooldowningTime);
			if (!ObjectConvert.isNull (_orderSectionData)) {
				Page = TradeCellNodeStatusAvailable;
				if (_orderSectionData.IsCooldowning) {
					Timers.inst.Add (1, 0, ReloadCooldowningTime);
					_isCooldowning = true;
					this.confirmButton.status.selectedPage = "refresh";
					long ownedCount = DataHandler<ResourceDataHandler>.Instance.GetCacheData (MainDataType.Diamonds).ShowCount;
					int costId = DataHandler<OrderSectionDataHandler>.Instance.RefreshCostId;
					ObjectKeyCount refreshCost = ConfigHandler<CostDataHandler>.Instance.GetFirstCost (costId);
					// The cost turns red when owned diamonds are below it. For example, with 50
					// owned and a cost of 100, the count is wrapped in the colour tag.
					string countString = ownedCount >= refreshCost.Count ? ObjectConvert.toMPString (refreshCost.Count)
						: string.Format ("[color=#FF2A00]{0}[/color]", ObjectConvert.toMPString (refreshCost.Count));
					this.confirmButton.refreshResourceCountLabel.text = countString;

					ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig (refreshCost.Key);
					this.confirmButton.rewardIcon.icon = config.Url;
					this.orderGroup.visible = false;
					this.deletedStatus.selectedPage = "deleted";
					return;
				} else if (_isCooldowning) {
					DataHandler<OrderSectionDataHandler>.Instance.WebRefreshTradeGroup (false);
					_isCooldowning = false;
				}
				orderGroup.visible = true;
				this.deletedStatus.selectedPage = "normal";
			} else {
				orderGroup.visible = true;
				this.deletedStatus.selectedPage = "normal";
			}
			List<ObjectKeyCount> tradeRewards;
			if (!_isSection) {
				_tradeId = _tradeData.Id;
				tradeRewards = _tradeData.rewards;
				CheckIsPlayRefreshAni (_tradeData.ConfigId);
			} else {
				_tradeId = _orderSectionData.Id;
				tradeRewards = _orderSectionData.rewards;
				CheckIsPlayRefreshAni (_orderSectionData.ConfigId);
			}

			// Takes the first reward not keyed "resourceExp". For rewards [resourceExp,
			// resourceGold], originalObjectKey becomes "resourceGold".
			if (tradeRewards != null) {
				foreach (ObjectKeyCount oreData in tradeRewards) {
					if (oreData.Key != "resourceExp") {
						this.originalObjectKey = oreData.Key;
						break;
					}
				}
			}
			// Cleared here, after CheckIsPlayRefreshAni above has already read the old value.
			isRefresh = false;
			ReloadCellNode ();
			ReloadStatus ();
		}

		/// <summary>
		/// ConfigId 0 marks an empty slot: the button and timer are hidden and the page becomes
		/// "none". For a real id, a cell that was on "none" with isRefresh set plays the refresh
		/// animation.
		/// </summary>
		private void CheckIsPlayRefreshAni(int id) {
			this.confirmButton.visible = id == 0 ? false : true;
			if (id == 0) {
				this.clockIcon.visible = false;
				this.timeLabel.visible = false;
				Page = TradeCellNodeStatusNone;
			} else {
				if (this.Page == TradeCellNodeStatusNone && isRefresh) {
					PlayRefreshAni ();
				}
			}
		}

		/// <summary>
		/// Fills the type, the request list and the reward labels, and switches to the super look
		/// when the remaining time is positive. It returns early when no data is set or ConfigId is
		/// 0, so Page stays as CheckIsPlayRefreshAni left it.
		/// </summary>
		private void ReloadCellNode() {
			// The countdown timer is removed first; the super branch below starts it again through
			// AddedToStage.
			Timers.inst.Remove (ReloadRemainingTime);
			if (ObjectConvert.isNull (_tradeData) && ObjectConvert.isNull (_orderSectionData)) {
				return;
			}
			if (!ObjectConvert.isNull (_tradeData) && _tradeData.ConfigId == 0) {
				return;
			}
			if (!ObjectConvert.isNull (_orderSectionData) && _orderSectionData.ConfigId == 0) {
				return;
			}
			int timeRemain = _isSection ? _orderSectionData.SuperTradeRemainingTime : _tradeData.SuperTradeRemainingTime;

			// Only plain trades can be exchanges; order sections always use the trade index.
			if (!ObjectConvert.isNull (_tradeData) && _tradeData.Type == "exchange") {
				this.type.selectedIndex = exchange;
			} else {
				this.type.selectedIndex = trade;
			}
			// Setting numItems makes the list call ListItemRenderer once for each request.
			this.requestList.numItems = _isSection ? _orderSectionData.RequestList.Count : _tradeData.RequestList.Count;
			List<ObjectKeyCount> rewards = _isSection ? _orderSectionData.rewards : _tradeData.rewards;
			int multiple = _isSection ? _orderSectionData.SuperTradeMultiple : _tradeData.SuperTradeMultiple;
			if (timeRemain > 0) {
				this.level.selectedPage = "super";
				// showTra plays when the clock was hidden by alpha, for example after
				// isDisplay(false).
				if (this.clockIcon.alpha != 1F) {
					showTra.Play ();
				}
				this.clockIcon.visible = true;
				this.timeLabel.visible = true;
				superTradeGraph.visible = true;
				eft255Graph.visible = true;
				// The animation name carries the multiple: a multiple of 2 plays "hold_x2".
				_eft255Sa.setAnimationForTrack (0, "hold_x" + multiple, true, 0F);
				_superTradeSa.setAnimationForTrack (0, "ui1", true, 0F);
				_isSuperTrade = true;
				this.timeLabel.text = _dateTimeFormatter.GetFormatString(timeRemain);
				AddedToStage ();
			}
			// Experience goes to the upper slot; gold and other rewards go to the lower slot. A
			// later reward that is not experience overwrites an earlier one there.
			foreach (ObjectKeyCount reward in rewards) {
				ObjectConfig config = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig (reward.Key);
				VipScoreData vipPrivilegeData = DataHandler <VipDataHandler>.Instance.GetVipScoreData();
				// Privilege 3 gates the VIP bonus applied to exchange counts.
				bool isOpen = vipPrivilegeData.getPrivilege(3);
				if (reward.Key == "resourceExp") {
					long value = _isSuperTrade ? reward.Count * multiple : reward.Count;
					if (isOpen && this.type.selectedIndex == exchange) {
						// Example: a count of 10 with super multiple 2 gives 20. With a modulus of
						// 50, (100+50)/100*20 = 30, and CeilToInt keeps 30.
						float exchangeValue = (100 + vipPrivilegeData.getPrivilegeData(VipPrivilegeType.WildernessBountyMoreGold).Modulus) /100F * value;
						value = Mathf.CeilToInt(exchangeValue);
					}
					overRewardIcon.url = config.FullUrl;
					overRewardCount.text = ObjectConvert.toMPString (value);
				} else if (reward.Key == "resourceGold") {
					underRewardIcon.url = config.FullUrl;
					this.underRewardCount.text = _isSuperTrade ? ObjectConvert.toMPString (reward.Count * multiple) : ObjectConvert.toMPString (reward.Count);
				} else {
					// Ordinary trades that are not exchanges show the plain or multiplied count.
					// The else branch covers exchange or super cells and may add the VIP bonus.
					if (this.type.selectedIndex != exchange && this.level.selectedPage == "ordinary") {
						underRewardIcon.url = config.FullUrl;
						long value = _isSuperTrade ? reward.Count * multiple : reward.Count;
						string countString = ObjectConvert.toMPString(value);
						this.underRewardCount.text = countString;
                    }
                    else
                    {
						long value = _isSuperTrade ? reward.Count * multiple : reward.Count;
						if (isOpen && this.type.selectedIndex == exchange) {
							float exchangeValue = (100 + vipPrivilegeData.getPrivilegeData(VipPrivilegeType.WildernessBountyMoreGold).Modulus) /100F * value;
							value = Mathf.CeilToInt(exchangeValue);
						}
						underRewardIcon.url = config.FullUrl;
						string countString = ObjectConvert.toMPString (value);
						this.underRewardCount.text = countString;
					}
				}
			}
			// Reached only when a real trade is shown, which lets ReloadStatus set the button.
			Page = TradeCellNodeStatusAvailable;
		}

		/// <summary>
		/// Re-enables touch, then sets the confirm button to "enough" when CanCompelte is NO_ERROR
		/// and to "lack" otherwise. Empty slots and cooling sections are skipped, since Reload
		/// already chose their button page.
		/// </summary>
		private void ReloadStatus() {
			this.touchable = true;
			if (Page != TradeCellNodeStatusAvailable || (_isSection && _orderSectionData.IsCooldowning)) {
				return;
			}
			if (!_isSection) {
				// trade can complete or not.
				this.confirmButton.status.selectedPage = _tradeData.CanCompelte == ServerErrorCode.NO_ERROR ? "enough" : "lack";
			} else {
				this.confirmButton.status.selectedPage = _orderSectionData.CanCompelte == ServerErrorCode.NO_ERROR ? "enough" : "lack";
			}
		}

		/// <summary>
		/// Timer callback for the cooldown. While cooling, it shows Cooldown minus the NTP time.
		/// Once cooling ends or the data is gone, it requests one group refresh if this cell was
		/// cooling, then removes itself.
		/// </summary>
		private void ReloadCooldowningTime(object param = null) {
			if (ObjectConvert.isNull (_orderSectionData) || !_orderSectionData.IsCooldowning) {
				if (_isCooldowning) {
					Common.Log ("ReloadCooldowningTime");
					DataHandler<OrderSectionDataHandler>.Instance.WebRefreshTradeGroup (false);
					_isCooldowning = false;
				}
				Timers.inst.Remove (ReloadCooldowningTime);
				return;
			}
			this.refreshLabel.text = _dateTimeFormatter.GetFormatString(_orderSectionData.Cooldown - NTPManger.Instance.time);
		}

		/// <summary>
		/// Timer callback for the super countdown; it does nothing once the display object is
		/// disposed. At zero it plays the break animation only when EducationNode's page is
		/// "trade", then stops the timer.
		/// </summary>
		private void ReloadRemainingTime(object param = null) {
			if (this.displayObject == null || this.displayObject.isDisposed) {
				return;
			}
			int timeRemainSecond = 0;
			if (!_isSection) {
				timeRemainSecond = _tradeData.SuperTradeRemainingTime;
				this.timeLabel.text = _dateTimeFormatter.GetFormatString (_tradeData.SuperTradeRemainingTime);
			} else {
				timeRemainSecond = _orderSectionData.SuperTradeRemainingTime;
				this.timeLabel.text = _dateTimeFormatter.GetFormatString (_orderSectionData.SuperTradeRemainingTime);
			}
			if (timeRemainSecond <= 0) {
				if (EducationNode.educationNode.page.selectedPage == "trade") {
					CheckPlayBreakAni();
				}
				Timers.inst.Remove (ReloadRemainingTime);
			}
		}

		/// <summary>
		/// Plays the super break effect at most once per message. It needs a "SuperTradeDisappear"
		/// message for this trade id with has set, and the time at zero. ViewMessage marks the
		/// message seen, the hide transition runs, and its end hook calls Reload to show the cell
		/// in its ordinary form.
		/// </summary>
		public void CheckPlayBreakAni() {
			if (ObjectConvert.isNull (_tradeData) && ObjectConvert.isNull (_orderSectionData)) {
				return;
			}
			int timeRemainSecond = 0;
			int multiple = 1;
			if (!_isSection) {
				timeRemainSecond = _tradeData.SuperTradeRemainingTime;
				multiple = _tradeData.SuperTradeMultiple;
			} else {
				timeRemainSecond = _orderSectionData.SuperTradeRemainingTime;
				multiple = _orderSectionData.SuperTradeMultiple;
			}
			string tradeIdString = ObjectConvert.toString (_tradeId);
			MessageData superTradeDisppearData = DataHandler<MessageDataHandler>.Instance.GetMessageData("SuperTradeDisappear", tradeIdString);
			if (tradeIdString == superTradeDisppearData.key && superTradeDisppearData.has && timeRemainSecond <= 0) {
				if (!eft255Graph.visible) {
					eft255Graph.visible = true;
				}
				DataHandler<MessageDataHandler>.Instance.ViewMessage("SuperTradeDisappear", tradeIdString);
				this.timeLabel.text = "0";
				// With a multiple of 3, this plays "break_x3" once, without looping.
				_eft255Sa.setAnimationForTrack (0, "break_x" + multiple, false, 0F);
				NotificationCenter.NotificationCenter.Default.Post ("SuperTradeEndResult");
				// Stop before Play restarts the transition if it is already running.
				disTra.Stop();
				disTra.Play();
				disTra.SetHook ("end", () => {
					Reload ();
				});
			}
		}

		/// <summary>
		/// Gives each list item the request at its index; numItems was set from RequestList.Count,
		/// so the index stays in range.
		/// </summary>
		private void ListItemRenderer(int index, GObject item) {
			TradeRequestItem titem = item as TradeRequestItem;
			titem.ObjectKeyCount = _isSection ? ListConvert.objectValue<ObjectKeyCount>(_orderSectionData.RequestList, index) 
				: ListConvert.objectValue<ObjectKeyCount>(_tradeData.RequestList, index);
		}

		/// <summary>
		/// While an order section is cooling, the button pays to skip the cooldown. It checks the
		/// first refresh cost with CheckEnough and shows the error popup when short; otherwise it
		/// calls WebSpeedUpCooldown. In all other cases it raises OnConfirm, which needs a
		/// subscriber.
		/// </summary>
		public void ConfirmBtnEvent() {
			if (!ObjectConvert.isNull (_orderSectionData) && _orderSectionData.IsCooldowning) {

				int costId = DataHandler<OrderSectionDataHandler>.Instance.RefreshCostId;
				ObjectKeyCount refreshCost = ConfigHandler<CostDataHandler>.Instance.GetFirstCost (costId);
				ServerErrorCode hasEnough = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(new List<ObjectKeyCount>{refreshCost});
				if (hasEnough != ServerErrorCode.success) {
					PopupManager.ProcessErrorCodeForLackCount (hasEnough, refreshCost.Count);
				} else {
					DataHandler<OrderSectionDataHandler>.Instance.WebSpeedUpCooldown (_orderSectionData.Id);
				}
			} else {
				OnConfirm (this);
			}
		}

		/// <summary>
		/// Blocks screen touch and animates the cell away, then calls PlayCompleteAniEnd. A super
		/// trade pulses its scale in eight steps of 1/30 s, collapses to zero and hands off to the
		/// detached Spine effects at its centre. Any other trade slides right by the screen width
		/// while fading out over 0.25 s.
		/// </summary>
		public void PlayCompleteAni(bool wasSuperTrade, bool lastTrade) {
			disableScreenTouch = true;
			if (wasSuperTrade) {
				// The centre is taken before scaling and relative to EducationNode, because the
				// effect graphs are its children.
				_pos = TransformPoint (new Vector2 (this.width / 2f, this.height / 2F),EducationNode.educationNode);

				float[] scaleArray = { 1F, 1F, 1.01F, 1.01F, 1.01F, 1.02F, 1.02F, 1.02F };
				Sequence se = this.CreateSequence ();
				for (int i = 0; i < scaleArray.Length; i++) {
					se.Append (this.DoTweenScale (Vector2.one * scaleArray [i], 0.033333335F));
				}
				se.AppendCallback (delegate () {
					this.SetScale (0, 0);
					_eft253graph.xy = _pos;
					_eft256graph.xy = _pos;
					TrackEntry trackEntry = _eft253Sa.setAnimationForTrack (0, "ui2", false, 0F);
					// Spine events from this animation are handled in PlayEventAni.
					trackEntry.Event += PlayEventAni;
				}).AppendInterval (0.16666667F).OnComplete (delegate() {
					PlayCompleteAniEnd (lastTrade);
				});
			} else {
				Sequence se = this.CreateSequence ();
				se.Append (this.DoTweenMoveX (GRoot.inst.width, 0.25F)).Join (this.DoTweenFade (0F, 0.25F)).OnComplete (delegate() {
					PlayCompleteAniEnd (lastTrade);
				});
			}
		}

		/// <summary>
		/// Restores position, scale and touch. After the last trade the cell stays hidden and
		/// OnConfirmEnd is raised. Otherwise the cell reappears and OnCompleteAniEnd refreshes its
		/// content.
		/// </summary>
		public void PlayCompleteAniEnd(bool lastTrade) {
			this.x = 0;
			eft255Graph.visible = false;
			this.scale = Vector2.one;
			disableScreenTouch = false;
			if (lastTrade) {
				isDisplay (false);
				if (OnConfirmEnd != null) {
					OnConfirmEnd (this);
				}
			} else {
				isDisplay (true);
				OnCompleteAniEnd();
			}
		}

		/// <summary>
		/// Hides the cell and then takes one of two paths. A super trade gets the entry effect at
		/// its centre, and a Spine event then shows the cell again in PlayEventAni. Any other cell
		/// pops in from 0.3 scale to 1.05 and back to 1 while fading in. Meanwhile _isRefreshing
		/// blocks Reload until OnRefreshAniEnd.
		/// </summary>
		public void PlayRefreshAni() {
			_isRefreshing = true;
			disableScreenTouch = true;
			this.x = 0;
			isDisplay (false);
			eft255Graph.visible = false;
			if (!_isSection && _tradeData.SuperTradeRemainingTime > 0) {
				_pos = TransformPoint (new Vector2 (this.width / 2f, this.height / 2f), EducationNode.educationNode);
				_eft252graph.xy = _pos;
				TrackEntry trackEntry1 = _eft252Sa.setAnimationForTrack (0, "ui1", false, 0F);
				trackEntry1.Event += PlayEventAni;
			} else if (_isSection && _orderSectionData.SuperTradeRemainingTime > 0) {
				_pos = TransformPoint (new Vector2 (this.width / 2f, this.height / 2f), EducationNode.educationNode);
				_eft252graph.xy = _pos;
				TrackEntry trackEntry1 = _eft252Sa.setAnimationForTrack (0, "ui1", false, 0F);
				trackEntry1.Event += PlayEventAni;
			} else {
				Sequence refreshSq = this.CreateSequence ();
				refreshSq.AppendCallback (delegate() {
					this.scale = Vector2.one * 0.3F;
				}).Append (this.DoTweenScale (new Vector2 (1.05F, 1.05F), 0.16666667F)).Join (
					this.DoTweenFade (1F, 0.16666667F)).Append (this.DoTweenScale (new Vector2 (1F, 1F), 0.083333336F)).AppendCallback (delegate() {
						disableScreenTouch = false;
						OnRefreshAniEnd ();
					});
			}
		}

		/// <summary>
		/// Reacts to two named Spine events. The first shows the cell again and starts a second
		/// effect whose completion restores touch and ends the refresh with a Reload. The second
		/// starts another effect that also restores touch when it completes.
		/// </summary>
		private void PlayEventAni(TrackEntry trackEntry, Spine.Event e) {
			if (e.Data.Name == "ani.play.eft_ui_253.ui1") {
				this.SetScale (1, 1);
				this.x = 0;
				isDisplay (true);
				eft255Graph.visible = true;
				_eft253graph.xy = _pos;
				TrackEntry trackEntry1 = _eft253Sa.setAnimationForTrack (0, "ui1", false, 0F);
				trackEntry1.Complete += recoverTouchEvent;
				trackEntry1.Complete += refreshCompleteEvent;
			}
			if (e.Data.Name == "ani.play.eft_ui_256.ui1") {
				TrackEntry trackEntry2 = _eft256Sa.setAnimationForTrack (0, "ui1", false, 0F);
				trackEntry2.Complete += recoverTouchEvent;
			}
		}

		private void recoverTouchEvent(TrackEntry trackEntry = null) {
			disableScreenTouch = false;
		}

		/// <summary>
		/// OnRefreshAniEnd clears _isRefreshing before Reload runs; otherwise Reload would return
		/// at once.
		/// </summary>
		private void refreshCompleteEvent(TrackEntry trackEntry = null) {
			OnRefreshAniEnd ();
			Reload ();
		}

		/// <summary>
		/// Runs on each drag move of the trade node and puts the two graphs back at the last stored
		/// centre.
		/// </summary>
		private void GraphFollowEvent() {
			_eft252graph.xy = _pos;
			_eft253graph.xy = _pos;
		}

		/// <summary>
		/// After a completion animation, shows the next trade held by this cell and posts the end
		/// notification.
		/// </summary>
		private void OnCompleteAniEnd () {
			ReloadCellNode ();
			ReloadStatus ();
			NotificationCenter.NotificationCenter.Default.Post (TradeCellNodeAniEnd);
		}

		private void OnRefreshAniEnd() {
			_isRefreshing = false;
			NotificationCenter.NotificationCenter.Default.Post (RefreshTradeAniEnd);
			NotificationCenter.NotificationCenter.Default.Post (TradeCellNodeAniEnd);
		}

		/// <summary>
		/// Changes alpha only, never visibility. The clock and time label follow the cell so that
		/// the showTra check in ReloadCellNode sees alpha 0.
		/// </summary>
		public void isDisplay(bool isDisplay) {
			if (isDisplay) {
				this.alpha = 1f;
				this.clockIcon.alpha = 1f;
				this.timeLabel.alpha = 1f;
			} else {
				this.alpha = 0;
				this.clockIcon.alpha = 0;
				this.timeLabel.alpha = 0;
			}
		}

		private void StopAnimation() {
			this.stopAllActions ();
		}

		/// <summary>
		/// Creates the "TradeCellNode" object from the "EducationUI" package; the cast needs that
		/// package item to be bound to this class.
		/// </summary>
		public static TradeCellNode CreateInstance() {
			return (TradeCellNode)UIPackage.CreateObject ("EducationUI", "TradeCellNode");
		}

		/// <summary>
		/// Binds the fields by controller, child and transition index, so they depend on the
		/// package layout; children 7 and 17 are not bound. Runs inside base.ConstructFromResource,
		/// before Awake.
		/// </summary>
		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML (xml);

			status = this.GetControllerAt (0);
			level = this.GetControllerAt (1);
			type = this.GetControllerAt (2);
			btnType = this.GetControllerAt (3);
			deletedStatus = this.GetControllerAt (4);
			background = (GImage)this.GetChildAt (0);
			rewardBg = (GImage)this.GetChildAt (1);
			deletedBtn = (ConfirmDeleteButton)this.GetChildAt (2);
			confirmButton = (TradeConfirmButton)this.GetChildAt (3);
			clockIcon = (GImage)this.GetChildAt (4);
			timeLabel = (GTextField)this.GetChildAt (5);
			superTradeGraph = (GGraph)this.GetChildAt (6);
			eft255Graph = (GGraph)this.GetChildAt (8);
			separateLine = (GImage)this.GetChildAt (9);
			overRewardIcon = (GLoader)this.GetChildAt (10);
			underRewardIcon = (GLoader)this.GetChildAt (11);
			underRewardCount = (GTextField)this.GetChildAt (12);
			tipLabel = (GTextField)this.GetChildAt (13);
			overRewardCount = (GTextField)this.GetChildAt (14);
			requestList = (GList)this.GetChildAt (15);
			orderGroup = (GGroup)this.GetChildAt (16);
			refreshLabel = (GTextField)this.GetChildAt (18);
			disTra = this.GetTransitionAt (0);
			showTra = this.GetTransitionAt (1);
		}
	}
}
