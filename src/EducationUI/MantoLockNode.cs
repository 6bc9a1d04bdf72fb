/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;
using GameLib.NotificationCenter;
using Spine;

namespace EducationUI
{
	/// <summary>
	/// Shows a locked manto: its unlock cost and time, a level requirement and an ad button that
	/// lowers the cost. Setting MantoData runs Reload. First ReloadResource compares the player's
	/// resource with the discounted cost and sets the lock button's page. Then ReloadUI fills
	/// labels and pages and plays button animations, and last ReloadLevel sets levelEnough. The
	/// discount multiplies the first cost entry by MinusGoldPercentage/100 once per ad already
	/// watched. Ads move through reduceStatus: a click with an ad loaded goes to ShowAds, a
	/// successful PlayAdResult goes to Request (server call), and a failure or PlayAdOut goes to
	/// Over, which reloads. Notifications registered in Awake are removed in OnDestroy.
	/// </summary>
	public class MantoLockNode : GComponent
	{
		public Controller levelEnough;
		public Controller adsStatus;
		public MantoVipTimeLabel vipTimeLabelNode;
		public GButton lockNode;
		public GTextField contentLabel;
		public GTextField levelLabel;
		public GGroup levelNotEnough;
		public GButton adsButton;
		public MantoTimeLabel timeLabelNode;
		public GGraph numberGraph;
		public Transition lockBtnAni;
		public const string URL = "ui://i5c3g3lsrp591o";

		/// <summary>
		/// When null, ReloadUI and ReloadLevel do nothing, and ReloadResource only stops
		/// lockBtnAni.
		/// </summary>
		private MantoData _mantoData;

		private ButtonUI.MantoStatusButton _btn;

		private DateTimeFormatter _dateTimeFormatter;

		/// <summary>
		/// Working cost inside ReloadUI; it starts at the base price and is multiplied once per
		/// counted ad.
		/// </summary>
		private double _goldCount;

		private MantoLockReduceStatus _reduceStatus;

		/// <summary>
		/// Time gathered by OnUpdate while in reduceGold; it is compared with _delay.
		/// </summary>
		private float _currentDelay;

		private float _delay;

		private Spine.Unity.SkeletonAnimation _numberSa;

		/// <summary>
		/// 是否成为vip
		/// </summary>
		private bool _isBecomeVip;

		/// <summary>
		/// 是否具有该权限
		/// </summary>
		private bool _isHasPrivilegeSkipAd;

		public MantoLockNode()
		{
		}

		public MantoData MantoData
		{
			get { return _mantoData; }
			// Reloads on every assignment, even the same object, so reassigning works as a forced
			// refresh.
			set
			{
				_mantoData = value;
				Reload();
			}
		}

		public MantoLockReduceStatus reduceStatus
		{
			get
			{
				return _reduceStatus;
			}
			set
			{
				// A repeated value is ignored, so for example a second Over does not reload again.
				if (_reduceStatus == value)
				{
					return;
				}

				_reduceStatus = value;
				// Restarts the reduceGold timer on every state change.
				_currentDelay = 0;

				switch (_reduceStatus)
				{
					case MantoLockReduceStatus.ShowAds: runViewAdsAction(); break;
					case MantoLockReduceStatus.Request: runRequestAction(); break;
					case MantoLockReduceStatus.reduceGold: runReduceGoldAction(); break;
					case MantoLockReduceStatus.Over: Reload(); break;
				}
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

		//构造函数方法
		private void Awake()
		{
			// The formatter is disposed in OnDestroy.
			_dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 3);
			// ReloadUI, ReloadResource and AnimatEvent use _btn's members, so lockNode must be a
			// MantoStatusButton.
			_btn = lockNode as ButtonUI.MantoStatusButton;
			adsButton.onClick.Add(viewAdsBtnEvent);

			// The Spine event handler attached here is detached in OnDestroy.
			_numberSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_277", 2f, numberGraph);
			_numberSa.state.Event += AnimatEvent;

			NotificationCenter.Default.Register("ResourceDataReload", this, (msg) =>
			{
				// Notifications can arrive after the display object is gone, so each handler
				// checks it first.
				if (displayObject == null || displayObject.isDisposed)
					return;

				Reload();
			});
			NotificationCenter.Default.Register("UserDataReload", this, (msg) =>
			{
				if (displayObject == null || displayObject.isDisposed)
					return;

				ReloadLevel();
			});
			NotificationCenter.Default.Register("VipDataReload", this, (msg) =>
			{
				if (displayObject == null || displayObject.isDisposed)
					return;
			});
			NotificationCenter.Default.Register("MantoFinishUnlockMantoAd", this, (msg) =>
			{
				if (displayObject == null || displayObject.isDisposed)
					return;
			});

			//广告播放结果
			NotificationCenter.Default.Register("PlayAdResult", this, (msg) =>
			{
				if (displayObject == null || displayObject.isDisposed)
					return;

				// The ad notifications reach every instance, so only a manto that is still Locking
				// reacts.
				if (_mantoData == null || _mantoData.Status != MantoStatus.Locking)
					return;

				// Success only moves on from ShowAds, so a late result in another state does not
				// send a second request; failure always goes to Over, which reloads.
				bool isSuccess = ObjectConvert.toBool(msg.UserInfo);

				if (isSuccess)
				{
					if (reduceStatus == MantoLockReduceStatus.ShowAds)
						reduceStatus = MantoLockReduceStatus.Request;
				}
				else
				{
					reduceStatus = MantoLockReduceStatus.Over;
				}
			});

			//广告播放结果
			NotificationCenter.Default.Register("PlayAdOut", this, (msg) =>
			{
				if (displayObject == null || displayObject.isDisposed)
					return;

				if (_mantoData == null || _mantoData.Status != MantoStatus.Locking)
					return;

				// 广告播出（没有完全看完），还原状态
				reduceStatus = MantoLockReduceStatus.Over;
			});


			reduceStatus = MantoLockReduceStatus.None;

			VipScoreData scoreData = DataHandler<VipDataHandler>.Instance.GetVipScoreData();
			_isHasPrivilegeSkipAd = scoreData.getPrivilege(1);
		}

		//析构函数
		private void OnDestroy()
		{
			NotificationCenter.Default.RemoveRegister("ResourceDataReload", this);
			NotificationCenter.Default.RemoveRegister("UserDataReload", this);
			NotificationCenter.Default.RemoveRegister("PlayAdResult", this);
			NotificationCenter.Default.RemoveRegister("PlayAdOut", this);
			NotificationCenter.Default.RemoveRegister("VipDataReload", this);
			NotificationCenter.Default.RemoveRegister("MantoFinishUnlockMantoAd", this);

			_numberSa.state.Event -= AnimatEvent;

			adsButton.onClick.Remove(viewAdsBtnEvent);
			_dateTimeFormatter.Dispose();
			_dateTimeFormatter = null;

			_mantoData = null;
		}

		/// <summary>
		/// ReloadResource runs first because ReloadUI reads _btn.status; ReloadLevel runs last, so
		/// ReloadUI sees levelEnough as the previous call left it.
		/// </summary>
		private void Reload()
		{
			ReloadResource();
			ReloadUI();
			ReloadLevel();
		}

		private void ReloadUI()
		{
			if (_mantoData == null)
				return;

			// Re-enables touch that runRequestAction turned off after a successful request.
			lockNode.touchable = true;
			adsButton.touchable = true;

			var unlockCostId = _mantoData.unlockCostId;

			var unlockCostTime = _mantoData.unlockCostTime;

			// vip冰淇淋
			VipScoreData scoreData = DataHandler<VipDataHandler>.Instance.GetVipScoreData();
			bool hasPrivilege = scoreData.getPrivilege(1);
			// Below the unlock level, both time labels are hidden, the required level is shown and
			// the ad option is removed.
			if (_mantoData.canUnlockByUserLevel == false)
			{
				timeLabelNode.visible = false;
				vipTimeLabelNode.visible = false;

				levelLabel.text = string.Format(Common.LocalizedStringForKey("player Lv.{0}"), ObjectConvert.toString(_mantoData.unlockUserLevel));
				adsStatus.selectedPage = "none";
			}
			else
			{
				bool isVip = false;
				// Ads are offered only while the watched count is under the limit; for example,
				// count 3 with limit 3 gives "none".
				bool isMaxMinusGoldCount = _mantoData.minusGoldViewAdCount >= _mantoData.config.MinusGoldViewAdLimit;
				var defaultShowAdsStatus = isMaxMinusGoldCount == false ? "viewAds" : "none";

				// 获得mantoData的原价，并设置
				_goldCount = 0;
				ObjectKeyCount oldObjectKeyCount = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(unlockCostId);
				if (oldObjectKeyCount != null)
				{
					ObjectConfig costObjectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(oldObjectKeyCount.Key);
					_btn.costIcon.url = costObjectConfig.FullUrl;
					_btn.vipCostIcon.url = costObjectConfig.FullUrl;

					_goldCount = ObjectConvert.toDouble(oldObjectKeyCount.Count);
				}

				// 按钮折扣处理相关，可随时反复调用
				var lineTaxRate = _mantoData.config.MinusGoldPercentage;
				var lineTaxFactor = lineTaxRate / 100.0f;
				var adsBtn = adsButton as ButtonUI.MantoMinusGoldAdsButton;

				adsStatus.selectedPage = (hasPrivilege && isVip) ? "vip" : defaultShowAdsStatus;
				// With enough gold, the lock button or the ad button animates, depending on the
				// ads page; otherwise only the ad button animates, and only when the level is
				// enough.
				if (_btn.status.selectedPage == "enough")
				{
					switch (adsStatus.selectedPage)
					{
						case "vip":
						case "none":
							lockBtnAni.Play();
							break;
						case "viewAds":
							adsBtn.adsBtnAni.Play();
							break;
					}
				}
				else if (adsStatus.selectedPage == "viewAds" && levelEnough.selectedPage == "enough")
				{
					adsBtn.adsBtnAni.Play();
				}
				else
				{
					// 不满足解锁等级，都不显示按钮动画
					if (levelEnough.selectedPage != "enough")
					{
						adsStatus.selectedPage = "none";
					}
				}

				var createCount = (hasPrivilege && isVip) ? _mantoData.config.MinusGoldViewAdLimit : _mantoData.minusGoldViewAdCount;

				if (hasPrivilege && isVip)
				{
					vipTimeLabelNode.normalTimeLabel.text = _dateTimeFormatter.GetFormatString(unlockCostTime);
					_btn.normalCostLabel.text = ObjectConvert.toMPString(Mathl.CeilToLong(_goldCount));
				}

				var viewAdMinus = ObjectConvert.toFloat(unlockCostTime);
				if (createCount != 0)
				{
					for (var i = 0; i < createCount; i++)
					{
						_goldCount *= lineTaxFactor;
					}
				}
				
				// At or below ViewAdMinimumGold, the ad button reads FREE/UNLOCK instead of a
				// percentage; for example, minimum 100 and discounted cost 90 gives FREE.
				if (_goldCount <= _mantoData.config.ViewAdMinimumGold)
				{
					adsBtn.adsBtn.minusPercentage.text = Common.LocalizedStringForKey("FREE");
					adsBtn.adsBtn.title.text = Common.LocalizedStringForKey("UNLOCK");
				}
				else
				{
					adsBtn.adsBtn.minusPercentage.text = "-" + lineTaxRate + "%";
					adsBtn.adsBtn.title.text = Common.LocalizedStringForKey("cost");
				}

				if (hasPrivilege && isVip)
				{
					createCount = _mantoData.config.ViewAdLimit;
					if (createCount != 0)
					{
						for (var i = 0; i < createCount; i++)
						{
							viewAdMinus *= lineTaxFactor;
						}
					}
					_btn.vipCostLabel.text = ObjectConvert.toMPString(Mathl.CeilToLong(_goldCount));
				}
				else
				{
					// The discounted cost is shown through Mathl.CeilToLong and toMPString.
					_btn.costLabel.text = ObjectConvert.toMPString(Mathl.CeilToLong(_goldCount));
				}

				//判断时间是否小于允许的最小值
				if (ObjectConvert.toInt(viewAdMinus) == 0)
				{
					// A time that converts to int 0 is shown as "0s" rather than formatted.
					timeLabelNode.timeLabel.text = "0s";
				}
				else
				{
					timeLabelNode.timeLabel.text = _dateTimeFormatter.GetFormatString(ObjectConvert.toInt(viewAdMinus));
				}

				//判断是vip时时间处理
				if (hasPrivilege && isVip)
				{
					//判断当前时间是否小于1小时,小于1小时，VIP状态显示0时间
					if (unlockCostTime < 3600)
					{
						viewAdMinus = 0f;//判断当前时间是否小于1小时,小于1小时，VIP状态显示0时间
					}
					vipTimeLabelNode.timeLabel.text = _dateTimeFormatter.GetFormatString(ObjectConvert.toInt(viewAdMinus));
				}

				//vip状态，并且有权限处理
				if (isVip)
				{
					timeLabelNode.visible = !hasPrivilege && levelEnough.selectedPage == "enough";
					vipTimeLabelNode.visible = hasPrivilege && levelEnough.selectedPage == "enough";
				}
				else
				{
					timeLabelNode.visible = true;
				}
			}
		}

		/// <summary>
		/// Sets the lock button to "enough" when resource 1's ShowCount reaches the discounted
		/// cost; for example, base 1000, rate 50 and one ad gives 500, so 600 gold is enough.
		/// </summary>
		private void ReloadResource()
		{
			if (_mantoData == null)
			{
				lockBtnAni.Stop();
				return;
			}

			bool isVip = false;
			var lineTaxRate = _mantoData.config.MinusGoldPercentage;
			var lineTaxFactor = lineTaxRate / 100.0f;

			// vip冰淇淋
			VipScoreData scoreData = DataHandler<VipDataHandler>.Instance.GetVipScoreData();
			bool hasPrivilege = scoreData.getPrivilege(1);

			var createCount = (hasPrivilege && isVip) ? _mantoData.config.MinusGoldViewAdLimit : _mantoData.minusGoldViewAdCount;

			var mantoGold = DataHandler<ResourceDataHandler>.Instance.GetCacheData(1).ShowCount;
			var viewAdMinimumGold = 0.0;
			var unlockCostId = _mantoData.unlockCostId;

			// 获得mantoData的原价，并设置
			ObjectKeyCount oldObjectKeyCount = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(unlockCostId);
			if (oldObjectKeyCount != null)
			{
				ObjectConfig costObjectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(oldObjectKeyCount.Key);
				_btn.costIcon.url = costObjectConfig.FullUrl;
				_btn.vipCostIcon.url = costObjectConfig.FullUrl;

				viewAdMinimumGold = ObjectConvert.toDouble(oldObjectKeyCount.Count);
			}

			if (createCount != 0)
			{
				for (var i = 0; i < createCount; i++)
				{
					viewAdMinimumGold *= lineTaxFactor;
				}
			}

			if (mantoGold >= viewAdMinimumGold)
			{
				_btn.status.selectedPage = "enough";
			}
			else
			{
				_btn.status.selectedPage = "notEnough";
			}

			// Stops the lock animation when gold falls short or the id is 2 or lower; ReloadUI,
			// which runs next, may start it again.
			if (_btn.status.selectedPage == "notEnough" || _mantoData.id <= 2)
			{
				lockBtnAni.Stop();
			}
		}

		private void ReloadLevel()
		{
			if (_mantoData == null)
				return;

			levelEnough.selectedPage = _mantoData.canUnlockByUserLevel == false ? "notEnough" : "enough";
		}

		//处理广告按钮
		private void reloadAdsBtn()
		{
			if (_mantoData == null)
				return;

			// Called every frame from OnUpdate, so the button goes gray whenever no video ad is
			// loaded.
			adsButton.grayed = ! SingletonData<AdsManager>.Instance.HasVideoAd;
		}

		private void viewAdsBtnEvent()
		{
			// A click is ignored when no video ad is loaded.
			if (SingletonData<AdsManager>.Instance.HasVideoAd)
			{
				//状态切换到播放广告
				reduceStatus = MantoLockReduceStatus.ShowAds;
			}
		}

		private void runRequestAction()
		{
			if (_mantoData == null)
				return;
			
			// The status stays Request; on success, touch stays off until a later ReloadUI turns
			// it back on.
			ServerErrorCode errorCode = DataHandler<MantoDataHandler>.Instance.WebFinishUnlockMantoAd(_mantoData.id);
			if (errorCode == ServerErrorCode.Success)
			{
				lockNode.touchable = false;
				adsButton.touchable = false;
			}
		}

		//播放广告
		private void runViewAdsAction()
		{
			SingletonData<AdsManager>.Instance.ShowVideoAd();
		}

		//播放特效
		private void runReduceGoldAction()
		{
			// The returned value becomes the wait that OnUpdate counts toward before moving to
			// Over.
			_delay = _numberSa.setAnimation("ui1", false);
			adsStatus.selectedPage = "none";
			lockBtnAni.Stop();
		}

		void AnimatEvent(TrackEntry trackEntry, Spine.Event e)
		{
			// Event names are split on dots; only names like "ani.x.changeNumber", with "ani"
			// first and "changeNumber" third, update the cost.
			var eventParam = e.Data.Name.Split(new char[] { '.' });
			if (eventParam[0] == "ani" && eventParam[2] == "changeNumber")
			{
				var createCount = _mantoData.minusGoldViewAdCount;
				var lineTaxFactor = _mantoData.config.MinusGoldPercentage / 100.0f;


				//设置该解锁原价
				var viewAdMinimumGold = 0.0;
				var unlockCostId = _mantoData.unlockCostId;

				// 获得mantoData的原价，并设置
				ObjectKeyCount oldObjectKeyCount = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(unlockCostId);
				if (oldObjectKeyCount != null)
				{
					ObjectConfig costObjectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(oldObjectKeyCount.Key);
					_btn.costIcon.url = costObjectConfig.FullUrl;
					_btn.vipCostIcon.url = costObjectConfig.FullUrl;

					viewAdMinimumGold = ObjectConvert.toDouble(oldObjectKeyCount.Count);
				}

				_btn.costLabel.text = ObjectConvert.toMPString(Mathl.CeilToLong(viewAdMinimumGold));

				if (createCount != 0)
				{
					for (var i = 0; i < createCount; i++)
					{
						viewAdMinimumGold *= lineTaxFactor;
					}
				}

				_btn.costLabel.text = ObjectConvert.toMPString(Mathl.CeilToLong(viewAdMinimumGold));
				// Switches the lock button to its "adsEffect" page to show the new price.
				_btn.status.selectedPage = "adsEffect";
			}
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();

			// Counts frame time in reduceGold and moves to Over once it passes _delay, which
			// reloads the view.
			if (reduceStatus == MantoLockReduceStatus.reduceGold)
			{
				_currentDelay += Time.deltaTime;
				if (_currentDelay > _delay)
				{
					reduceStatus = MantoLockReduceStatus.Over;
				}
			}
			reloadAdsBtn();
		}

		public static MantoLockNode CreateInstance()
		{
			return (MantoLockNode)UIPackage.CreateObject("EducationUI", "MantoLockNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controller, child and transition indices must match the package layout order.
			levelEnough = GetControllerAt(0);
			adsStatus = GetControllerAt(1);
			vipTimeLabelNode = (MantoVipTimeLabel)GetChildAt(0);
			lockNode = (GButton)GetChildAt(1);
			contentLabel = (GTextField)GetChildAt(2);
			levelLabel = (GTextField)GetChildAt(3);
			levelNotEnough = (GGroup)GetChildAt(4);
			adsButton = (GButton)GetChildAt(5);
			timeLabelNode = (MantoTimeLabel)GetChildAt(6);
			numberGraph = (GGraph)GetChildAt(7);
			lockBtnAni = GetTransitionAt(0);
		}
	}
}
