/*
 * Shows one slot of the western shop and lets the player buy it with a resource cost or by
 * watching an ad. ReloadData binds a WestShopData, choosing the sold-out or buyable page, setting
 * the price and filling reward details for each reward type through reloadRewardData. Clicks go to
 * buyButtonEvent or buyButtonWithAdsEvent, and both end in BuyEvent, which calls WebBuy. A
 * "BuyResult" notification then plays the reward effect and binds the same data again. Awake
 * registers the notifications and OnDestroy removes them during Dispose, so each cell must be
 * disposed or it keeps reacting. SeeAdWestShopDataId, shared through WestShopDataHandler, marks
 * which cell an ad result belongs to.
 */
namespace EducationUI
{
	public class WesternShopCellNode : FairyGUI.GComponent
    {
        /// <summary>
        /// Page names of the status controller. ReloadData only ever selects buyable or sellout,
        /// while reloadCost also treats locked as purchasable.
        /// </summary>
        private const string buyable = "buyable";
        private const string sellout = "sellout";
        private const string locked = "locked";
        private const string preview = "preview";
        /// <summary>
        /// Copied from the bound data in ReloadData. It stays 0 until then, and reloadCost reads 0
        /// as "nothing bound" and does nothing.
        /// </summary>
        private int _costId = 0;

        /// <summary>
        /// The bound slot. It is null until ReloadData runs, and the click and result handlers
        /// return early while it is null.
        /// </summary>
        public WestShopData westShopData;

        /// <summary>
        /// Object config of the first reward, set in ReloadData. Its Type string chooses the buy
        /// effect, the storage-full popup and the detail layout.
        /// </summary>
        private ObjectConfig _rewardObj;
        // 图标组件
        private CommonUI.CommonInfoNode _iconNode;


        // 类型控制器
        public FairyGUI.Controller type;
        // 状态控制器
        public FairyGUI.Controller status;
        // 是否有广告控制器
        public FairyGUI.Controller hadAdStatus;
        // 背景图
        public FairyGUI.GLoader background;
        // 图标组件
        public FairyGUI.GComponent iconNode;
        // 突出框
        public FairyGUI.GImage bg;
        // 食物效果标签
        public FairyGUI.GTextField foodAttributeLabel;
        // 技能描述内容
        public FairyGUI.GTextField infoDescLabel;
        // 效果栏
        public FairyGUI.GLabel productInfoNode;
        // 星级列表栏
        public FairyGUI.GComponent startGradeNode;
        // 技能节点
        public BattlePrepareHeroSkillNode skillInfo;
        // 武器装备工头属性信息栏
        public ProductInfoListNode attributeInfo;
        // 武器装备技能详情
        public WesternEquipDecNode equipDecNode;
        // 武器装备列表数量
        public FairyGUI.GTextField rewardCountLabel;
        // 武器装备名称
        public FairyGUI.GTextField nameLabel;
        // 购买按钮
        public BuyWeaponButton buyButton;
        // 广告按钮
        public WestShopCellAdBtn adsBtn;
        // 出售标签
        public FairyGUI.GTextField selloutLabel;

        public const string URL = "ui://i5c3g3lsm12aadina";

        public static WesternShopCellNode CreateInstance()
        {
            // The cast works only if the package item is created as this class.
            return (WesternShopCellNode)FairyGUI.UIPackage.CreateObject("EducationUI", "WesternShopCellNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers and children are fetched by index, so these numbers must match the
            // component's order in the UI package. Reordering children in the editor gives invalid
            // casts or the wrong nodes.
            type = GetControllerAt(0);
            status = GetControllerAt(1);
            hadAdStatus = GetControllerAt(2);
            background = (FairyGUI.GLoader)GetChildAt(0);
            iconNode = (FairyGUI.GComponent)GetChildAt(1);
            bg = (FairyGUI.GImage)GetChildAt(5);
            foodAttributeLabel = (FairyGUI.GTextField)GetChildAt(6);
            infoDescLabel = (FairyGUI.GTextField)GetChildAt(7);
            productInfoNode = (FairyGUI.GLabel)GetChildAt(8);
            startGradeNode = (FairyGUI.GComponent)GetChildAt(9);
            skillInfo = (BattlePrepareHeroSkillNode)GetChildAt(10);
            attributeInfo = (ProductInfoListNode)GetChildAt(11);
            equipDecNode = (WesternEquipDecNode)GetChildAt(12);
            rewardCountLabel = (FairyGUI.GTextField)GetChildAt(13);
            nameLabel = (FairyGUI.GTextField)GetChildAt(15);
            buyButton = (BuyWeaponButton)GetChildAt(18);
            adsBtn = (WestShopCellAdBtn)GetChildAt(19);
            selloutLabel = (FairyGUI.GTextField)GetChildAt(21);
        }

        /// <summary>
        /// Awake runs after the base construction, which fills the child fields that Awake uses.
        /// </summary>
        public override void ConstructFromResource() {
            base.ConstructFromResource();

            Awake();
        }

        /// <summary>
        /// Notifications are removed before the base dispose, so no handler runs on a disposed
        /// component.
        /// </summary>
        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }

        private void Awake()
        {
			// The format is edited and then assigned back so the label takes the new size. German
			// and French get 50, and every other language gets 65.
			FairyGUI.TextFormat format = infoDescLabel.textFormat;
            if (Common.GetCurrentLanguage() == "de" || Common.GetCurrentLanguage() == "fr")
            {
                format.size = 50;
            }
            else
            {
                format.size = 65;
            }
            infoDescLabel.textFormat = format;
            // ReloadData and reloadRewardData use _iconNode without a null check, so the child
            // must really be a CommonInfoNode.
            _iconNode = iconNode as CommonUI.CommonInfoNode;
            buyButton.onClick.Add(buyButtonEvent);
            adsBtn.onClick.Add(buyButtonWithAdsEvent);
            // Resource amounts changed, so the enough or notEnough state of the price button is
            // recomputed.
            GameLib.NotificationCenter.NotificationCenter.Default.Register("ResourceDataReload", this, (msg) =>
            {
                reloadCost();
            });
            // Every registered cell receives each buy result, and BuyResultEvent filters by
            // slotId.
            GameLib.NotificationCenter.NotificationCenter.Default.Register("BuyResult", this, (msg) =>
            {
                GameHTTP.WebSocketRequest request = msg.Source as GameHTTP.WebSocketRequest;
                GameHTTP.HTTPMessage response = msg.UserInfo as GameHTTP.HTTPMessage;
                BuyResultEvent(request,response);
            });
            

            
            // Every cell receives this. Only the cell whose Id matches SeeAdWestShopDataId buys,
            // so one watched ad buys only the slot that started it. All cells refresh their ad
            // button either way.
            GameLib.NotificationCenter.NotificationCenter.Default.Register("PlayAdResult", this, (msg) => {
                bool isSucc = ObjectConvert.toBool(msg.UserInfo, false);
                if(isSucc && GetIsWestShopData()) {
                    buyWithAdsEvent();
                }
                ReloadAdBtn();
            });
            GameLib.NotificationCenter.NotificationCenter.Default.Register("PlayAdOut", this, (msg) => {
                ReloadAdBtn();
            });
            GameLib.NotificationCenter.NotificationCenter.Default.Register("VipDataReload", this, (msg) => {
                ReloadAdBtn();
            });
            GameLib.NotificationCenter.NotificationCenter.Default.Register("AdModuleDataReload", this, a => {
                ReloadAdBtn();
            });

            // Only a button waiting on the "loading" page needs updating when an ad request
            // answers.
            GameLib.NotificationCenter.NotificationCenter.Default.Register("RequestAdResult", this, (msg) => {
                if(adsBtn.status.selectedPage == "loading") {
                    ReloadAdBtn();
                }
            });
        }

        // 获取是否当前卡片
        private bool GetIsWestShopData() {
            // Matches the id that buyButtonWithAdsEvent stores before an ad starts.
            return westShopData != null && westShopData.Id == DataHandler<WestShopDataHandler>.Instance.SeeAdWestShopDataId;
        }

        // 购买结果
        private void BuyResultEvent(GameHTTP.WebSocketRequest request, GameHTTP.HTTPMessage response)
        {
            // Results that arrive before any data is bound are ignored.
            if(ObjectConvert.isNull(westShopData) || ObjectConvert.isNull(_rewardObj))
            {
                return;
            }
            if (response.ErrorCode == ServerErrorCode.NO_ERROR)
            {

                // A missing slotId reads as 0, and 0 matches no bound slot unless a slot really
                // has Id 0.
                int wId = DictionaryConvert.intValue(request.Params, "slotId",0);
                if(wId == westShopData.Id)
                {
	                // 工头特殊处理
	                if (_rewardObj.Type == "foreman")
	                {
		                // The window shows the foreman with the highest id held by
		                // ForemanDataHandler.
		                ForemanData foremanData = DataHandler<ForemanDataHandler>.Instance.GetMaxIdForemanData();
		                if (foremanData != null)
		                {
			                GetForemanWindow foremanWindow = new GetForemanWindow(foremanData, true);
			                SingletonData<PopupManager>.Instance.ShowWindow(foremanWindow);
		                }
	                }
	                else if (_rewardObj.Type == "cowboyPiece" || _rewardObj.Type == "cowboyPackage")
	                {
		                // Cowboy pieces and packages use their own effect. Armor and weapons use
		                // the generic object effect, and other types get none.
		                EducationNode.educationNode.BuyCowboyPieceAnimation(iconNode, _rewardObj);
	                }
	                else if (_rewardObj.Type == "armor" || _rewardObj.Type == "weapon")
	                {
		                EducationNode.educationNode.BuyObjectAnimation(iconNode, _rewardObj);
	                }
	                // The sound plays on each successful buy of this slot, including reward types
	                // that have no effect.
	                GameSoundManager.playSFX(CommonDefine.BuyProductSFX);
                    // 刷新
                    ReloadData(westShopData);
                }
            }
            else if (DictionaryConvert.intValue(request.Params, "slotId", 0) == westShopData.Id)
            {
                // A failed buy binds the data again, and that restores touchable, which BuyEvent
                // turned off.
                ReloadData(westShopData);
            }
        }

        private void OnDestroy()
        {
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("ResourceDataReload", this);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("BuyResult", this);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("PlayAdResult", this);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("PlayAdOut", this);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("VipDataReload", this);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("AdModuleDataReload", this);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("RequestAdResult", this);
        }

        // 刷新
        public void ReloadData(WestShopData data)
        {
            westShopData = data;
            // The net result is that only slots not yet bought accept touches. A sold-out cell
            // ignores clicks entirely.
            touchable = false;
            status.selectedPage = data.Bought ? sellout : buyable;
			touchable = !data.Bought;
            // The button's own controller uses the string pages "true" and "false".
            buyButton.buyable.selectedPage = data.Bought ? "false" : "true";
            _costId = data.CostId;
            // Only the first cost entry is shown. Its key gives the price icon and its count the
            // label text.
            ObjectKeyCount costConfig = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(_costId);
            buyButton.icon = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(costConfig.Key).FullUrl;
            buyButton.title = ObjectConvert.toMPString(costConfig.Count);

            // 广告按钮
            bool isBuyAd = DataHandler<WestShopDataHandler>.Instance.GetCanBuyByAds(data.Id, data.BackupObjectId);
            // "YES" only when the handler allows an ad buy for this slot and its backup object and
            // the slot is not bought. While "NO", ReloadAdBtn and the ad click do nothing.
            hadAdStatus.selectedPage = isBuyAd && !data.Bought ? "YES" : "NO";

            // This must follow the status page assignment, because reloadCost reads that page.
            reloadCost();

            // Only the first reward entry is displayed.
            ObjectKeyCount rewardConfig = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(data.RewardId);
            _rewardObj = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(rewardConfig.Key);

            // The reward Type string is used directly as a page name on two controllers, so each
            // reward type needs a page of the same name in both.
            _iconNode.type.selectedPage = _rewardObj.Type;
            nameLabel.text = Common.LocalizedStringForKey(_rewardObj.Title);
            infoDescLabel.text = Common.LocalizedStringForKey(_rewardObj.Desc);
            _iconNode.resourceNode.reload(rewardConfig);
            type.selectedPage = _rewardObj.Type;
            rewardCountLabel.text = ObjectConvert.toMPString(rewardConfig.Count);

            // reloadRewardData may replace nameLabel and infoDescLabel for graded cowboy pieces
            // and speed-up props, so it must run after the generic texts above.
            reloadRewardData(rewardConfig);

            // 广告按钮
            ReloadAdBtn();
        }

        // 刷新价格
        private void reloadCost()
        {
            if(_costId == 0)
            {
                return;
            }
			// Purchasable pages check affordability. Sold-out cells always show "enough", so a
			// not-enough state never appears on them.
			if(status.selectedPage == buyable || status.selectedPage == locked)
            {
                // CheckEnough returns NO_ERROR when the player holds the full cost.
                ServerErrorCode errorCode = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(_costId);
                buyButton.resourceEnough.selectedPage = errorCode == ServerErrorCode.NO_ERROR ? "enough" : "notEnough";
			} else
            {
                buyButton.resourceEnough.selectedPage = "enough";
            }
        }

        // 购买
        private void buyButtonEvent()
        {
            // Clicks before any data is bound do nothing.
            if(ObjectConvert.isNull(westShopData))
            {
                return;
            }
            ObjectKeyCount costConfig = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(_costId);
            // Paying with dollars needs a confirmation first. BuyEvent runs only on confirm, and
            // cancel only logs.
            if(costConfig.Key == "resourceDollar")
            {
                // 弹框提示
                CommonUI.SimpleAlertWindow alertWindow = new CommonUI.SimpleAlertWindow(string.Empty, Common.LocalizedStringForKey("confirm use dollar buy product from westShop"), () => {
                    BuyEvent();
                },()=> {
                    UnityEngine.Debug.Log("cancel buy");
                });
                SingletonData<PopupManager>.Instance.ShowWindow(alertWindow);
            }
            else
            {
                BuyEvent();
            }
        }

        // 购买
        private void BuyEvent(bool buyAds = false)
        {
            if (ObjectConvert.isNull(westShopData))
            {
                return;
            }
            // WebBuy returns an error code at once. On NO_ERROR the cell waits for the BuyResult
            // notification to finish the purchase.
            ServerErrorCode errorCode = DataHandler<WestShopDataHandler>.Instance.WebBuy(westShopData.Id, _costId, _rewardObj, buyAds);
            // When storage is full, armor and weapons offer a jump to the backpack, and every
            // other type offers the depot.
            if (errorCode == ServerErrorCode.STORAGE_REACH_LIMIT)// 满仓
            {
                string title = string.Empty;
                string desc = string.Empty;
                // This default is replaced in every branch below.
                string closeBtnTitle = Common.LocalizedStringForKey("move to bag");
                if (_rewardObj.Type == "armor")
                {
                    closeBtnTitle = Common.LocalizedStringForKey("move to bag");
                    title = Common.LocalizedStringForKey("armor full title");
                    desc = Common.LocalizedStringForKey("armor full tips");
                    CommonUI.AlertSurePopupWindow alertWindow = new CommonUI.AlertSurePopupWindow(title, desc, closeBtnTitle, true, toBagEvent);
                    SingletonData<PopupManager>.Instance.ShowWindow(alertWindow);
                } else if (_rewardObj.Type == "weapon")
                {
                    closeBtnTitle = Common.LocalizedStringForKey("move to bag");
                    title = Common.LocalizedStringForKey("weapon full title");
                    desc = Common.LocalizedStringForKey("weapon full tips");
                    CommonUI.AlertSurePopupWindow alertWindow = new CommonUI.AlertSurePopupWindow(title, desc, closeBtnTitle,true, toBagEvent);
                    SingletonData<PopupManager>.Instance.ShowWindow(alertWindow);
                } else
                {
                    closeBtnTitle = Common.LocalizedStringForKey("move to depot");
                    title = Common.LocalizedStringForKey("product full title"); 
                    desc = Common.LocalizedStringForKey("product full tips");
                    CommonUI.AlertSurePopupWindow alertWindow = new CommonUI.AlertSurePopupWindow(title, desc, closeBtnTitle, true, toDepotEvent);
                    SingletonData<PopupManager>.Instance.ShowWindow(alertWindow);
                }
               
            }
            else if (errorCode != ServerErrorCode.NO_ERROR)
            {
                // Any other error looks up the cost resource and how much of it is missing. It
                // passes buyButtonEvent as the retry action, so a dollar purchase asks for
                // confirmation again.
                ObjectKeyCount costConfig = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(_costId);
                long needCount = costConfig.Count;
                int resourceFid = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(costConfig.Key).Fid;
                long lackCount = DataHandler<ResourceDataHandler>.Instance.GetLackCount(resourceFid, needCount);
                PopupManager.ProcessErrorCodeForLackCount(errorCode, lackCount, buyButtonEvent);
            }
            else
            {
                // Touches stay blocked until BuyResult calls ReloadData, either for success or for
                // failure.
                touchable = false;
            }
        }

        // 广告购买
        private void buyButtonWithAdsEvent()
        {
            if (ObjectConvert.isNull(westShopData))
            {
                return;
            }
            // Cells without an ad option ignore clicks on the ad button.
            if(hadAdStatus.selectedPage == "NO") {
                return;
            }

            // The id is stored before any ad plays, so the PlayAdResult handler can find this cell
            // later.
            DataHandler<WestShopDataHandler>.Instance.SeeAdWestShopDataId = westShopData.Id;
            // Privilege 1 together with vipCanSkipAd lets the player buy without watching the
            // video.
            bool hasAuthority = DataHandler<VipDataHandler>.Instance.GetVipScoreData().getPrivilege(1);
            if (hasAuthority && DataHandler<AdModuleDataHandler>.Instance.vipCanSkipAd)
            {
                // For example, a limit of 5 with 4 skips already used gives 5 - 4 = 1. The player
                // is then asked to confirm the last skip, and buyWithAdsEvent runs on confirm.
                if(DataHandler<AdModuleDataHandler>.Instance.VipSkipLimitCount - DataHandler<AdModuleDataHandler>.Instance.VipAlreadySkipAdTotalCount == 1) {
                    CommonUI.SimpleAlertWindow alertWindow = new CommonUI.SimpleAlertWindow(string.Empty, Common.LocalizedStringForKey("vipWatchLastTimeTips"), buyWithAdsEvent);
                    SingletonData<PopupManager>.Instance.ShowWindow(alertWindow);
                } else {
                    buyWithAdsEvent();
                }
                
            }
            else
            {
                // Without the skip, only the video starts here. The buy happens in the
                // PlayAdResult handler once the ad reports success.
                SingletonData<AdsManager>.Instance.ShowVideoAd();
            }
        }

        // 广告购买
        private void buyWithAdsEvent()
        {
            if (ObjectConvert.isNull(westShopData))
            {
                return;
            }
           
            // buyAds true tells WebBuy this purchase is paid with an ad and not with the cost.
            BuyEvent(true);
        }

        private void ReloadAdBtn()
        {
            // Nothing to update for cells that have no ad option.
            if(hadAdStatus.selectedPage == "NO") {
                return;
            }
            // The page is "vip" when the video can be skipped. Otherwise it is "normal" when an ad
            // is loaded, or "loading" after scheduling a request. The RequestAdResult handler
            // refreshes it later.
            bool hasAuthority = DataHandler<VipDataHandler>.Instance.GetVipScoreData().getPrivilege(1);
            if (hasAuthority && DataHandler<AdModuleDataHandler>.Instance.vipCanSkipAd)
            {
                adsBtn.status.selectedPage = "vip";
            }
            else
            {
                adsBtn.status.selectedPage = SingletonData<AdsManager>.Instance.HasVideoAd ? "normal" : "loading";
                if (!SingletonData<AdsManager>.Instance.HasVideoAd)
                {
                    SingletonData<AdsManager>.Instance.ScheduleRequestVideoAd();
                }
            }
        }

        // 跳转背包
        private void toBagEvent()
        {
            if(ObjectConvert.isNull(_rewardObj))
            {
                return;
            }
            // The weapon type opens the backpack with showType 4, and every other type with 5.
            // Only the armor and weapon storage-full popups call this.
            int showType = (_rewardObj.Type == "weapon") ? 4 : 5;
            BackpackWindow wBackpackWindow = new BackpackWindow(showType);
            SingletonData<PopupManager>.Instance.ShowWindow(wBackpackWindow);
        }

        // 跳转仓库
        private void toDepotEvent()
        {
            // showType 3 is the value this cell passes when opening storage for non-equipment
            // rewards.
            int showType = 3;
            StorageWindow wBackpackWindow = new StorageWindow(showType);
            SingletonData<PopupManager>.Instance.ShowWindow(wBackpackWindow);
        }

        private void reloadRewardData(ObjectKeyCount rewardConfig)
        {
            // The config is looked up again from the key, so this method depends only on its
            // argument and not on _rewardObj.
            ObjectConfig objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(rewardConfig.Key);
            _iconNode.Reload(rewardConfig);
            // The pack star overlay on the icon is hidden for every reward. Cowboy packages show
            // their grade range in startGradeNode instead.
            _iconNode.resourceNode.packStarNode.visible = false;
            if (objectConfig.Type == "weapon")
            {
                WeaponConfig weaponConfig = DataHandler<WeaponDataHandler>.Instance.GetConfigData(objectConfig.Fid);
                // Weapons show their damage and armor shows its health, each as "+ value" beside
                // the matching icon.
                productInfoNode.icon = "ui://CommonUI/DamageIcon";
                productInfoNode.text = string.Format("+ {0}", weaponConfig.GetShowDamage());
                // The skill section switches between the "YES" and "NO" pages depending on whether
                // the item has a skill, with the description at the item's skill level.
                if (weaponConfig.SkillConfig != null)
                {
                    equipDecNode.hadSkill.selectedPage = "YES";
                    equipDecNode.skillIcon.url = weaponConfig.SkillConfig.ShowIconUrl;
                    equipDecNode.skillDescLabelNode.SetDesc(weaponConfig.SkillConfig.GetShowDescLevelStr(weaponConfig.SkillLevel));
                }
                else
                {
                    equipDecNode.hadSkill.selectedPage = "NO";
                }
            }
            else if (objectConfig.Type == "armor")
            {
                ArmorConfig armorConfig = DataHandler<ArmorDataHandler>.Instance.GetConfigData(objectConfig.Fid);
                productInfoNode.icon = "ui://CommonUI/HealthIcon";
                productInfoNode.text = string.Format("+ {0}", armorConfig.GetShowHealth());
                if (armorConfig.SkillConfig != null)
                {
                    equipDecNode.hadSkill.selectedPage = "YES";
                    equipDecNode.skillIcon.url = armorConfig.SkillConfig.ShowIconUrl;
                    equipDecNode.skillDescLabelNode.SetDesc(armorConfig.SkillConfig.GetShowDescLevelStr(armorConfig.SkillLevel));
                }
                else
                {
                    equipDecNode.hadSkill.selectedPage = "NO";
                }
            }
            else if (objectConfig.Type == "food")
            {
                FoodConfig foodConfig = DataHandler<FoodDataHandler>.Instance.GetConfigData(objectConfig.Fid);
                // The experience text is written only when Exp is positive.
                if (foodConfig.Exp > 0)
                {
                    // The localized template fills its {0} with the formatted Exp value.
                    foodAttributeLabel.text = string.Format(Common.LocalizedStringForKey("EXP [color=#BEFF00]{0}[/color]"), ObjectConvert.toMPString(foodConfig.Exp));
                }
            }
            else if (objectConfig.Type == "cowboyPiece")
            {
                CowboyPieceConfig config = DataHandler<CowboyPieceDataHandler>.Instance.GetCacheConfig(objectConfig.Fid);
                // Graded cowboy pieces replace the generic title and description with their own
                // display texts.
                if(config != null && config.IsGradePiece)
                {
                    nameLabel.text = config.ShowName;
                    infoDescLabel.text = config.ShowDesc;
                }


            }
            else if (objectConfig.Type == "foreman")
            {
                ForemanConfig foremanConfig = DataHandler<ForemanDataHandler>.Instance.GetConfigData(objectConfig.Fid);

                // These casts assume each child of attributeInfo is a ProductSmallInfoNode.
                CommonUI.ProductSmallInfoNode healthProductInfoNode = attributeInfo.healthProductInfo as CommonUI.ProductSmallInfoNode;
                CommonUI.ProductSmallInfoNode damageProductInfoNode = attributeInfo.damageProductInfo as CommonUI.ProductSmallInfoNode;
                CommonUI.ProductSmallInfoNode icetimeProductInfoNode = attributeInfo.icetimeProductInfo as CommonUI.ProductSmallInfoNode;
                CommonUI.ProductSmallInfoNode numProductInfoNode = attributeInfo.numProductInfo as CommonUI.ProductSmallInfoNode;

                healthProductInfoNode.icon = "ui://CommonUI/HealthIcon";
                damageProductInfoNode.icon = "ui://CommonUI/DamageIcon";
                icetimeProductInfoNode.icon = "ui://CommonUI/BulletFillTimeIcon";
                numProductInfoNode.icon = "ui://CommonUI/BulletCountIcon";

                healthProductInfoNode.title = ObjectConvert.toMPString(foremanConfig.Health);
                damageProductInfoNode.title = ObjectConvert.toMPString(foremanConfig.Damage);
                // Fill time gets a " s" suffix, while the other values are shown as plain
                // formatted numbers.
                icetimeProductInfoNode.title = ObjectConvert.toMPString(foremanConfig.FillTime) + " s";
                numProductInfoNode.title = ObjectConvert.toMPString(foremanConfig.BulletCount);

                // The hero skill node shows an icon and name only when the foreman has a skill.
                if(foremanConfig.HadSkill)
                {
                    skillInfo.hadSkill.selectedPage = "YES";
                    HeroSkillConfig skillConfig = foremanConfig.HeroSkillData;
                    skillInfo.skillIcon.url = skillConfig.IconUrl;
                    skillInfo.skillName.text = skillConfig.SkillNameDesc;
                }
                else
                {
                    skillInfo.hadSkill.selectedPage = "NO";
                }

            }
            else if (objectConfig.Type == "cowboyPackage")
            {
                CowboyPackageConfig cowboyPackageConfig = DataHandler<CowboyPackageDataHandler>.Instance.GetConfigData(objectConfig.Fid);
                int minGrade = cowboyPackageConfig.MinGrade;
                int maxGrade = cowboyPackageConfig.MaxGrade;
                CommonUI.ProductStarNode productStarNode = startGradeNode as CommonUI.ProductStarNode;
                // The star node draws the range from the package's minimum grade to its maximum
                // grade.
                productStarNode.reload(minGrade, maxGrade);
            } else if(objectConfig.Type == "speedUpProps") {
                SpeedUpPropsConfig speedUpPropsConfig = DataHandler<SpeedUpPropsDataHandler>.Instance.GetCacheConfig(objectConfig.Fid);
                // The object's Desc key serves as a format template, with the rate as {0} and the
                // effect time as {1}.
                infoDescLabel.text = string.Format(Common.LocalizedStringForKey(objectConfig.Desc), speedUpPropsConfig.ShowRate, speedUpPropsConfig.EffectTime);
            }
        }
    }
}
