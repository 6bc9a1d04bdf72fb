/*
 * Shows one gift pack: its reward icons, its price, its VIP points and a countdown when the pack
 * has an end time. Foreman rewards set the star node's count instead of adding a list row. Buying
 * is a two-step exchange: BuyBtnEvent asks the server whether the pack can be bought and locks the
 * window. The CheckCanBuyPackResult handler starts the store purchase when allowed and unlocks the
 * window. Dispose removes the registration, the formatter and the timer.
 */
using CommonUI;
using FairyGUI;
using GamePurchasing;
using GameHTTP;
using GameLib.NotificationCenter;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine.Purchasing;
using UnityEngine;

namespace EventPackUI
{
	public class EventPackContentNode : GComponent
	{
		/// <summary>
		/// Rewards shown in the list; foreman rewards are kept out of it.
		/// </summary>
		List<ObjectKeyCount> _rewardList;
		StarGradeNode _starNode;

		/// <summary>
		/// Pack on show; the buy-check handler ignores responses for any other pack id.
		/// </summary>
		GiftPackData _data;

		SkeletonAnimation _eftSa;

		public EventPackWindow window;

		DateTimeFormatter _dateTimeFormatter;

		public Controller type;
		public GGraph eftGraph;
		public GTextField efficiencyLabel;
		public GTextField vipLabel;
		public GTextField vipPointLabel;
		public GList rewardList;
		public GTextField efficiencyCountLabel;
		public GComponent starNode;
		public BuyPackBtn buyBtn;
		public GTextField timeLabel;
		public GTextField oreSpeedLabel;
		public Transition showTra;

		public const string URL = "ui://1ldub7q9fevnh";

		public override void ConstructFromResource ()
		{
			base.ConstructFromResource ();

			Awake ();
		}

		public override void Dispose ()
		{
			OnDestroy ();

			base.Dispose ();
		}

		void Awake ()
		{
			_starNode = this.starNode as StarGradeNode;
			_rewardList = new List<ObjectKeyCount> ();

			this.buyBtn.onClick.Add (BuyBtnEvent);

			this.rewardList.itemRenderer = ListItemRenderer;

			_dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);

			// Spine effect attached to eftGraph; Reload restarts its "ui1" animation on track 0.
			_eftSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph ("eft_ui_291", 2.0f, eftGraph);

			NotificationCenter.Default.Register ("CheckCanBuyPackResult", this, (msg) => {
				var request = msg.Source as WebSocketRequest;
				var packId = request.Params.intValue("giftPackId");
				// Responses are matched to this pack through the giftPackId sent in the request.
				if(ObjectConvert.isNull(_data) || packId != _data.Id)
					return;
				var message = msg.UserInfo as WebSocketMessage;
				if(message.ErrorCode == ServerErrorCode.NoError){
					var data = message.Data.toDictionary();
					var canBuy = data.boolValue("canBuy");
					if(canBuy){
						SingletonData<IAPManager>.Instance.PurchaseProduct(_data.Config.ProductData.ProductIdentifier);
					}
				}

				// The window is unlocked whatever the outcome, undoing the lock set in
				// BuyBtnEvent.
				window.touchable = true;
			});
		}

		void OnDestroy ()
		{
			NotificationCenter.Default.RemoveRegister ("CheckCanBuyPackResult", this);

			_dateTimeFormatter.Dispose ();
			_dateTimeFormatter = null;

			Timers.inst.Remove (RefreshTimeLabel);
		}


		public void Reload(GiftPackData data){
			// The previous countdown is removed first, so repeated reloads never leave two timers
			// ticking.
			Timers.inst.Remove(RefreshTimeLabel);

			_eftSa.setAnimationForTrack (0, "ui1", true);
		
			this.rewardList.numItems = 0;
			_rewardList.Clear ();

			_data = data;

			var shopConfig = DataHandler<ShopDataHandler>.Instance.GetConfigData(_data.Config.ProductId);

			var configList = ConfigHandler<RewardDataHandler>.Instance.GetRewardList (shopConfig.RewardId);
			foreach (var itemData in configList) {
				
				var config = ConfigHandler<ObjectDataHandler> .Instance.GetObjectConfig (itemData.Key);

				if (config.Type == "foreman") {
					var foremanConfig = DataHandler<ForemanDataHandler>.Instance.GetConfigData (config.Fid);

					// A foreman reward sets the star count to the foreman's default grade.
					_starNode.list.numItems = foremanConfig.DefaultGrade;
				} else {
					_rewardList.Add (itemData);
				}
			}

			this.rewardList.numItems = _rewardList.Count;

			this.showTra.Play ();

			//实际价格
			var realProduct = SingletonData<IAPManager>.Instance.GetProduct(shopConfig.ProductIdentifier);
			// The store's localized price is used when the product is known; otherwise the
			// configured price is formatted.
			buyBtn.title = (realProduct == null) ? string.Format (Common.LocalizedStringForKey ("$ {0}"), shopConfig.Price) : realProduct.metadata.localizedPriceString;

			var vipScoreConfig = DataHandler<VipDataHandler>.Instance.GetVipScoreData().ConfigData; 

			//vip积分
			int vipValue = vipScoreConfig.UnitScore;

			// The price is rounded up before scaling. For example, a price of 4.99 with a unit
			// score of 10 gives 5 × 10 = 50 points.
			int vipPoint = Mathf.CeilToInt(shopConfig.Price) * vipValue;
			this.vipPointLabel.text = string.Format (Common.LocalizedStringForKey ("+{0}"), vipPoint.toMPString ());

			//限时
			if (_data.Config.EndTime != 0) {
				// An EndTime of 0 means the pack has no time limit. Otherwise the label is filled
				// at once and then refreshed every second until the timer is removed.
				RefreshTimeLabel ();
				Timers.inst.Add (1.0f, 0, RefreshTimeLabel);
			}
		}

		void ListItemRenderer(int index, GObject obj){
			var node = obj as ObjectIconNode2;
			node.Reload (_rewardList [index]);
		}

		void RefreshTimeLabel(object param = null){
			// Remaining time is the pack's EndTime minus the NTP time; for example, 1000 − 990 =
			// 10.
			int dt = _data.Config.EndTime - NTPManger.Instance.time;

			this.timeLabel.text = _dateTimeFormatter.GetFormatString (dt);

			if (dt <= 0) {
				// Once the remaining time reaches zero or below, the window is asked to reload, on
				// every tick for which this holds.
				window.Reload ();
			}
		}

		void BuyBtnEvent(){
			if (ObjectConvert.isNull (window) || ObjectConvert.isNull (_data)) {
				return;
			}

			var result = DataHandler<GiftPackDataHandler>.Instance.WebCheckCanBuyPack(_data.Id);
			// A local error shows a popup and leaves the window unlocked, because no server
			// response will come.
			if (result != ServerErrorCode.NoError) {
				PopupManager.ProcessErrorCode(result, 0, null);
				return;
			}
			window.touchable = false;
		}

		/// <summary>
		/// Sends a "Test" request on the "iap" list with the product id; TestIapHandler handles the
		/// reply.
		/// </summary>
		public void TestClaimReward(int productId){
			var str = "Test";
			var list = "iap";
			var request = WebSocketRequest.CreateRequest (str, list, this.TestIapHandler);
			request.SetParams ("productId", productId);
			request.RequestStart ();


		}

		void TestIapHandler(HTTPRequest request, HTTPMessage response){
			if (response.ErrorCode != ServerErrorCode.NoError) {
				return;
			}

			// The handler applies the changed objects, posts "Success" and then posts
			// "BuyProductResult" with the product config, looked up from the productId in the
			// request.
			var d = response.Data.toDictionary ();
			var objDict = d.dictionaryValue ("changeObject");
			ConfigHandler<ModuleManager>.Instance.SetObjects (objDict);

			SingletonData<PopupManager>.Instance.PostNotification ("Success");

			ConfigHandler<ModuleManager>.Instance.SetObjects (objDict);

			var productId = request.Params.intValue ("productId");
			var productConfig = DataHandler<ShopDataHandler>.Instance.GetConfigData (productId);
			NotificationCenter.Default.Post ("BuyProductResult", response, productConfig);
		}

		public static EventPackContentNode CreateInstance ()
		{
			return (EventPackContentNode)UIPackage.CreateObject ("EventPackUI", "EventPackContentNode");
		}

		public override void ConstructFromXML (FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.type = this.GetControllerAt(0);
			// Children are taken by fixed index, so these indices must match the package layout.
			this.eftGraph = (GGraph)this.GetChildAt(9);
			this.efficiencyLabel = (GTextField)this.GetChildAt(11);
			this.vipLabel = (GTextField)this.GetChildAt(12);
			this.vipPointLabel = (GTextField)this.GetChildAt(13);
			this.rewardList = (GList)this.GetChildAt(14);
			this.efficiencyCountLabel = (GTextField)this.GetChildAt(16);
			this.starNode = (GComponent)this.GetChildAt(18);
			this.buyBtn = (BuyPackBtn)this.GetChildAt(19);
			this.timeLabel = (GTextField)this.GetChildAt(23);
			this.oreSpeedLabel = (GTextField)this.GetChildAt(25);
			this.showTra = this.GetTransitionAt(0);
		}
	}
}
