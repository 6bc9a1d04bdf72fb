/*
 * Runs an ad-funded reward wheel whose cells are filled from the reward ids in AdModuleConfig. The
 * spin button either shows a video ad or, for VIP players allowed to skip, requests the reward
 * directly. The flow runs through notifications: a finished ad leads to WebGetSpinMantoReward, and
 * its result builds a table of step delays and starts the spin. UpdateSpinningAni then moves the
 * highlight one cell per tick until it stops on the server-chosen reward, and PlayGetRewardAni
 * flies that reward out of the button. Setting disappearRemainTime starts a one-second countdown;
 * when it runs out, the button is disabled. The window blocks input and app quit while requests or
 * animation are pending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using GameLib.NotificationCenter;
using GameHTTP;
using Spine.Unity;

namespace SpinRewardUI
{
	public class SpinRewardContentNode : GComponent
	{
		public static SpinRewardContentNode CreateInstance()
		{
			return (SpinRewardContentNode)UIPackage.CreateObject("SpinRewardUI", "SpinRewardContentNode");
		}
		
		public const string URL = "ui://sewfrsh9k5i5a";

		/// <summary>
		/// Page indices of the status controller: normal ad spin, VIP skip, and waiting for an ad
		/// to load.
		/// </summary>
		const int normal = 0;
		const int vip = 1;
		const int loading = 2;

		public Controller status;
		public GImage bg1;
		public GImage bg2;
		public GImage bg3;
		public GRichTextField remainTimeLabel;
		public GRichTextField tipsLabel;
		public SpinRewardCellNode rewardNode0;
		public SpinRewardCellNode rewardNode1;
		public SpinRewardCellNode rewardNode2;
		public SpinRewardCellNode rewardNode3;
		public SpinRewardCellNode rewardNode4;
		public SpinRewardCellNode rewardNode5;
		public SpinRewardCellNode rewardNode6;
		public SpinRewardCellNode rewardNode7;
		public SpinBtn spinBtn;
		public GGraph lightGraph;
		public GGraph selectedEftGraph;
		public GTextField vipSkipDescLabel;

		DateTimeFormatter _dateTimeFormatter;
		SkeletonAnimation _lightSa;
		SkeletonAnimation _selectedSa;
		public SpinRewardWindow window;

		List<SpinRewardCellNode> _cellNodeList;
		int _disappearRemainTime;
		int spinningIndex;
		/// <summary>
		/// Delays are in thirtieths of a second (Timers get delay / 30f): the start steps shorten
		/// to speed up and the end steps lengthen to slow down; 35 gives about 1.17 s.
		/// </summary>
		int[] _beginDelay = new int[]{0, 5, 4, 3, 2, 2, 2};
		int[] _endDelay = new int[]{2, 3, 4, 5, 6, 8, 30, 35};
		int[] _delayArray;
		int _finalRewardId;
		/// <summary>
		/// Number of extra full laps over the eight cells added to every spin; it is also passed to
		/// CollectObjectAnimation.
		/// </summary>
		const int _addRound = 2;

		bool _isLast;

		/// <summary>
		/// The setter refreshes the button status, then shows the countdown at once and ticks it
		/// each second; the immediate call already decrements, so setting 10 first shows 9.
		/// </summary>
		public int disappearRemainTime
		{
			set{
				this.ReloadStatus();

				_disappearRemainTime = value;
				this.ReloatRemainTime();
				Timers.inst.Add(1, 0, this.ReloatRemainTime);
			}
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = this.GetControllerAt(0);
			bg1 = (GImage)this.GetChildAt(0);
			bg2 = (GImage)this.GetChildAt(1);
			bg3 = (GImage)this.GetChildAt(2);
			remainTimeLabel = (GRichTextField)this.GetChildAt(12);
			tipsLabel = (GRichTextField)this.GetChildAt(13);
			rewardNode0 = (SpinRewardCellNode)this.GetChildAt(14);
			rewardNode1 = (SpinRewardCellNode)this.GetChildAt(15);
			rewardNode2 = (SpinRewardCellNode)this.GetChildAt(16);
			rewardNode3 = (SpinRewardCellNode)this.GetChildAt(17);
			rewardNode4 = (SpinRewardCellNode)this.GetChildAt(18);
			rewardNode5 = (SpinRewardCellNode)this.GetChildAt(19);
			rewardNode6 = (SpinRewardCellNode)this.GetChildAt(20);
			rewardNode7 = (SpinRewardCellNode)this.GetChildAt(21);
			spinBtn = (SpinBtn)this.GetChildAt(22);
			lightGraph = (GGraph)this.GetChildAt(23);
			selectedEftGraph = (GGraph)this.GetChildAt(24);
			vipSkipDescLabel = (GTextField)this.GetChildAt(25);
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();

			this.Awake();
		}

		public override void Dispose()
		{
			this.OnDestroy();

			base.Dispose();
		}

		private void Awake()
		{
			_dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto);
			_dateTimeFormatter.FormatString = Common.LocalizedStringForKey("disappear in [color=#00fff0]{0}[/color]");

			this.spinBtn.onClick.Add(this.SpinBtnEvent);

			_lightSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_278", 1f, this.lightGraph);
			_selectedSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_279", 1f, this.selectedEftGraph);

			List<int> rewardList = DataHandler<AdModuleDataHandler>.Instance.AdModuleConfig.RewardIdList;
			_cellNodeList = new List<SpinRewardCellNode>();

			// Cell i is bound by the name rewardNode{i} and shows reward id i, so indexes in
			// _cellNodeList and rewardList match; the spin relies on this.
			for(int i = 0; i < rewardList.Count; i ++){
				string key = string.Format("rewardNode{0}", i);
				SpinRewardCellNode cellNode = this.GetChild(key) as SpinRewardCellNode;
				_cellNodeList.Add(cellNode);

				// Only the first reward of each reward id is displayed, with its type selecting
				// the cell's page.
				ObjectKeyCount reward = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(rewardList[i]);
				ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(reward.Key);
				cellNode.type.selectedPage = objectConfig.Type;
				if(objectConfig.Type == "speedUpProps"){
					CommonUI.SpeedUpPropsIconNode speedUpPropsIconNode = cellNode.speedUpPropsNode as CommonUI.SpeedUpPropsIconNode;
					speedUpPropsIconNode.Config = objectConfig;
				}
				
				this.reloadRewardData(objectConfig, cellNode);

				cellNode.title = string.Format(Common.LocalizedStringForKey("X{0}"), ObjectConvert.toMPString(reward.Count));
			}

			NotificationCenter.Default.Register("RequestAdResult", this, (NotificationMessage msg) =>{
				// Button page 2 is the waiting state set by ReloadStatus; once an ad has loaded,
				// the button is restored and made touchable again.
				if(this.spinBtn.status.selectedIndex == 2 && SingletonData<AdsManager>.Instance.HasVideoAd){
					this.spinBtn.status.selectedIndex = 0;
					this.status.selectedIndex = normal;
					this.spinBtn.touchable = true;
				}
			});

			// A completed ad requests the reward and keeps the window blocked until
			// GetSpinMantoRewardResult arrives; a skipped ad or a failed request unblocks it.
			NotificationCenter.Default.Register("PlayAdResult", this, (NotificationMessage msg) => {
				bool isCompleted = ObjectConvert.toBool(msg.UserInfo, false);
				if(isCompleted){
					ServerErrorCode error = DataHandler<AdModuleDataHandler>.Instance.WebGetSpinMantoReward();
					if(error != ServerErrorCode.ERROR_NONE){
						PopupManager.ProcessErrorCode(error);
						this.window.touchable = true;
					}else{
						this.window.touchable = false;
					}
				}else{
					this.window.touchable = true;
				}
			});

			NotificationCenter.Default.Register("PlayAdOut", this, (NotificationMessage msg) => {
				this.spinBtn.status.selectedIndex = 0;
				this.window.touchable = true;
			});

			NotificationCenter.Default.Register("GetSpinMantoRewardResult", this, (NotificationMessage msg) => {
				this.spinBtn.grayed = true;
				this.spinBtn.touchable = false;
				this.window.touchable = true;

				HTTPMessage message = msg.UserInfo as HTTPMessage;
				_finalRewardId = DictionaryConvert.intValue(ObjectConvert.toDictionary(message.Data, null), "spinRewardId");
				if(_finalRewardId != 0){
					// finalIdx is the reward's position plus one; the table holds 7 start steps,
					// then finalIdx + 16 steps of 2, then 8 end steps. For position 2: 7 + 3 + 16
					// + 8 = 34 moves, and 34 mod 8 = 2, so a spin that starts on cell 0 stops on
					// cell 2.
					int finalIdx = rewardList.FindIndex(x => x.Equals(_finalRewardId)) + 1;
					_delayArray = new int[_beginDelay.Length + finalIdx + 8 * _addRound + _endDelay.Length];
					for(int i = 0; i < _delayArray.Length; i ++){
						if(i < _beginDelay.Length){
							_delayArray[i] = _beginDelay[i];
						}else if(i < _beginDelay.Length + finalIdx + 8 * _addRound){
							_delayArray[i] = 2;
						}else{
							_delayArray[i] = _endDelay[i - (_beginDelay.Length + finalIdx + 8 * _addRound)];
						}
					}

					this.PlaySpiningAni();
				}else{
					// A zero reward id means no spin; only the button status is refreshed.
					this.ReloadStatus();
				}
			});

			NotificationCenter.Default.Register("AdModuleDataReload", this, (NotificationMessage obj) => {
				this.ReloadStatus();
			});
		}

		private void OnDestroy()
		{
			Timers.inst.Remove(this.ReloatRemainTime);
			Timers.inst.Remove(this.UpdateSpinningAni);
			Timers.inst.Remove(this.PlayGetRewardAni);

			NotificationCenter.Default.RemoveRegister("RequestAdResult", this);
			NotificationCenter.Default.RemoveRegister("PlayAdResult", this);
			NotificationCenter.Default.RemoveRegister("PlayAdOut", this);
			NotificationCenter.Default.RemoveRegister("GetSpinMantoRewardResult", this);
			NotificationCenter.Default.RemoveRegister("AdModuleDataReload", this);

			_dateTimeFormatter.Dispose();
			_dateTimeFormatter = null;
		}

		private void ReloadStatus()
		{
			// VIP privilege 1 together with vipCanSkipAd selects the skip layout with a used/limit
			// count; otherwise, a missing ad disables the button and schedules an ad request,
			// which RequestAdResult later answers.
			bool hasPrivilege = DataHandler<VipDataHandler>.Instance.GetVipScoreData().getPrivilege(1);
			if(hasPrivilege && DataHandler<AdModuleDataHandler>.Instance.vipCanSkipAd){
				this.status.selectedIndex = vip;
				this.spinBtn.status.selectedIndex = 1;

				int vipSkipLimitCount = DataHandler<AdModuleDataHandler>.Instance.VipSkipLimitCount;
				int vipAlreadySkipAdTotalCount = DataHandler<AdModuleDataHandler>.Instance.VipAlreadySkipAdTotalCount;

				this.vipSkipDescLabel.text = string.Format(Common.LocalizedStringForKey("skip ads ({0}/{1})"), vipAlreadySkipAdTotalCount, vipSkipLimitCount);
			}else{
				this.status.selectedIndex = SingletonData<AdsManager>.Instance.HasVideoAd ? normal : loading;
				this.spinBtn.status.selectedIndex = SingletonData<AdsManager>.Instance.HasVideoAd ? 0 : 2;
				if(!SingletonData<AdsManager>.Instance.HasVideoAd){
					this.spinBtn.touchable = false;
					SingletonData<AdsManager>.Instance.ScheduleRequestVideoAd();
				}
			}
		}

		private void SpinBtnEvent()
		{
			bool isShowSucceed = false;
			bool hasPrivilege = DataHandler<VipDataHandler>.Instance.GetVipScoreData().getPrivilege(1);
			if(hasPrivilege && DataHandler<AdModuleDataHandler>.Instance.vipCanSkipAd){
				// When exactly one skip is left, the first press only shows a confirmation whose
				// callback re-enters this method; _isLast lets that second call through and is
				// then reset.
				if(!this._isLast && DataHandler<AdModuleDataHandler>.Instance.VipSkipLimitCount - DataHandler<AdModuleDataHandler>.Instance.VipAlreadySkipAdTotalCount == 1){
					CommonUI.SimpleAlertWindow alertWindow = new CommonUI.SimpleAlertWindow("", Common.LocalizedStringForKey("vipWatchLastTimeTips"), this.SpinBtnEvent);
		            SingletonData<PopupManager>.Instance.ShowWindow(alertWindow);

		            this._isLast = true;
					return;
				}

				this._isLast = false;
				ServerErrorCode error = DataHandler<AdModuleDataHandler>.Instance.WebGetSpinMantoReward();
				if(error != ServerErrorCode.ERROR_NONE){
					PopupManager.ProcessErrorCode(error);
					return;
				}
			}else{
				isShowSucceed = SingletonData<AdsManager>.Instance.ShowVideoAd();
			}
			
			// Only a successful ad show blocks input here; the VIP path waits for the reward
			// result notification instead.
			if(isShowSucceed) {
				this.window.touchable = false;
				this.window.ProhibitAppQuit = true;
			}
		}

		private void PlaySpiningAni()
		{
			// Input and app quit stay blocked for the whole spin; PlayGetRewardAni releases both.
			this.window.touchable = false;
			this.window.ProhibitAppQuit = true;

			_lightSa.setAnimationForTrack(0, "ui1", true);

			spinningIndex = 0;
			// The disappearance countdown stops for the spin, and its label is replaced with the
			// tip text.
			Timers.inst.Remove(this.ReloatRemainTime);
			this.remainTimeLabel.text = Common.LocalizedStringForKey("it is easier to find treasures when use cowboy's skill");

			this.UpdateSpinningAni();
		}

		private void UpdateSpinningAni(object param = null)
		{
			// Moves the highlight from the selected cell to the next one, wrapping from the last
			// cell to the first; if no cell is selected, nothing moves.
			for(int i = 0; i < _cellNodeList.Count; i ++){
				if(_cellNodeList[i].selected){
					_cellNodeList[i].selected = false;
					if(i == _cellNodeList.Count - 1){
						_cellNodeList[0].selected = true;
					}else{
						_cellNodeList[i + 1].selected = true;
					}

					break;
				}
			}

			spinningIndex ++;

			// After the final step, the selection effect is centred on the landing cell, the light
			// switches to its idle loop, and the reward animation follows 0.5 s later.
			if(spinningIndex == _delayArray.Length){
				foreach(SpinRewardCellNode node in _cellNodeList){
					if(node.selected){
						Vector2 point = new Vector2(node.x + node.width / 2, node.y + node.height / 2);
						this.selectedEftGraph.xy = point;
					}
				}

				_selectedSa.setAnimationForTrack(0, "ui1", false);
				_lightSa.setAnimationForTrack(0, "ui2", true);
				Timers.inst.Add(0.5f, 1, this.PlayGetRewardAni);
			}else{
				// Each step schedules a single-shot timer using the next delay in the table, so
				// the first move happens immediately and _delayArray[0] is never used.
				Timers.inst.Add(_delayArray[spinningIndex] / 30f, 1, this.UpdateSpinningAni);
			}
		}

		private void PlayGetRewardAni(object param = null)
		{
			ObjectKeyCount reward = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(_finalRewardId);

			// The fly-out starts from the centre of the spin button, converted into root
			// coordinates.
			Vector2 tempVec = new Vector2(this.spinBtn.actualWidth / 2, this.spinBtn.actualHeight / 2);
			Vector2 startPoint = this.spinBtn.TransformPoint(tempVec, this.root);

			GlobalController.Instance.CollectObjectAnimation(reward, startPoint, Vector2.one, true, _addRound);

			this.window.touchable = true;
			this.window.ProhibitAppQuit = false;
		}

		private void ReloatRemainTime(object param = null)
		{
			// Counts down by one second per tick; at zero the button is greyed and disabled and
			// the timer removes itself.
			if(_disappearRemainTime > 0){
				_disappearRemainTime --;
				this.remainTimeLabel.text = _dateTimeFormatter.GetFormatString(_disappearRemainTime);
			}else{
				this.spinBtn.grayed = true;
				this.spinBtn.touchable = false;
				this.remainTimeLabel.text = Common.LocalizedStringForKey("it is easier to find treasures when use cowboy's skill");
				Timers.inst.Remove(this.ReloatRemainTime);
			}
		}

		/// <summary>
		/// Fills a cell according to the reward type: a foreman avatar with stars and level, a
		/// cowboy piece icon with a star grade when its config exists, a food icon with its grade,
		/// or just the icon for any other type.
		/// </summary>
		private void reloadRewardData(ObjectConfig obj, SpinRewardCellNode cellNode)
		{
			if(obj.Type == "foreman"){
				ForemanConfig foremanConfig = DataHandler<ForemanDataHandler>.Instance.GetConfigData(obj.Fid);
				CommonUI.ForemanAvatarNode foremanAvatarNode = cellNode.foremanNode as CommonUI.ForemanAvatarNode;
				foremanAvatarNode.starNode.list.numItems = foremanConfig.DefaultGrade;
				foremanAvatarNode.avatarIcon.url = foremanConfig.FullHeadUrl;
				foremanAvatarNode.levelNode.title = ObjectConvert.toString(foremanConfig.DefaultLevel);
			}else if(obj.Type == "cowboyPiece"){
				CowboyPieceConfig cowboyConfig = DataHandler<CowboyPieceDataHandler>.Instance.GetCacheConfig(obj.Fid);
				CommonUI.StarGradeNode starGradeNode = cellNode.starNode as CommonUI.StarGradeNode;
				cellNode.icon = obj.FullUrl;
				if(cowboyConfig != null){
					starGradeNode.reload(cowboyConfig.ShowGrade);
				}
			}else if(obj.Type == "food"){
				cellNode.icon = obj.FullUrl;
				FoodConfig food = DataHandler<FoodDataHandler>.Instance.GetConfigData(obj.Fid);
				CommonUI.StarGradeNode starGradeNode = cellNode.starNode as CommonUI.StarGradeNode;
				starGradeNode.reload(food.Grade);
			}else{
				cellNode.icon = obj.FullUrl;
			}
		}
	}
}
