/*
 * Fills one decoration gift-pack cell in a boost window, drives its countdown and runs its
 * purchase flow. Awake starts the looping Spine effects, wires the buttons and registers two
 * notification handlers. reload then fills prices, rewards and VIP points from a GiftPackData and
 * starts a one-second timer that refreshes the remaining time. A buy click asks the server whether
 * the pack can be bought and blocks the window's input; the "CheckCanBuyPackResult" and
 * "BuyProductResult" handlers filter by this cell's pack or product id, start the store purchase
 * and restore input. OnDestroy, run from Dispose, removes the timer, the handlers and the
 * formatter.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using Spine.Unity;
using UnityEngine.Purchasing;
using GameLib.NotificationCenter;
using GameHTTP;
using GamePurchasing;
namespace BoostUI
{
	public class DecorationPackCellNode : GComponent
	{
		private SkeletonAnimation _eft262Sa;
		private SkeletonAnimation _reward1UpSa;
		private SkeletonAnimation _reward2UpSa;
		private SkeletonAnimation _reward1DownSa;
		private SkeletonAnimation _reward2DownSa;
		private GiftPackData _data;
		private ObjectConfig _reward1;
		private int _decorationId;
		public BoostWindow window;
		private DateTimeFormatter _dateTimeFormatter;
		public Controller type;
		public GGraph eft262Graph;
		public GGraph reward1DownEft;
		public GGraph reward2DownEft;
		public GTextField multipleLabel;
		public GLoader reward1Icon;
		public GLabel speedUpPropsNode;
		public GLoader reward2Icon;
		public GTextField reward1NameLabel;
		public GTextField reward2NameLabel;
		public GTextField reward2CountLabel;
		public GButton infoBtn;
		public GButton buyBtn;
		public GGraph reward1UpEft;
		public GGraph reward2UpEft;
		public GTextField vipLabel;
		public GTextField vipPointLabel;
		public GTextField endLabel;
		public GTextField eftTimeLabel;
		public GTextField reward1CountLabel;
		public Transition btnAni;

		public const string URL = "ui://i66vpns0liy91q";

		public DecorationPackCellNode()
		{
		}

		public override void ConstructFromResource()
		{
			// The base FairyGUI call builds the children and runs ConstructFromXML, so every bound
			// field below is set before Awake uses it.
			base.ConstructFromResource();
			this.Awake();
		}

		public override void Dispose()
		{
			// Cleanup comes before the base dispose so that timer ticks and notifications stop
			// reaching this cell before its children are torn down.
			this.OnDestroy();
			base.Dispose();
		}

		private void Awake()
		{
			// Each effect is a Spine animation hosted in its own graph; the four reward effects
			// share one asset but need separate instances so each can play and scale on its own.
			this._eft262Sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_262", 1f, this.eft262Graph);
			this._reward1UpSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_236", 1f, this.reward1UpEft);
			this._reward2UpSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_236", 1f, this.reward2UpEft);
			this._reward1DownSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_236", 1f, this.reward1DownEft);
			this._reward2DownSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_236", 1f, this.reward2DownEft);

			// The pivot is centred so that the scale below shrinks the lower effects around their
			// middle instead of their top-left corner.
			this.reward1DownEft.SetPivot(0.5f, 0.5f, false);
			this.reward2DownEft.SetPivot(0.5f, 0.5f, false);
			this.reward1DownEft.SetScale(0.8f, 0.8f);
			this.reward2DownEft.SetScale(0.6f, 0.6f);
			this._eft262Sa.setAnimationForTrack(0, "ui1", true, 0f);
			this._reward1UpSa.setAnimationForTrack(0, "up", true, 0f);
			this._reward2UpSa.setAnimationForTrack(0, "up", true, 0f);
			this._reward1DownSa.setAnimationForTrack(0, "down2", true, 0f);
			this._reward2DownSa.setAnimationForTrack(0, "down2", true, 0f);

			this.infoBtn.onClick.Add(this.previewDecorationEvent);
			this.reward2Icon.onClick.Add(this.checkRew1InfoEvent);
			this._dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);


			// Every cell registers for this broadcast, so the request's giftPackId is compared
			// with this cell's pack and all other results are ignored.
			NotificationCenter.Default.Register("CheckCanBuyPackResult", this, delegate(NotificationMessage msg) {
				WebSocketRequest request = msg.Source as WebSocketRequest;
				int giftPackId = DictionaryConvert.intValue(request.Params, "giftPackId", 0);
				if (giftPackId != this._data.Id) {
					return;
				}
				WebSocketMessage response = msg.UserInfo as WebSocketMessage;
				// A store purchase starts only when the server returns success and reports canBuy;
				// in every other case the handler only restores touch.
				if (response.ErrorCode == ServerErrorCode.Success) {
					Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data, null);
					bool canBuy = DictionaryConvert.boolValue(data, "canBuy", false);
					if (canBuy) {
						BuglyAgent.PrintLogFormat (LogSeverity.LogInfo, "DecorationPackCellNode CheckCanBuyPackResult giftPackId: {0}, ProductIdentifier: {1}",_data.Id,this._data.Config.ProductData.ProductIdentifier);
						SingletonData<IAPManager>.Instance.PurchaseProduct(this._data.Config.ProductData.ProductIdentifier);
					}
				}
				// buyProductEvent disabled input on the whole window while the check was pending;
				// once the id matches, input is re-enabled whatever the answer was.
				this.window.touchable = true;
				return;
			});
			NotificationCenter.Default.Register("BuyProductResult", this, delegate(NotificationMessage msg) {
				ShopProductConfig pc = msg.UserInfo as ShopProductConfig;
				// This filters by product id because the same notification is posted for every
				// purchase, including the test path in TestIapHandler.
				if (pc != null && pc.ProductId == this._data.Config.ProductData.ProductId) {
					this.window.touchable = true;
				}
				return;
			});
		}

		private void OnDestroy()
		{
			// Removing a running timer first keeps repeated reloads from stacking a second
			// countdown on the same callback.
			Timers.inst.Remove(this.RefreshTimeLabel);
			NotificationCenter.Default.RemoveRegister ("CheckCanBuyPackResult", this, null);
			NotificationCenter.Default.RemoveRegister ("BuyProductResult", this, null);
			// _dateTimeFormatter is nulled after disposal, so RefreshTimeLabel must not run after
			// this point.
			this._dateTimeFormatter.Dispose();
			this._dateTimeFormatter = null;
		}

		public void DoHideAnimation()
		{
			// Each effect graph fades to zero alpha over 0.125 seconds; the graphs are faded but
			// not removed.
			FairyGUIAction.runAlphaAction(this.eft262Graph, 0f, 0.125f);
			FairyGUIAction.runAlphaAction(this.reward1UpEft, 0f, 0.125f);
			FairyGUIAction.runAlphaAction(this.reward2UpEft, 0f, 0.125f);
			FairyGUIAction.runAlphaAction(this.reward1DownEft, 0f, 0.125f);
			FairyGUIAction.runAlphaAction(this.reward2DownEft, 0f, 0.125f);

		}

		public void reload(GiftPackData data)
		{
			this._data = data;
			Timers.inst.Remove(this.RefreshTimeLabel);
			// The label is filled once right away so it shows the time before the first one-second
			// tick fires.
			RefreshTimeLabel();
			Timers.inst.Add(1f, 0, RefreshTimeLabel);

			GiftPackConfig config = this._data.Config;
			ShopProductConfig pdc = config.ProductData;

			this.buyBtn.onClick.Add(this.buyProductEvent);

			VipHaveScoreData dscore = DataHandler<VipDataHandler>.Instance.GetVipScoreData();
			// VIP points use the config price rounded up, times the unit score: a price of 4.99
			// with a UnitScore of 10 gives 5 × 10 = 50.
			int vippoint = Mathf.CeilToInt(pdc.Price) * dscore.ConfigData.UnitScore;
			this.vipPointLabel.text = string.Format(Common.LocalizedStringForKey("+{0}", true), vippoint.toMPString());

			List<ObjectKeyCount> rewarddata = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(pdc.RewardId);
			// Rewards of type "decoration" fill the first slot and store _decorationId for the
			// preview button; any other type fills the second slot, and if several do, the last
			// one wins.
			foreach (ObjectKeyCount keycount in rewarddata) {
				ObjectConfig ornConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(keycount.Key);
				if (ornConfig.Type == "decoration") {
					this.reward1NameLabel.text = Common.LocalizedStringForKey(ornConfig.Title, true);
					this.reward1Icon.icon = ornConfig.FullUrl;
					DecorationConfig deconfig = DataHandler<DecorationDataHandler>.Instance.GetConfigData(ornConfig.Fid);
					string str = Common.LocalizedStringForKey("decorationeffectdesc", true);
					this.reward1CountLabel.text = str + string.Format("+ {0}",deconfig.ShowSpeedupRate);
					this._decorationId = ornConfig.Fid;
				} else {
					this._reward1 = ornConfig;
					this.reward2NameLabel.text = Common.LocalizedStringForKey(ornConfig.Title, true);
					this.reward2Icon.icon = ornConfig.FullShowUrl;

					this.reward2CountLabel.text = string.Format(Common.LocalizedStringForKey("X {0}", true), keycount.Count.toMPString());

					// Speed-up items hand their config to the dedicated icon node and switch the
					// controller page so that node is shown in place of the plain icon.
					if (ornConfig.Type == "speedUpProps") {
						CommonUI.SpeedUpPropsIconNode speedUp = this.speedUpPropsNode as CommonUI.SpeedUpPropsIconNode;
						speedUp.Config = ornConfig;
						this.type.selectedPage = "speedUpProps";
					} else {
						this.type.selectedPage = "normal";
					}

				}
			}

			ButtonUI.OrangeButton8 button = this.buyBtn as ButtonUI.OrangeButton8;
			Product product = SingletonData<IAPManager>.Instance.GetProduct(pdc.ProductIdentifier);
			// The localized store price is used once the store has loaded the product; otherwise a
			// dollar string is built from the config price.
			button.title = product.isNull() ? string.Format(Common.LocalizedStringForKey("$ {0}", true), pdc.Price) : product.metadata.localizedPriceString;

			// The struck-through price is worked back from the discount: a price of 4.99 with Off
			// 0.5 gives 4.99 / 0.5 = 9.98, shown as "9.98".
			float originalDollar = product.isNull() ? pdc.Price / (1 - config.Off) : (float)product.metadata.localizedPrice / (1 - config.Off);
			string originalCount = string.Format("{0:N2}", originalDollar);
			button.originalDollar.text = product.isNull() ? string.Format(Common.LocalizedStringForKey("$ {0}", true), originalCount) : originalCount;
			this.multipleLabel.text = string.Format(Common.LocalizedStringForKey("X{0}", true), config.Multiple);

		}

		private void buyProductEvent()
		{
			// A non-success code from the request is shown as an error popup and input stays
			// enabled; only a successful send blocks the window until a result notification
			// arrives.
			ServerErrorCode errorCode = DataHandler<GiftPackDataHandler>.Instance.WebCheckCanBuyPack(_data.Id);
			if (errorCode != ServerErrorCode.Success) {
				PopupManager.ProcessErrorCode(errorCode);
				return;
			}
			window.touchable = false;
		}

		private void previewDecorationEvent()
		{
			PreviewDecorationWindow window = new PreviewDecorationWindow(this._decorationId);
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}

		private void checkRew1InfoEvent()
		{
			CheckInfoWindow window = new CheckInfoWindow(this._reward1, "Yes");
			SingletonData<PopupManager>.Instance.ShowWindow(window);
		}

		private void RefreshTimeLabel(object param = null)
		{
			// RemainTime is read again on every tick; once it reaches zero or less, the owning
			// window is asked to reload its cells.
			this.eftTimeLabel.text = this._dateTimeFormatter.GetFormatString(this._data.RemainTime);
			if (this._data.RemainTime <= 0) {
				this.window.Reload ();
			}
		}

		/// <summary>
		/// Sends a "Test"/"iap" request for the given product id that goes around the store; its
		/// reply is handled by TestIapHandler.
		/// </summary>
		public void TestClaimReward(int productId)
		{
			string mtype = "Test";
			string subtype = "iap";
			WebSocketRequest request = WebSocketRequest.CreateRequest (mtype, subtype, TestIapHandler);
			request.SetParams("productId",productId);
			request.RequestStart();
		}

		private void TestIapHandler (HTTPRequest request, HTTPMessage response)
		{
			if (response.ErrorCode == ServerErrorCode.Success) {
				Dictionary<string, object> data = ObjectConvert.toDictionary (response.Data);
				// The "changeObject" dictionary in the reply holds the changed objects, which are
				// applied to the module manager.
				Dictionary<string, object> changeObjects = DictionaryConvert.dictionaryValue<string, object> (data, "changeObject");
				ConfigHandler<ModuleManager>.Instance.SetObjects (changeObjects);

				SingletonData<PopupManager>.Instance.PostNotification ("Success");
				ConfigHandler<ModuleManager>.Instance.SetObjects (changeObjects);
				int productId = DictionaryConvert.intValue (request.Params, "productId");
				ShopProductConfig productConfig = DataHandler<ShopDataHandler>.Instance.GetConfigData (productId);
				/* 充值成功时，触发通知 */
				NotificationCenter.Default.Post ("BuyProductResult", response, productConfig);
			}

		}

		public static DecorationPackCellNode CreateInstance()
		{
			// Creates the cell from the "BoostUI" package; the cast holds only when this class is
			// registered as the extension for that component.
			return (DecorationPackCellNode)UIPackage.CreateObject("BoostUI", "DecorationPackCellNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children are bound by their index in the package layout, so reordering the component
			// in the editor breaks these casts; indexes 3, 5, 18 and 19 are not bound.
			this.type = this.GetControllerAt(0);
			this.eft262Graph = (GGraph)this.GetChildAt(0);
			this.reward1DownEft = (GGraph)this.GetChildAt(1);
			this.reward2DownEft = (GGraph)this.GetChildAt(2);
			this.multipleLabel = (GTextField)this.GetChildAt(4);
			this.reward1Icon = (GLoader)this.GetChildAt(6);
			this.speedUpPropsNode = (GLabel)this.GetChildAt(7);
			this.reward2Icon = (GLoader)this.GetChildAt(8);
			this.reward1NameLabel = (GTextField)this.GetChildAt(9);
			this.reward2NameLabel = (GTextField)this.GetChildAt(10);
			this.reward2CountLabel = (GTextField)this.GetChildAt(11);
			this.infoBtn = (GButton)this.GetChildAt(12);
			this.buyBtn = (GButton)this.GetChildAt(13);
			this.reward1UpEft = (GGraph)this.GetChildAt(14);
			this.reward2UpEft = (GGraph)this.GetChildAt(15);
			this.vipLabel = (GTextField)this.GetChildAt(16);
			this.vipPointLabel = (GTextField)this.GetChildAt(17);
			this.endLabel = (GTextField)this.GetChildAt(20);
			this.eftTimeLabel = (GTextField)this.GetChildAt(21);
			this.reward1CountLabel = (GTextField)this.GetChildAt(22);
			this.btnAni = this.GetTransitionAt(0);
		}

	}
}
