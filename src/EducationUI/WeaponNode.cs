/*
 * Builds the scrolling shop list for two tabs, decorations and the western shop, and drives
 * decoration purchases. Setting Tab or one of several notifications calls ReloadList, which
 * rebuilds the data, sets the item count and restores the saved scroll offset. ListItemProvider
 * and ListItemRenderer then fill slots by index: a leading node, a tips or refresh node, the data
 * rows and a trailing node. A tap on a decoration cell stores that cell in _buyDecorationNode and
 * starts a request with touch disabled; result notifications registered in Awake re-enable touch,
 * play the success effect and clear the stored cell.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using CommonUI;
using DG.Tweening;
using Spine.Unity;
using GameNotificationCenter = GameLib.NotificationCenter.NotificationCenter;
using GameNotificationMessage = GameLib.NotificationCenter.NotificationMessage;

namespace EducationUI
{
	/// <summary>
	/// WeaponNode.
	/// </summary>
	public class WeaponNode : GComponent
	{	
		private List<DecorationConfig> _allDecoration;
		private List<WestShopData> _westShopDatas;
		public WeaponTopBar weaponTopBar;
		/// <summary>
		/// Number of data rows. The list holds this plus three slots, and the trailing slot's index
		/// is _listCount + 2.
		/// </summary>
		private int _listCount;
		private WeaponNodeTab _tab;
		/// <summary>
		/// Scroll offset saved on scroll end and at the start of ReloadList, then reapplied at its
		/// end so a rebuild keeps the user's place.
		/// </summary>
		private float _originY;
		/// <summary>
		/// Heights of the slot 0 and slot 1 nodes, recorded when they render; playAllRefreshAni
		/// adds them to place its effect.
		/// </summary>
		private float _weaponNodeHeight;
		private float _weaponRefreshNodeHeight;
		/// <summary>
		/// Decoration cell whose purchase is pending. Result handlers act only when a notification
		/// matches its data, and it is cleared after the success effect or a failed store purchase.
		/// </summary>
		private DecorationShopCellNode _buyDecorationNode;

		#region UI_File
		public GList list;
		public GGraph forCode;
		public const string URL = "ui://i5c3g3lsvr9u5k";
		#endregion UI_File

		#region properties
		public WeaponNodeTab Tab
		{
			set
			{
				// Assigning the current tab again does nothing, so a reload happens only on a real
				// change.
				if( _tab == value) return;
				_tab = value;
				ReloadList();
			}
			get
			{
				return _tab;
			}
		}
		#endregion properties

		#region functions

		private void InitList()
		{
			// The provider picks a resource per index, so the two tabs can put different cell
			// types into the same list.
			this.list.itemProvider = ListItemProvider;
			this.list.itemRenderer = ListItemRenderer;
			this.list.scrollPane.onScrollEnd.Add(saveListPosY);
		}

		public void ReloadList()
		{
			// The offset is saved before the list is emptied, because shrinking the content can
			// move the scroll position.
			saveListPosY();

			// The list is cleared first, so a locked system leaves it empty.
			this.list.numItems = 0;
			if (_tab == WeaponNodeTab.Decoration)
			{
				bool isDecorationUnlock = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("decoration", null);
				if(isDecorationUnlock)
				{
					// Created lazily and then reused across reloads.
					if(ObjectConvert.isNull(this._allDecoration))
					{
						_allDecoration = new List<DecorationConfig>();
					}
					this._allDecoration.Clear();

					// In-app-purchase decorations go ahead of the regular ones only after guide
					// GuideType.wuziBuyHuawei is complete and is not the guide currently running.
					bool guideComplete = DataHandler<GuideDataHandler>.Instance.GetGuideComplete((int)GuideType.wuziBuyHuawei);
					if (guideComplete) {
						bool isGuiding = DataHandler<GuideDataHandler>.Instance.IsGuiding;
						GuideData currentGuideData = DataHandler<GuideDataHandler>.Instance.CurrentGuideData;
						if (!isGuiding || currentGuideData == null || currentGuideData.GuideConfig.Id != (int)GuideType.wuziBuyHuawei) {
							
							List<DecorationConfig> decorationIaps = DataHandler<DecorationDataHandler>.Instance.GetSellInShopIapDecoration ();
							foreach (DecorationConfig decoraIap in decorationIaps) {
								_allDecoration.Add(decoraIap);
							}
						}
					}

					List<DecorationConfig> decorations = DataHandler<DecorationDataHandler>.Instance.GetSellInShopDecorationList();
					// Sorts ascending by Status, then IsCostDollar, then UnlockLevel, then Id. For
					// two items with equal Status, the one with IsCostDollar false comes first,
					// because false compares lower than true.
					decorations.Sort((DecorationConfig x, DecorationConfig y) =>
						{
							int diff = x.Status.CompareTo(y.Status);
							if (diff == 0) 
							{
								diff = x.IsCostDollar.CompareTo(y.IsCostDollar);
								if (diff == 0)
								{
									diff = x.UnlockLevel.CompareTo(y.UnlockLevel);
									if(diff == 0)
									{
										diff = x.Id.CompareTo(y.Id);
									}
								}
							}
							return diff;
						});
					foreach ( DecorationConfig decoration in decorations ) 
					{
						_allDecoration.Add(decoration);
					}

					// For example, 2 IAP items and 6 regular items give 8, so numItems is 11, the
					// data slots are 2 to 9 and the trailing slot is 10.
					_listCount = _allDecoration.Count;

					// 额外index为0的node，index为1的tips，以及最后一个
					this.list.numItems = _listCount + 3;
				}
			}
			else
			{
				bool isWestShopUnlock = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("westShop", null);
				if(isWestShopUnlock)
				{
					
					// Posted on every western-shop reload, including reloads triggered by
					// notifications.
					GameNotificationCenter.Default.Post("GuideChangeToWestShopNotification", null, null, false);
					// Rendering indexes this list with index - 2 against the count stored on the
					// next line.
					_westShopDatas = DataHandler<WestShopDataHandler>.Instance.westShopDatas;

					_listCount = _westShopDatas.Count;
					// 额外index为0的node，index为1的tips，以及最后一个
					this.list.numItems = _listCount + 3;
				}
			}
			// The second argument is false, so the saved offset is applied without animation.
			this.list.scrollPane.SetPosY(_originY, false);
		}
			
		string ListItemProvider(int index)
		{
			// These index ranges must agree with ListItemRenderer and the count set in ReloadList:
			// slot 0 is the leading node, slot 1 the tips or refresh node, _listCount + 2 the
			// trailing node, and every slot between them a data cell.
			if (index == 0) 
			{
				return "ui://i5c3g3lsng5n5e";
			} else if (index == 1) 
			{
				return _tab == WeaponNodeTab.Decoration ? "ui://i5c3g3lslsasadimy" : "ui://i5c3g3lsk089adinb";
			} else if(index == _listCount + 2) 
			{
				return "ui://i5c3g3lsnxpeadidf";
			} else
			{
				return _tab == WeaponNodeTab.Decoration ? "ui://i5c3g3lslp6u3v" : "ui://i5c3g3lsm12aadina";
			}
		}

		void ListItemRenderer(int index, GObject obj)
		{
			if(index == 0) 
			{
				WeaponListExtraNode extraNode = obj as WeaponListExtraNode;
				// Recorded so playAllRefreshAni can find where the data rows begin.
				_weaponNodeHeight = extraNode.height;
			} else if(index == _listCount + 2) 
			{
				// The trailing slot needs no data.
				return;
			} else if (index == 1) 
			{
				if (_tab == WeaponNodeTab.Decoration)
				{
					ShopTipsNode tipsNode = obj as ShopTipsNode;
					tipsNode.title = Common.LocalizedStringForKey("tips: decoration", true);
				} else
				{
					WesternShopRefreshNode refreshNode = obj as WesternShopRefreshNode;
					_weaponRefreshNodeHeight = refreshNode.height;
				}
			} else
			{
				if(_tab == WeaponNodeTab.Decoration)
				{
					DecorationShopCellNode decorationNode = obj as DecorationShopCellNode;
					// Data slots are offset by the two leading nodes, so slot 2 shows
					// _allDecoration[0].
					decorationNode.ReloadData(_allDecoration[index-2]);
					// Removing before adding keeps a single subscription when the same cell object
					// is rendered again.
					decorationNode.OnBuyEvent -= buyDecorationEvent;
					decorationNode.OnBuyEvent += buyDecorationEvent;
				} else
				{
					WesternShopCellNode shopNode = obj as WesternShopCellNode;
					shopNode.ReloadData(_westShopDatas[index-2]);
				}
			}
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			// Awake runs after the base construction, which binds list, because InitList needs it.
			Awake();
		}

		/// <summary>
		/// Dispose this instance.
		/// </summary>
		public override void Dispose()
		{
			// Unregisters before the base dispose, while list and its scroll pane still exist.
			OnDestroy();
			base.Dispose();
		}

		/// <summary>
		/// Awake this instance.
		/// </summary>
		private void Awake()
		{
			this.InitList();
			// Unlocking either system can change what the current tab shows.
			GameNotificationCenter.Default.Register("UnlockSystemReloadData", this, delegate(GameNotificationMessage msg)
				{
					string systemName = ObjectConvert.toString(msg.Source, null);
					if (systemName == "decoration" || systemName == "westShop")
					{
						ReloadList();
					}
				});

			GameNotificationCenter.Default.Register("BuyDecorationResult", this, delegate(GameNotificationMessage msg)
				{
					// Restores the touch that doBuyDecoration disabled, whether or not the
					// purchase succeeded.
					this.touchable = true;
			
					GameHTTP.HTTPMessage httpMessage = msg.UserInfo as GameHTTP.HTTPMessage;

					// On a server error the pending cell is kept and nothing else happens.
					if (httpMessage.ErrorCode != ServerErrorCode.NO_ERROR)
					{	
						return;
					}

					// The effect reads the pending cell's icon and data, so it runs before the
					// list is rebuilt.
					this.playBuySuccessAni();

					this.ReloadList();
				});
			
			GameNotificationCenter.Default.Register("RefreshResult", this, delegate(GameNotificationMessage msg)
				{
					this.touchable = true;
				});

			// Handles a completed store purchase, but only when its ProductId matches the pending
			// cell.
			GameNotificationCenter.Default.Register("BuyProductResult", this, delegate(GameNotificationMessage msg)
				{		
					ShopProductConfig productConfig = msg.UserInfo as ShopProductConfig;
					if (productConfig == null)
					{	
						return;
					}

					if (!ObjectConvert.isNull(this._buyDecorationNode) && this._buyDecorationNode.decorationData.ProductId == productConfig.ProductId)
					{
						this.playBuySuccessAni();

						// Reloads only when the first reward maps to a decoration config with
						// CostId 0 that is shown in the shop; RewardId 0 skips this.
						if (productConfig.RewardId != 0)
						{
							ObjectKeyCount objectKeyCount = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(productConfig.RewardId);
							ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(objectKeyCount.Key);
							DecorationConfig decorationConfig = DataHandler<DecorationDataHandler>.Instance.GetConfigData(objectConfig.Fid);
							if (!ObjectConvert.isNull(decorationConfig) && decorationConfig.CostId == 0 && decorationConfig.IsShowInShop)
							{
								this.ReloadList();
							}
						}
					}
				});

			// Reply to the gift-pack check started in doBuyDecoration. The giftPackId read from
			// the request params (0 if absent) must match the pending decoration's pack; otherwise
			// the handler returns and leaves touch as it is.
			GameNotificationCenter.Default.Register("CheckCanBuyPackResult", this, delegate(GameNotificationMessage msg)
				{
					if (this._buyDecorationNode == null || this._buyDecorationNode.decorationData == null)
					{
						return;
					}
					DecorationConfig decorationConfig = this._buyDecorationNode.decorationData;

					GameHTTP.WebSocketRequest request = msg.Source as GameHTTP.WebSocketRequest;
					int giftPackID = DictionaryConvert.intValue(request.Params, "giftPackId", 0);
					if(decorationConfig.GiftPackId != giftPackID)
					{
						return;
					}

					GameHTTP.WebSocketMessage webSocketMsg = msg.UserInfo as GameHTTP.WebSocketMessage;
					// Only a successful check starts the store purchase, whose outcome arrives
					// later as BuyProductResult or PurchaseFailed.
					if (webSocketMsg.ErrorCode == ServerErrorCode.NO_ERROR)
					{	
						GiftPackConfig giftPackConfig = DataHandler<GiftPackDataHandler>.Instance.GetCacheConfig(giftPackID);
						BuglyAgent.PrintLogFormat(LogSeverity.LogInfo, "WeaponNode CheckCanBuyPackResult giftPackId: {0}, ProductIdentifier: {1}", giftPackConfig.Id, giftPackConfig.ProductData.ProductIdentifier);
						SingletonData<GamePurchasing.IAPManager>.Instance.PurchaseProduct(giftPackConfig.ProductData.ProductIdentifier);
					} 

					// Once the pack matches, touch is restored on both success and error.
					this.touchable = true;
				});

			GameNotificationCenter.Default.Register("PurchaseInitialized", this, delegate(GameNotificationMessage msg)
				{		
					ShopProductConfig productConfig = msg.UserInfo as ShopProductConfig;
					if (productConfig == null) 
					{	
						UnityEngine.Debug.Log ("Initialized successful!");
					}
					// The list reloads whether or not UserInfo carries a product config.
					this.ReloadList ();
				});

			GameNotificationCenter.Default.Register("PurchaseFailed", this, delegate(GameNotificationMessage msg)
				{	
					UnityEngine.Purchasing.Product product = msg.Source as UnityEngine.Purchasing.Product;
					if (product == null)
					{
						UnityEngine.Debug.Log ("Product is Null!!!");
						return;
					}

					if (!ObjectConvert.isNull (this._buyDecorationNode)) {
						// Store product ids are strings, so the pending ProductId is compared as
						// its decimal text; for example, 1001 matches "1001".
						if (this._buyDecorationNode.decorationData.ProductId.ToString() == product.definition.id) {

						UnityEngine.Purchasing.PurchaseFailureReason failureReason = (UnityEngine.Purchasing.PurchaseFailureReason)msg.UserInfo;
						// No alert appears when purchasing is unavailable or the user cancelled;
						// any other reason shows the connection alert.
						if (failureReason != UnityEngine.Purchasing.PurchaseFailureReason.PurchasingUnavailable && failureReason != UnityEngine.Purchasing.PurchaseFailureReason.UserCancelled)
						{	
							SimpleAlertWindow win = new SimpleAlertWindow(string.Empty, Common.LocalizedStringForKey("Cannot connect to iTunes Store, please try it later.", true));
							SingletonData<PopupManager>.Instance.ShowWindow(win);
						}
							// The pending cell is cleared for every failure reason on this
							// product.
							this._buyDecorationNode = null;
					}
				}
				});

			GameNotificationCenter.Default.Register("WestShopRefreshDataReload", this, delegate(GameNotificationMessage msg)
				{
					// On the western tab the refresh effect plays and the reload comes through it;
					// on the other tab the list reloads at once.
					if (this.Tab == WeaponNodeTab.WesternShop)
					{
						this.playAllRefreshAni();
					}
					else
					{
						this.ReloadList();
					}
				});
		}

		private void OnDestroy()
		{
			// Every registration made in Awake has a matching removal here, so a new notification
			// needs one too.
			list.scrollPane.onScrollEnd.Remove(saveListPosY);
			GameNotificationCenter.Default.RemoveRegister("BuyDecorationResult", this, null);
			GameNotificationCenter.Default.RemoveRegister("BuyProductResult", this, null);
			GameNotificationCenter.Default.RemoveRegister("PurchaseInitialized", this, null);
			GameNotificationCenter.Default.RemoveRegister("PurchaseFailed", this, null);
			GameNotificationCenter.Default.RemoveRegister("RefreshResult", this, null);
			GameNotificationCenter.Default.RemoveRegister("WestShopRefreshDataReload", this, null);
			GameNotificationCenter.Default.RemoveRegister("UnlockSystemReloadData", this, null);
			GameNotificationCenter.Default.RemoveRegister("CheckCanBuyPackResult", this, null);
		}

		public DecorationShopCellNode GetDecorationShopCellNode(int id)
		{
			DecorationShopCellNode node = null;
			// Scans only the children currently in list, so rows not instantiated are not found.
			// The last match wins, and the result is null when there is none.
			foreach (var item in list.GetChildren())
			{
				DecorationShopCellNode cellNode = item as DecorationShopCellNode;
				if (cellNode == null)
				{
					continue;
				}

				if(cellNode.decorationData == null)
				{
					continue;
				}

				if (cellNode.decorationData.Id == id)
				{
					node = cellNode;
				}
			}
			return node;
		}

		public WesternShopCellNode GetWestShopCellNode(int id)
		{
			WesternShopCellNode node = null;
			// Same scan as GetDecorationShopCellNode, matching on the western shop data Id.
			foreach (var item in list.GetChildren())
			{
				WesternShopCellNode cellNode = item as WesternShopCellNode;
				if (cellNode == null)
				{
					continue;
				}

				if(cellNode.westShopData == null)
				{
					continue;
				}

				if (cellNode.westShopData.Id == id)
				{
					node = cellNode;
				}
			}
			return node;
		}

		public WesternShopRefreshNode GetWestShopRefreshNode()
		{
			// Returns the first refresh node, or null when none is present, for example on the
			// decoration tab.
			foreach (var item in list.GetChildren())
			{
				WesternShopRefreshNode cellNode = item as WesternShopRefreshNode;
				if (!ObjectConvert.isNull(cellNode))
				{
					return cellNode;
				}
			}
			return null;
		}

		private void saveListPosY()
		{
			_originY = list.scrollPane.posY;
		}

		private void playAllRefreshAni()
		{
			SkeletonAnimation aniGraph = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_273", 2.0f, null);
			this.AddChild(aniGraph.graph);
			aniGraph.Skeleton.A = 0.7f;
			// Places the effect at the top of the data rows: heights 120 and 80 with a scroll
			// offset of 50 give y = 150.
			aniGraph.graph.xy = new Vector2(0, _weaponNodeHeight + _weaponRefreshNodeHeight - list.scrollPane.posY);
			aniGraph.runRemoveActionByAnimation("ui1", 0, false);
			// ReloadList is scheduled through FairyGUIAction.runDelayAction instead of being
			// called directly.
			FairyGUIAction.runDelayAction(this, 0.33f, ReloadList);
		}

		private void buyDecorationEvent(DecorationShopCellNode node)
		{
			// Taps are ignored while a request holds touch disabled, so _buyDecorationNode is not
			// replaced mid-purchase.
			if (!this.touchable)
			{
				return;
			}

			GameNotificationCenter.Default.Post("GuideInHideGesturesNotification", null, null, false);

			this._buyDecorationNode = node;

			this.doBuyDecoration();
		}

		private void doBuyDecoration()
		{
			if (this._buyDecorationNode == null || this._buyDecorationNode.decorationData == null)
			{
				return;
			}

			ServerErrorCode error = ServerErrorCode.NO_ERROR;

			DecorationConfig decoration = this._buyDecorationNode.decorationData;
			// A non-zero ProductId goes through the gift-pack check and the store; zero buys with
			// the in-game cost.
			if (decoration.ProductId != 0)
			{
				GiftPackConfig giftPack = DataHandler<GiftPackDataHandler>.Instance.GetCacheConfig(decoration.GiftPackId);

				//检测是否能购买
				error = DataHandler<GiftPackDataHandler>.Instance.WebCheckCanBuyPack(decoration.GiftPackId);
				// On a check error the error is shown and touch stays enabled; otherwise touch
				// stays off until CheckCanBuyPackResult.
				if (error != ServerErrorCode.NO_ERROR)
				{
					PopupManager.ProcessErrorCode(error, 0, null);
				}
				else
				{	
					this.touchable = false;
				}
			}
			else
			{
				// Buys a quantity of 1.
				error = DataHandler<DecorationDataHandler>.Instance.WebBuyDecoration(decoration.Id, 1);
				if (error != ServerErrorCode.NO_ERROR)
				{
					// Passes the cost count and doBuyDecoration as the callback, so the purchase
					// can be retried with the same pending cell.
					PopupManager.ProcessErrorCodeForLackCount(error, decoration.CostConfig.Count, doBuyDecoration);
				}
				else
				{	
					// Touch stays disabled until BuyDecorationResult arrives.
					this.touchable = false;
				}
			}
		}

		private void playBuySuccessAni()
		{
			if (this._buyDecorationNode == null || this._buyDecorationNode.decorationData == null)
			{
				return;
			}
			// When the fly animation completes, it posts the guide step for the decoration buy
			// button.
			EducationNode.educationNode.BuyObjectAnimation(this._buyDecorationNode.decorationIconNode, this._buyDecorationNode.decorationData.GetObjectData, 0.8f ,0.4f, false, delegate() 
				{
					GameNotificationCenter.Default.Post("GuideStepInTouchDecorationBuyButtonNotification", null, null, false);
				});

			GameSoundManager.playSFX(CommonDefine.BuyProductSFX, 1.0f);

			// Clearing the cell means later notifications for this purchase no longer match.
			this._buyDecorationNode = null;
		}
		#endregion functions

		/// <summary>
		/// Create a new WeaponNode
		/// </summary>
		public static WeaponNode CreateInstance()
		{
			return (WeaponNode)UIPackage.CreateObject("EducationUI", "WeaponNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Children are bound by position, so their order must match the package component.
			this.list = (GList)this.GetChildAt(0);
			this.forCode = (GGraph)this.GetChildAt(1);
		}
	}
}
