/*
 * Offers the player a way to cover a shortfall of a resource; the controller code picks what is
 * sold. Code 0 sells a gold gift pack, code 1 a dollar shop product chosen by the missing amount,
 * and codes 2 to 4 fixed shop products. OnInit fills the button and tip text from configuration
 * and subscribes to four notifications. ConfirmEvent then starts a store purchase, a two-step
 * gift-pack check-then-buy, or a web shop purchase. The window stays untouchable while a request
 * is pending and becomes touchable again when a matching result or failure arrives.
 */
using System;
using ButtonUI;
using CommonUI;
using FairyGUI;
using GameHTTP;
using GameLib.NotificationCenter;
using GamePurchasing;
using Google.Protobuf.Collections;
using UnityEngine;
using UnityEngine.Purchasing;

public class ShortResourceAlertWindow : PopupWindow<ShortResourceAlertNode>
{
	/// <summary>
	/// Controller codes; OnInit also uses the value as the status page index.
	/// </summary>
	public const int gold = 0;

	public const int dollar = 1;

	public const int speedupFuseTicket = 2;

	public const int speedupProps2 = 3;

	public const int speedupProps4 = 4;

	private BaseUISource _uiSource;

	private int _controller;

	private long _shortCount;

	private AlertWindowOkEvent _okEvent;

	/// <summary>
	/// Set only for controller 0. For every other code it stays null, and the notification handlers
	/// check for that.
	/// </summary>
	private GiftPackData giftPackData { get; set; }

	/// <summary>
	/// Each OnInit branch for controllers 0 to 4 assigns this. The reward count, ConfirmEvent and
	/// the result handlers all read it, so the controller must be in that range.
	/// </summary>
	private ShopProductConfig productData { get; set; }

	public ShortResourceAlertWindow(int controller, long shortCount, AlertWindowOkEvent okEvent)
	{
		_controller = controller;
		_shortCount = shortCount;
		_okEvent = okEvent;
		_uiSource = new BaseUISource(true, "CommonUI");
		AddUISource(_uiSource);
		base.PackageName = "CommonUI";
		base.ResourceName = "ShortResourceAlertNode";
	}

	/// <summary>
	/// Unregisters all four notifications added in OnInit, so their handlers no longer reach this
	/// window after disposal.
	/// </summary>
	public override void Dispose()
	{
		_uiSource.RemovePackage();
		NotificationCenter.Default.RemoveRegister("BuyProductResult", this);
		NotificationCenter.Default.RemoveRegister("PurchaseFailed", this);
		NotificationCenter.Default.RemoveRegister("CheckCanBuyPackResult", this);
		NotificationCenter.Default.RemoveRegister("BuyPackResult", this);
		base.Dispose();
	}

	protected override void OnInit()
	{
		base.OnInit();
		_mainNode.status.selectedIndex = _controller;
		OrangeButton8 gButton = _mainNode.confirmBtn as OrangeButton8;
		if (_controller == 1)
		{
			// Picks the dollar product from the size of the shortfall.
			productData = DataHandler<ShopDataHandler>.Instance.GetConfigData("resourceDollar", _shortCount);
			gButton.status.selectedPage = "money";
			// Starts with the configured price. The store's localized price string replaces it
			// only when a product identifier exists and the store returns a product with a
			// non-empty price string.
			string text = $"$ {productData.Price}";
			if (!string.IsNullOrEmpty(productData.ProductIdentifier))
			{
				Product product = SingletonData<IAPManager>.Instance.GetProduct(productData.ProductIdentifier);
				if (!ObjectConvert.isNull(product) && !string.IsNullOrEmpty(product.metadata.localizedPriceString))
				{
					text = product.metadata.localizedPriceString;
				}
			}
			gButton.title = text;
			_mainNode.tipsLabel.text = string.Format(Common.LocalizedStringForKey("FOR ONLY {0}"), text);
		}
		else if (_controller == 0)
		{
			// The gift pack chosen for the missing gold; its product config supplies the cost and
			// reward ids.
			giftPackData = DataHandler<GiftPackDataHandler>.Instance.GetNeedGoldPack(_shortCount);
			productData = giftPackData.Config.ProductData;
			RepeatedField<ObjectKeyCount> costRepeatField = ConfigHandler<CostDataHandler>.Instance.GetCostRepeatField(productData.CostId);
			DateTimeFormatter dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 3);
			// An empty cost list marks the pack as free, and the tip then shows its refresh
			// period.
			if (costRepeatField.Count == 0)
			{
				gButton.status.selectedPage = "free";
				_mainNode.tipsLabel.text = string.Format(Common.LocalizedStringForKey("FOR FREE PER TIME"), dateTimeFormatter.GetFormatString(giftPackData.Config.RefreshTime));
			}
			else
			{
				gButton.status.selectedPage = "dollar";
				// Only the first cost entry is displayed.
				ObjectKeyCount objectKeyCount = costRepeatField[0];
				gButton.dollarCount.text = ObjectConvert.toString(objectKeyCount.Count);
				ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(objectKeyCount.Key);
				_mainNode.tipsLabel.text = string.Format(Common.LocalizedStringForKey("FOR ONLY {0} PER {1}"), string.Format("{0} {1}", ObjectConvert.toMPString(objectKeyCount.Count), Common.LocalizedStringForKey(objectConfig.Title)), dateTimeFormatter.GetFormatString(giftPackData.Config.RefreshTime));
			}
		}
		else if (_controller == 2)
		{
			// Controllers 2 and 3 show the same shop product; controller 4 uses a different one.
			productData = DataHandler<ShopDataHandler>.Instance.GetConfigData(401);
			gButton.status.selectedPage = "dollar";
			ObjectKeyCount firstCost = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(productData.CostId);
			gButton.dollarCount.text = ObjectConvert.toString(firstCost.Count);
			ObjectConfig objectConfig2 = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(firstCost.Key);
			_mainNode.tipsLabel.text = string.Format(Common.LocalizedStringForKey("FOR ONLY {0}"), $"{ObjectConvert.toMPString(firstCost.Count)} {Common.LocalizedStringForKey(objectConfig2.Title)}");
		}
		else if (_controller == 3)
		{
			productData = DataHandler<ShopDataHandler>.Instance.GetConfigData(401);
			gButton.status.selectedPage = "dollar";
			ObjectKeyCount firstCost2 = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(productData.CostId);
			gButton.dollarCount.text = ObjectConvert.toString(firstCost2.Count);
			ObjectConfig objectConfig3 = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(firstCost2.Key);
			_mainNode.tipsLabel.text = string.Format(Common.LocalizedStringForKey("FOR ONLY {0}"), $"{ObjectConvert.toMPString(firstCost2.Count)} {Common.LocalizedStringForKey(objectConfig3.Title)}");
		}
		else if (_controller == 4)
		{
			productData = DataHandler<ShopDataHandler>.Instance.GetConfigData(402);
			gButton.status.selectedPage = "dollar";
			ObjectKeyCount firstCost3 = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(productData.CostId);
			gButton.dollarCount.text = ObjectConvert.toString(firstCost3.Count);
			ObjectConfig objectConfig4 = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(firstCost3.Key);
			_mainNode.tipsLabel.text = string.Format(Common.LocalizedStringForKey("FOR ONLY {0}"), $"{ObjectConvert.toMPString(firstCost3.Count)} {Common.LocalizedStringForKey(objectConfig4.Title)}");
		}
		// The displayed amount is the first reward of whichever product the branch above selected.
		long count = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(productData.RewardId).Count;
		_mainNode.getCount.text = ObjectConvert.toMPString(count);
		_mainNode.confirmBtn.onClick.Add(ConfirmEvent);
		// These handlers receive results for purchases started anywhere, so each one checks that
		// the message belongs to this window's product or pack.
		NotificationCenter.Default.Register("BuyProductResult", this, delegate(NotificationMessage msg)
		{
			BuyProductResult(msg);
		});
		NotificationCenter.Default.Register("PurchaseFailed", this, delegate(NotificationMessage msg)
		{
			PurchaseFailed(msg);
		});
		// Second step of a gift-pack purchase. After a successful can-buy check for this pack, the
		// real buy request is sent, and the window stays locked until BuyPackResult arrives.
		NotificationCenter.Default.Register("CheckCanBuyPackResult", this, delegate(NotificationMessage msg)
		{
			if (!(giftPackData == null) && _controller == 0)
			{
				WebSocketRequest webSocketRequest = msg.Source as WebSocketRequest;
				int num = DictionaryConvert.intValue(webSocketRequest.Params, "giftPackId");
				if (num == giftPackData.Id)
				{
					WebSocketMessage webSocketMessage = msg.UserInfo as WebSocketMessage;
					if ((int)webSocketMessage.ErrorCode == 0)
					{
						ServerErrorCode errorCode = DataHandler<GiftPackDataHandler>.Instance.WebBuyPack(giftPackData.Id);
						if ((int)errorCode == 0)
						{
							touchable = false;
						}
						else
						{
							// If the buy request fails, the window is unlocked and ConfirmEvent is
							// passed to the error processing together with the cost id.
							touchable = true;
							PopupManager.ProcessErrorCode(errorCode, productData.CostId, ConfirmEvent);
						}
					}
					else
					{
						touchable = true;
					}
				}
			}
		});
		NotificationCenter.Default.Register("BuyPackResult", this, delegate(NotificationMessage msg)
		{
			WebSocketMessage webSocketMessage = msg.UserInfo as WebSocketMessage;
			WebSocketRequest webSocketRequest = msg.Source as WebSocketRequest;
			int num = DictionaryConvert.intValue(webSocketRequest.Params, "giftPackId");
			// Only results for this window's pack unlock it; a success then ends the same way as
			// any other purchase.
			if (!(giftPackData == null) && num == giftPackData.Id)
			{
				touchable = true;
				if ((int)webSocketMessage.ErrorCode == 0)
				{
					ProductBuySuccess();
				}
			}
		});
	}

	/// <summary>
	/// On closing a dollar (1) or gold (0) offer, raises the flag for the matching gift-pack popup,
	/// unless that popup was already shown or is already pending.
	/// </summary>
	protected override void CloseAndDispose()
	{
		if (_controller == 1)
		{
			bool hasToPopupBoostGiftPackWindow = SingletonData<PopupManager>.Instance.HasToPopupBoostGiftPackWindow;
			if (!SingletonData<PopupManager>.Instance.HadPopupBoostGiftPackWindow && !hasToPopupBoostGiftPackWindow)
			{
				SingletonData<PopupManager>.Instance.HasToPopupBoostGiftPackWindow = true;
			}
		}
		else if (_controller == 0)
		{
			bool hasToPopupDecorationGiftPackWindow = SingletonData<PopupManager>.Instance.HasToPopupDecorationGiftPackWindow;
			if (!SingletonData<PopupManager>.Instance.HadPopupDecorationGiftPackWindow && !hasToPopupDecorationGiftPackWindow)
			{
				SingletonData<PopupManager>.Instance.HasToPopupDecorationGiftPackWindow = true;
			}
		}
		base.CloseAndDispose();
	}

	/// <summary>
	/// Tries three purchase paths in order. A store product identifier takes precedence; otherwise
	/// a gold gift pack (controller 0) first goes through the server can-buy check; anything else
	/// is a direct web shop purchase. Each path that starts successfully locks the window until a
	/// result notification arrives.
	/// </summary>
	private void ConfirmEvent()
	{
		if (!string.IsNullOrEmpty(productData.ProductIdentifier))
		{
			bool flag = SingletonData<IAPManager>.Instance.PurchaseProduct(productData.ProductIdentifier);
			if (flag)
			{
				touchable = false;
			}
		}
		else if (_controller == 0)
		{
			ServerErrorCode errorCode = DataHandler<GiftPackDataHandler>.Instance.WebCheckCanBuyPack(giftPackData.Id);
			if ((int)errorCode != 0)
			{
				PopupManager.ProcessErrorCode(errorCode);
			}
			else
			{
				touchable = false;
			}
		}
		else
		{
			ServerErrorCode errorCode2 = DataHandler<ShopDataHandler>.Instance.WebBuyProduct(productData.ProductId);
			if ((int)errorCode2 == 0)
			{
				touchable = false;
			}
			else
			{
				PopupManager.ProcessErrorCode(errorCode2, productData.CostId, ConfirmEvent);
			}
		}
	}

	/// <summary>
	/// Unlocks the window on any result, but counts it as a success only when the message carries
	/// this window's product config.
	/// </summary>
	private void BuyProductResult(NotificationMessage msg)
	{
		touchable = true;
		ShopProductConfig shopProductConfig = msg.UserInfo as ShopProductConfig;
		if (!(shopProductConfig == null) && !(shopProductConfig != productData))
		{
			ProductBuySuccess();
		}
	}

	/// <summary>
	/// The caller's okEvent is handed to the thank-you alert, so it runs when the player confirms
	/// that alert rather than here.
	/// </summary>
	private void ProductBuySuccess()
	{
		SimpleAlertWindow window = new SimpleAlertWindow(Common.LocalizedStringForKey("THANK YOU"), Common.LocalizedStringForKey("BUY SUCCESS!"), _okEvent);
		SingletonData<PopupManager>.Instance.ShowWindow(window);
		CloseBtnEvent();
	}

	private void PurchaseFailed(NotificationMessage msg)
	{
		// The store product's definition id is parsed as an integer shop config id, so it can be
		// matched against this window's product.
		Product product = msg.Source as Product;
		if (!(product == null))
		{
			ShopProductConfig configData = DataHandler<ShopDataHandler>.Instance.GetConfigData(ObjectConvert.toInt(product.definition.id));
			if (!(configData != productData))
			{
				touchable = true;
				PurchaseFailureReason purchaseFailureReason = (PurchaseFailureReason)msg.UserInfo;
				// If purchasing is unavailable or the user cancelled, the window is just unlocked;
				// any other reason also shows a connection alert.
				if (purchaseFailureReason != PurchaseFailureReason.PurchasingUnavailable && purchaseFailureReason != PurchaseFailureReason.UserCancelled)
				{
					SimpleAlertWindow window = new SimpleAlertWindow(string.Empty, Common.LocalizedStringForKey("Cannot connect to iTunes Store, please try it later."));
					SingletonData<PopupManager>.Instance.ShowWindow(window);
				}
			}
		}
	}
}
