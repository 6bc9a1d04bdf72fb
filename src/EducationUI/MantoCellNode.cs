/*
 * Renders one Manto cell from a MantoData and switches its controller among the status pages.
 * Setting MantoData calls Reload. Reload hands the data to the lock node and to whichever state
 * node matches the status, starts a one-second timer while unlocking, and redraws the background,
 * decoration and ore speed label. Server results arrive as notifications registered in Awake and
 * filtered by the request's mantoId. A successful activation starts a Spine sequence whose events
 * step AniStatus through four stages. Dispose removes those registrations and the timer.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using DG.Tweening;
using CommonUI;
using Spine;
using Spine.Unity;
using GameLib.NotificationCenter;
using GameHTTP;

namespace EducationUI
{
	public class MantoCellNode : GButton
	{
		/// <summary>
		/// Created in the UnlockClick stage and reused by the UnlockClickEnd and UnlockReloadEnd
		/// stages, so those stages assume UnlockClick has already run.
		/// </summary>
		private SkeletonAnimation _mantoShake;
		private SkeletonAnimation _decorationSa;
		private MantoAniStatus _aniStatus;
		private IdleOreNode oreNode;
		public MantoNode mantoNode;

		public Controller status;
		public GLoader mantoBg;
		public GImage background;
		public MantoUnlockingNode unlockingNode;
		public GImage montoBackground;
		public GImage mantoTop;
		public GImage mantoDown;
		public GLoader mantoDecoraiton;
		public GGraph decorationAniGraph;
		public GImage mantoLayerBg;
		public MantoActivateNode activateNode;
		public GTextField mantoLayerLabel;
		public GButton infoButton;
		public GGraph labelShowGraph;
		public GGraph labelGraph;
		public GLabel oreBuffNode;
		public GGroup activated;
		public MantoUnlockedNode unlockedNode;
		public GGraph guideTouchNode;
		public GGraph guideTouchTNTNode;
		public GGraph guideTouchUnlockNode;
		public GGraph shakeGraph;
		public GButton mantoSetButton;
		public MantoUnlockBtn lockNode;
		public GTextField tipsLabel;
		public Transition labelAniation;

		public const string URL = "ui://i5c3g3lswyik1i";

		/// <summary>
		/// Setting the current value again returns at once, so each stage's side effects run once
		/// per change. The usual order is UnlockClick, then UnlockClickEnd on "clickEndEvent",
		/// UnlockReload on "unlockReloadEvent", and UnlockReloadEnd on "unlockAniEndEvent".
		/// </summary>
		private MantoAniStatus AniStatus {
			get {
				return _aniStatus;
			}
			set {
				if (_aniStatus == value) {
					return;
				}
				_aniStatus = value;
				if (_aniStatus == MantoAniStatus.UnlockClick) {
					_mantoShake = SkeletonAnimation_Init.getSkeletonAnimationGGraph ("eft_ui_216", 2f, this.shakeGraph);
					_mantoShake.state.Event += stateEvent;
					_mantoShake.setAnimation ("ui1", false, 0, 0f);	
					// This disable is undone only by decreaseDisableTouch in the UnlockReloadEnd
					// stage, so touch comes back only when the sequence reaches that stage.
					EducationNode.educationNode.increaseDisableTouch ();
					this.tipsLabel.visible = true;
				} else if (_aniStatus == MantoAniStatus.UnlockClickEnd) {
					_mantoShake.setAnimation ("ui2", false, 0, 0f);	
					GameSoundManager.playSFX (CommonDefine.BlowOpenMantoSFX);
					EducationNode.educationNode.UnlockMantoAnimation ();
					EducationNode.educationNode.GlobalFlashAnimation ();
					EducationNode.educationNode.isPlayUnlockMantoAni = true;
					this.mantoNode.ReloadActivateList ();
					this.tipsLabel.visible = false;
				} else if (_aniStatus == MantoAniStatus.UnlockReload) {
					SingletonData<PopupManager>.Instance.AddPopupOption (PopupNodeOption.MantoUnlockReward);
					SingletonData<PopupManager>.Instance.TriggerPopupOption (true);
				} else if (_aniStatus == MantoAniStatus.UnlockReloadEnd) {
					EducationNode.educationNode.decreaseDisableTouch ();
					NotificationCenter.Default.Post ("GuideStepInMantoUnlockAniEndNotification", _mantoData.id);
					EducationNode.educationNode.isPlayUnlockMantoAni = false;
					// Detaches the handler added in UnlockClick; the next unlock builds a new
					// skeleton and subscribes again.
					_mantoShake.state.Event -= stateEvent;
				}
			}
		}

		public void UnlockMantoAnimation ()
		{
			AniStatus = MantoAniStatus.UnlockClick;
		}

		public void UnlockReloadMantoAnimation ()
		{
			AniStatus = MantoAniStatus.UnlockClickEnd;
		}

		/// <summary>
		/// Maps the event's string form to the next stage; any other event name leaves AniStatus
		/// unchanged.
		/// </summary>
		private void stateEvent (TrackEntry trackEntry, Spine.Event e)
		{
			string eventName = e.ToString ();
			Common.Log ("MantoCellNode stateEvent eventName " + eventName);
			if (eventName == "clickEndEvent") {
				UnlockReloadMantoAnimation ();
			} else if (eventName == "unlockReloadEvent") {
				AniStatus = MantoAniStatus.UnlockReload;
			} else if (eventName == "unlockAniEndEvent") {
				AniStatus = MantoAniStatus.UnlockReloadEnd;
			}
		}

		private MantoData _mantoData;
		public bool isGuideUnlocked = false;
		public bool IsComeSoon = false;

		/// <summary>
		/// Resolves the cached decoration to its config and loads the skeleton named from the
		/// config Id, e.g. Id 12 gives "eft_dec_12". It then loops "dec1" on track 0 inside
		/// decorationAniGraph.
		/// </summary>
		public void ReloadMantoDecorationAni ()
		{
			int decorationConfigId = DataHandler<DecorationDataHandler>.Instance.GetCacheData (_mantoData.decorationId).ConfigId;
			DecorationConfig decorationConfig = DataHandler<DecorationDataHandler>.Instance.GetConfigData (decorationConfigId);
			string url = string.Format ("eft_dec_{0}", decorationConfig.Id);
			_decorationSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph (url, 2f, this.decorationAniGraph);
			this._decorationSa.setAnimationForTrack (0, "dec1", true, 0f);
		}

		/// <summary>
		/// The ore node ends up animated only when this manto has a foreman with a nonzero hourly
		/// skill count; otherwise it is hidden after the first play.
		/// </summary>
		public void DecorationShowAni ()
		{
			this.labelAniation.Play ();
			this.oreNode.playShowAnimation ();
			ForemanData foremanData = DataHandler<ForemanDataHandler>.Instance.GetForemanByMantoId (_mantoData.id);
			if (foremanData != null && foremanData.ActiveAbilitySkillCountInHour != 0) {
				this.oreNode.playShowAnimation ();
			} else {
				this.oreNode.onHide ();
			}
		}

		public void UpgradeAni ()
		{
			this.oreNode.playUpgradeAnimation ();
			ForemanData foremanData = DataHandler<ForemanDataHandler>.Instance.GetForemanByMantoId (_mantoData.id);
			if (foremanData != null && foremanData.ActiveAbilitySkillCountInHour != 0) {
				this.oreNode.playUpgradeAnimation ();
			} else {
				this.oreNode.onHide ();
			}
		}

		/// <summary>
		/// The setter always calls Reload, even for null or the same object. Null clears the state
		/// nodes and skips the manto and ore redraws.
		/// </summary>
		public MantoData MantoData{
			get{
				return _mantoData;
			}set{
				_mantoData = value;
				Reload ();
			}
		}

		public override void ConstructFromResource ()
		{
			base.ConstructFromResource ();
			this.Awake ();
		}
			
		/// <summary>
		/// Unregisters notifications and stops the timer before the base class tears the component
		/// down.
		/// </summary>
		public override void Dispose ()
		{
			this.OnDestroy ();
			base.Dispose ();
		}

		private void Awake ()
		{
			// Clearing the button sound keeps the cell from playing the default click sound.
			this.sound=null;
			this.onClick.Add (MantoBtnEvent);
			this.infoButton.onClick.Add (InfoBtnEvent);
			this.lockNode.unlockBtn.onClick.Add (UnlockBtnEvent);
			this.unlockedNode.onClick.Add (ActivateBtnEvent);
			this.activateNode.collectBtn.onClick.Add (CollectEvent);
			this.mantoSetButton.onClick.Add (mantoSetDecortionEvent);
			// oreBuffNode is used through this cast everywhere else, so its resource must be an
			// IdleOreNode.
			this.oreNode = this.oreBuffNode as IdleOreNode;
			this.activateNode.mantoCellNode = this;

			// Each server handler skips disposed views and other cells' results. The mantoId param
			// defaults to 0 when absent. touchable is restored before the error check, so a failed
			// request re-enables the button that UnlockBtnEvent disabled.
			NotificationCenter.Default.Register ("MantoUnlockResult", this, (NotificationMessage msg) => {
				if (this.displayObject == null || this.displayObject.isDisposed)
				{
					return;
				}
				WebSocketRequest request = msg.Source as WebSocketRequest;
				int mantoId = DictionaryConvert.intValue<string, object> (request.Params, "mantoId", 0);
				if (_mantoData == null || mantoId != _mantoData.id) {
					return;
				}
				touchable = true;
				WebSocketMessage message = msg.UserInfo as WebSocketMessage;
				if (message.ErrorCode != ServerErrorCode.Success) {
					return;
				}
				this.Reload ();
				SingletonData<NotificationManager>.Instance.ShowRegisterWhenMantoUnlock (_mantoData);
			});
			NotificationCenter.Default.Register ("MantoActivateResult", this, (NotificationMessage msg) => {
				if (this.displayObject == null || this.displayObject.isDisposed)
				{
					return;
				}
				this.ActivateResult (msg);
			});
			// Redraws only when the changed data has this cell's id.
			NotificationCenter.Default.Register ("MantoChangeDecoration", this, (NotificationMessage msg) => {
				MantoData tempData = msg.UserInfo as MantoData;
				if (this.MantoData != null && tempData.id == this.MantoData.id) {
					this.ReloadUI();
				}
			});
			// Three upgrade notifications share one handler, which reads UserInfo as a foreman id.
			NotificationCenter.Default.Register("UpgradeStarNotification", this, (NotificationMessage msg) =>
			{
					UpgradeAniShow(msg);
			});
			NotificationCenter.Default.Register("UpgradeForemanNotification", this, (NotificationMessage msg) =>
				{ 
					UpgradeAniShow(msg);
				});
			NotificationCenter.Default.Register("BatchUpgradeForemanNotification", this, (NotificationMessage msg) =>
			{ 
					UpgradeAniShow(msg);
				});
			
			NotificationCenter.Default.Register("RemoveForemanResult", this, (NotificationMessage msg) =>
				{
					if (this.displayObject == null || this.displayObject.isDisposed)
					{
						return;
					}
					WebSocketRequest request = msg.Source as WebSocketRequest;
					int mantoId = DictionaryConvert.intValue<string, object>(request.Params, "mantoId", 0);
					if (_mantoData == null || mantoId != _mantoData.id)
					{
						return;
					}
					WebSocketMessage message = msg.UserInfo as WebSocketMessage;
					if (message.ErrorCode != ServerErrorCode.Success)
					{
						return;
					}
					ReloadIdleUI(); 
				});
			
			NotificationCenter.Default.Register("UserDataReload", this, (NotificationMessage msg) =>
				{
					if (this.displayObject == null || this.displayObject.isDisposed)
					{
						return;
					}
					ReloadIdleUI(); 
				});
		}

		/// <summary>
		/// Clears the data, the one-second timer, the guide flag and every registration made in
		/// Awake.
		/// </summary>
		private void OnDestroy ()
		{
			this._mantoData = null;
			Timers.inst.Remove (this.Update);
			isGuideUnlocked = false;
			NotificationCenter.Default.RemoveRegister ("MantoUnlockResult", this);
			NotificationCenter.Default.RemoveRegister ("MantoActivateResult", this);
			NotificationCenter.Default.RemoveRegister ("MantoChangeDecoration", this);
			NotificationCenter.Default.RemoveRegister("UpgradeForemanNotification", this);
			NotificationCenter.Default.RemoveRegister("BatchUpgradeForemanNotification", this);
			NotificationCenter.Default.RemoveRegister("UpgradeStarNotification", this);
			NotificationCenter.Default.RemoveRegister("RemoveForemanResult", this);
			NotificationCenter.Default.RemoveRegister("UserDataReload", this);
		}

		/// <summary>
		/// Runs only while on stage and only for this cell's id. touchable is restored for any
		/// result, and only success starts the unlock animation sequence.
		/// </summary>
		private void ActivateResult (NotificationMessage msg)
		{
			if (!this.onStage)
			{
				return;
			}
			WebSocketRequest request = msg.Source as WebSocketRequest;
			int mantoId = DictionaryConvert.intValue<string, object> (request.Params, "mantoId", 0);
			if (_mantoData == null || mantoId != _mantoData.id)
			{
				return;
			}
			this.touchable = true;
			WebSocketMessage message = msg.UserInfo as WebSocketMessage;
			if (message.ErrorCode != ServerErrorCode.Success)
			{
				return;
			}
			this.UnlockMantoAnimation();
		}

		/// <summary>
		/// The timer is removed first so repeated reloads never stack callbacks. Each state node
		/// gets the data only when the status matches and null otherwise. While the status is
		/// Unlocking, the boost check is scheduled and Update runs every second with repeat 0,
		/// which FairyGUI treats as endless.
		/// </summary>
		internal void Reload ()
		{
			Timers.inst.Remove (this.Update);
			this.lockNode.MantoData = _mantoData;
			this.unlockingNode.MantoData = _mantoData != null && _mantoData.Status == MantoStatus.Unlocking ? _mantoData : null;
			this.unlockedNode.MantoData = _mantoData != null && _mantoData.Status == MantoStatus.Unlocked ? _mantoData : null;
			this.activateNode.MantoData = _mantoData != null && _mantoData.Status == MantoStatus.Activate ? _mantoData : null;
			this.activateNode.mantoNode = this.mantoNode;
			if (_mantoData != null && _mantoData.Status == MantoStatus.Unlocking) {
				this.showBoostWindow ();
				Timers.inst.Add(1.0f,0,this.Update);
			}
			if (!ObjectConvert.isNull (_mantoData)) {
				this.lockNode.propsChangeNode.Reload (_mantoData);
			}
			ReloadUI ();
		}

		private void ReloadUI ()
		{
			this.ReloadMantoUI ();
			this.ReloadIdleUI ();
		}

		/// <summary>
		/// The controller page is the MantoStatus value cast to int, so the enum order must match
		/// the controller's pages.
		/// </summary>
		private void ReloadMantoUI ()
		{
			if (_mantoData==null) {
				return;
			}
			// Follows the product line to its object config, then to the ore config, to get the
			// drop icon.
			if (_mantoData.oreLine!=0) {
				ProductLineConfig oreLineConfig = DataHandler<ProductLineDataHandler>.Instance.GetConfigData (_mantoData.oreLine);
				var objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(oreLineConfig.ObjectKey);
				OreConfig oreConfig = DataHandler<OreDataHandler>.Instance.GetConfigData (objectConfig.Fid);
				this.oreNode.oreIcon.url = oreConfig.DropUrl;
			}
			this.status.selectedIndex = (int)_mantoData.Status;
		
			// The static image, the skeleton reference and the graph's native object are cleared
			// before redrawing, so a removed decoration leaves nothing behind. HasEft then chooses
			// the animation or the static background.
			this.mantoDecoraiton.url = null;
			this._decorationSa = null;
			this.decorationAniGraph.SetNativeObject (null);
			if (_mantoData.decorationId != 0)
			{
				int decorationConfigId = DataHandler<DecorationDataHandler>.Instance.GetCacheData (_mantoData.decorationId).ConfigId;
				DecorationConfig decorationConfig = DataHandler<DecorationDataHandler>.Instance.GetConfigData(decorationConfigId);
				if (decorationConfig.HasEft) {
					ReloadMantoDecorationAni ();
				} else {
					this.mantoDecoraiton.url = decorationConfig.BackGroundUrl;
				}
			}
			// Ids cycle through the backgrounds: id 1 gives 1, id 26 gives 26 and id 27 gives 1
			// again.
			int bgIndex = (_mantoData.id - 1) % 26 + 1;
			this.mantoBg.icon = System.String.Format("ui://MantoBgUI/MantoBg{0}", bgIndex);
			this.mantoLayerLabel.text = _mantoData.id.ToString();
			
		}
		
		/// <summary>
		/// While the manto is unlocking, the unlocking node refreshes each second. Once the status
		/// changes, each tick refreshes the alert node. Reload runs only when reduceTimeStatus is
		/// notEnough; since the status is no longer Unlocking, that Reload removes the timer
		/// without re-adding it.
		/// </summary>
		private void Update (object param)
		{
			if (this.displayObject == null || this.displayObject.isDisposed) {
				return;
			}
			if (_mantoData == null) {
				return;
			}
			if (_mantoData.Status != MantoStatus.Unlocking)
			{
					EducationNode.educationNode.RefreshMantoAlertNode();
					if (this.unlockingNode.reduceTimeStatus==EducationUnlockIngState.notEnough) {
						Reload();
					}
				return;
			}
			this.unlockingNode.reload ();
		}

		private void InfoBtnEvent ()
		{
			MantoInfoWindow window = new MantoInfoWindow (_mantoData);
			SingletonData<PopupManager>.Instance.ShowWindow (window);

		}

		/// <summary>
		/// touchable guards against repeat requests. It is cleared once the request is sent and set
		/// again by the MantoUnlockResult handler. On failure, the error code, the unlock cost id
		/// and this method as callback go to ProcessErrorCode.
		/// </summary>
		private void UnlockBtnEvent ()
		{
			if (!this.touchable)
				return;
			NotificationCenter.Default.Post("GuideStepInTouchMantoUnlockButtonNotification");
			isGuideUnlocked = true;

			ServerErrorCode result = DataHandler<MantoDataHandler>.Instance.WebUnlock (_mantoData.id);
			if (result != ServerErrorCode.Success) {
				PopupManager.ProcessErrorCode (result, _mantoData.unlockCostId,UnlockBtnEvent);
			} else {
				touchable = false;
			}
		}

		/// <summary>
		/// Same guard as unlocking; ActivateResult sets touchable again when the server replies.
		/// </summary>
		private void ActivateBtnEvent ()
		{
			if (!this.touchable)
				return;
			NotificationCenter.Default.Post("GuideStepInTouchMantoUnlockButtonNotification");
			isGuideUnlocked = true;

			ServerErrorCode result = DataHandler<MantoDataHandler>.Instance.WebActivate (_mantoData.id);
			if (result != ServerErrorCode.Success) {
				PopupManager.ProcessErrorCode (result, 0);
			} else {
				touchable = false;

			}
		}

		/// <summary>
		/// Only activated cells post MantoHideSayHello, carrying their data.
		/// </summary>
		private void MantoBtnEvent(EventContext context)
		{
			if (_mantoData == null)
			{
				return;
			}
			if (_mantoData.Status != MantoStatus.Activate)
			{
				return;
			}
			NotificationCenter.Default.Post("MantoHideSayHello", _mantoData);
		}

		private void CollectEvent (EventContext context)
		{
			this.activateNode.MantoCollectBtnEvent (context);
		}
		private void mantoSetDecortionEvent()
		{

		}

		/// <summary>
		/// A tween sequence waits BoostMantoActivateDelay, then passes the id as a string to
		/// checkCanMantoShow.
		/// </summary>
		private void showBoostWindow ()
		{
			var s = this.CreateSequence ();
			s.AppendInterval (DataHandler<BoostDataHandler>.Instance.BoostConfig.BoostMantoActivateDelay).OnComplete (() => {
				DataHandler<BoostDataHandler>.Instance.checkCanMantoShow (_mantoData.id.ToString ());
			});
		}

		private void ReloadIdleUI ()
		{
			this.ReloadOreSpeedUpUI ();
		}

		/// <summary>
		/// The node is reset and hidden first, so null data or a missing foreman leaves it hidden.
		/// The speed is the foreman's hourly skill count times the decoration's OreSpeedRate, or 1
		/// without a decoration: count 40 and rate 1.5 give 60. That value, formatted by
		/// toMPString, goes before the slash and the localized "H" after it, plus a yellow
		/// "+ShowSpeedupRate" suffix.
		/// </summary>
		private void ReloadOreSpeedUpUI ()
		{
			if (this.displayObject == null || this.displayObject.isDisposed) {
				return;
			}
			this.oreNode.title = string.Empty;
			this.oreNode.visible = false;
			if (_mantoData==null) {
				return;
			}
			ForemanData foremanData = DataHandler<ForemanDataHandler>.Instance.GetForemanByMantoId (_mantoData.id);
			this.oreNode.visible = _mantoData != null && foremanData != null;
			if (!this.oreNode.visible) {
				return;
			}
			string format = "{0}/{1}";
			string decorateSpeedText = string.Empty;
			float baseDecorateRate = 1f;
			if (this.MantoData.decorationId != 0)
			{
				var data = DataHandler<DecorationDataHandler>.Instance.GetCacheData(this.MantoData.decorationId);
				baseDecorateRate = data.DecorationConfig.OreSpeedRate;
				decorateSpeedText = string.Format(" [color=#FFFF00]+{0}[/color]", data.DecorationConfig.ShowSpeedupRate);
			}
			float speedUp = foremanData.ActiveAbilitySkillCountInHour * baseDecorateRate;
			oreNode.title = String.Format(format + decorateSpeedText, speedUp.toMPString(), Common.LocalizedStringForKey("H"));
		}

		/// <summary>
		/// Looks the foreman up by id and refreshes only when that foreman belongs to this cell's
		/// manto.
		/// </summary>
		private void UpgradeAniShow(NotificationMessage msg)
		{
			if (this.displayObject == null || this.displayObject.isDisposed)
			{
				return;
			}
			int foremanId = msg.UserInfo.toInt();
			ForemanData foremanData = DataHandler<ForemanDataHandler>.Instance.GetCacheData(foremanId);
			if (foremanData == null || this.MantoData == null)
			{
				return;
			}
			if (foremanData.MantoId == this.MantoData.id)
			{
				ReloadIdleUI();
				UpgradeAni();
			}
		}

		public void MantoIdleGoldAniDelegate (ForemanData foremanData)
		{
			if (foremanData == null || this.MantoData == null) {
				return;
			}
			if (foremanData.MantoId == this.MantoData.id) {
				ReloadIdleUI ();
				// The node is hidden right after the reload; DecorationShowAni, run 0.166 seconds
				// later, decides whether it shows again.
				this.oreNode.visible = false;
				FairyGUIAction.runDelayAction(this ,0.166f, ()=>{
					DecorationShowAni();
				});
			}
		}

		/// <summary>
		/// Visibility follows CommonConfig.TestShowUI, while the ore node is hidden in either case.
		/// </summary>
		public void ReloadTestUI(){
			infoButton.alpha=CommonConfig.TestShowUI?1:0;
			oreBuffNode.alpha=CommonConfig.TestShowUI?1:0;
			IdleOreNode ore = oreBuffNode as IdleOreNode;
			ore.onHide ();
			activateNode.foremanNode.eduUpNode.visible=CommonConfig.TestShowUI;
			activateNode.foremanNode.eduUpNode.alpha=CommonConfig.TestShowUI?1:0;
		}

		/// <summary>
		/// When isComeSoon is true, background 1 is used and the EducationUnlockMantoState page is
		/// chosen: Finish when ActivateMantoCount equals 26, Unlock otherwise. When false, a normal
		/// Reload runs.
		/// </summary>
		public void ReloadComeSoon (bool isComeSoon)
		{
			this.IsComeSoon = isComeSoon;
			this.lockNode.ReloadComeSoon (isComeSoon);
			if (isComeSoon) {
				int bgIndex = 1;
				this.mantoBg.icon = System.String.Format("ui://MantoBgUI/MantoBg{0}",bgIndex);
				if (DataHandler<MantoDataHandler>.Instance.ActivateMantoCount == 26) {
					this.status.selectedIndex = (int)EducationUnlockMantoState.Finish;
				} else {
					this.status.selectedIndex = (int)EducationUnlockMantoState.Unlock;
				}
			} else {
				this.Reload ();
			}
		}

		public static MantoCellNode CreateInstance()
		{
			return (MantoCellNode)UIPackage.CreateObject("EducationUI", "MantoCellNode");
		}

		/// <summary>
		/// The child indices are fixed by the package layout, and child 20 is not bound to any
		/// field.
		/// </summary>
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.status = this.GetControllerAt(0);
			this.mantoBg = (GLoader)this.GetChildAt(0);
			this.background = (GImage)this.GetChildAt(1);
			this.unlockingNode = (MantoUnlockingNode)this.GetChildAt(2);
			this.montoBackground = (GImage)this.GetChildAt(3);
			this.mantoTop = (GImage)this.GetChildAt(4);
			this.mantoDown = (GImage)this.GetChildAt(5);
			this.mantoDecoraiton = (GLoader)this.GetChildAt(6);
			this.decorationAniGraph = (GGraph)this.GetChildAt(7);
			this.mantoLayerBg = (GImage)this.GetChildAt(8);
			this.activateNode = (MantoActivateNode)this.GetChildAt(9);
			this.mantoLayerLabel = (GTextField)this.GetChildAt(10);
			this.infoButton = (GButton)this.GetChildAt(11);
			this.labelShowGraph = (GGraph)this.GetChildAt(12);
			this.labelGraph = (GGraph)this.GetChildAt(13);
			this.oreBuffNode = (GLabel)this.GetChildAt(14);
			this.activated = (GGroup)this.GetChildAt(15);
			this.unlockedNode = (MantoUnlockedNode)this.GetChildAt(16);
			this.guideTouchNode = (GGraph)this.GetChildAt(17);
			this.guideTouchTNTNode = (GGraph)this.GetChildAt(18);
			this.guideTouchUnlockNode = (GGraph)this.GetChildAt(19);
			this.shakeGraph = (GGraph)this.GetChildAt(21);
			this.mantoSetButton = (GButton)this.GetChildAt(22);
			this.lockNode = (MantoUnlockBtn)this.GetChildAt(23);
			this.tipsLabel = (GTextField)this.GetChildAt(24);
			this.labelAniation = this.GetTransitionAt(0);
		}
	}
}
