/*
 * Shows one alliance-shop item in a FairyGUI cell: the reward, the cost, how many purchases remain
 * and a refresh countdown, and sends the purchase request when the buy button is clicked.
 * ConstructFromXML binds the child controls by index. ConstructFromResource then runs Awake, which
 * sets the description font size, hooks the stage events, creates the two time formatters and
 * registers for three notifications. Setting allianceShopData stores the config, looks up the
 * cached per-item state and calls ReloadData, which fills the labels and refreshes affordability,
 * sellout state and the countdown. Dispose runs OnDestroy to undo Awake's registrations before the
 * base dispose.
 */
using FairyGUI;
using UnityEngine;
using DG.Tweening;
using System;
using GameDefine;
using CommonUI;
using Spine.Unity;
using GameLib.NotificationCenter;

namespace EducationUI
{
    public class AllianceShopCellNode : GComponent
    {
        public Controller       type;
        public Controller       status;

        public GLoader          background;
        public GComponent       iconNode;
        public GTextField       rewardCountLabel;
        public GTextField       foodAttributeLabel;
        public GTextField       nameLabel;
        public GLabel           productInfoNode;
        public GTextField       residualLabel;
        public BuyWeaponButton  buyButton;
        public GComponent       starNode;
        public GTextField       intervalTipsLabel;
        public GImage           bg;
        public GTextField       infoDescLabel;
        public WesternEquipDecNode equipDecNode;
        public GTextField       selloutLabel;
        public GTextField       cooldownTimeLabel;

        /// <summary>
        /// Formats the cooldown countdown shown in cooldownTimeLabel on each timer tick.
        /// </summary>
        private DateTimeFormatter _dateTimeFormatter;
        /// <summary>
        /// Formats the refresh interval for intervalTipsLabel, with weeks as its largest unit.
        /// </summary>
        private DateTimeFormatter _spaceDateTimeFormatter;
        private AllianceShopConfig _allianceShopConfigData;
        /// <summary>
        /// Per-item purchase state taken from the handler's cache; always replaced together with
        /// the config in the allianceShopData setter.
        /// </summary>
        private AllianceShopData _allianceShopData;
        /// <summary>
        /// Reward object from the shop entry's first reward; its Type picks the controller page,
        /// the description branch and the purchase animation.
        /// </summary>
        private ObjectConfig _rewardObj;
        /// <summary>
        /// Cost id kept from ReloadData so ReloadResource can recheck affordability whenever a
        /// ResourceDataReload notification arrives.
        /// </summary>
        private int _costId;
        /// <summary>
        /// iconNode cast once in Awake; ReloadData uses it to show the reward.
        /// </summary>
        private CommonUI.CommonInfoNode _iconNode;

        public const string URL = "ui://i5c3g3lsi6g9adilz";

        public AllianceShopCellNode()
        {

        }

        /// <summary>
        /// The setter must fill _allianceShopData before ReloadData runs, because ReloadBuyableInfo
        /// reads its CurrentCount and AddedToStage checks it for null.
        /// </summary>
        public AllianceShopConfig allianceShopData
        {
            get { return _allianceShopConfigData; }
            set
            {
                _allianceShopConfigData = value;
                _allianceShopData = DataHandler<AllianceShopDataHandler>.Instance.GetCacheData(_allianceShopConfigData.Id);
                ReloadData();
            }
        }

        /// <summary>
        /// The base call builds the children and runs ConstructFromXML, so the fields that Awake
        /// touches are bound by the time it runs.
        /// </summary>
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            this.Awake();
        }

        /// <summary>
        /// OnDestroy runs first so timers, handlers and notifications are removed while the node's
        /// members are still intact.
        /// </summary>
        public override void Dispose()
        {
            OnDestroy();

            base.Dispose();
        }

        void Awake()
        {
            // The edited format is assigned back to the label so it takes the new size.
            TextFormat colorFormat = infoDescLabel.textFormat;
            // German and French text gets size 50; every other language gets 65.
            if (Common.GetCurrentLanguage() == "de" || Common.GetCurrentLanguage() == "fr")
            {
                colorFormat.size = 50;
            }
            else
            {
                colorFormat.size = 65;
            }
            infoDescLabel.textFormat = colorFormat;
            _iconNode = iconNode as CommonUI.CommonInfoNode;
            onAddedToStage.Add(AddedToStage);
            onRemovedFromStage.Add(RemovedFromStage);

            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);
            _spaceDateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Week, DateTimeFormatType.Space, 1);
            buyButton.onClick.Add(buyButtonEvent);
            // BuyProductResult and AllianceShopDataReload both re-run ReloadBuyableInfo, while
            // ResourceDataReload only rechecks affordability. Each registration is keyed by this,
            // so OnDestroy can remove it by name and owner.
            NotificationCenter.Default.Register("BuyProductResult", this, (NotificationMessage msg) =>
            {
                ReloadBuyableInfo();
            });
            NotificationCenter.Default.Register("ResourceDataReload", this, (NotificationMessage msg) =>
            {
                ReloadResource();
            });
            NotificationCenter.Default.Register("AllianceShopDataReload", this, (NotificationMessage msg) =>
            {
                ReloadBuyableInfo();
            });
        }

        /// <summary>
        /// Writes the countdown at once so the label is filled before the first tick, then repeats
        /// every second; a repeat count of 0 keeps the timer running until it is removed.
        /// </summary>
        private void AddedToStage()
        {
            if(ObjectConvert.isNull(_allianceShopData))
                return;
            updateRefreshTime();
            Timers.inst.Add(1, 0, updateRefreshTime);
        }

        /// <summary>
        /// Stops the per-second countdown while the cell is off stage.
        /// </summary>
        private void RemovedFromStage()
        {
            Timers.inst.Remove(updateRefreshTime);
        }

        /// <summary>
        /// A Success result from CheckEnough selects the button's "enough" page; any other code
        /// selects "notEnough".
        /// </summary>
        private void ReloadResource()
        {
            if(_allianceShopConfigData == null)
                return;
            var result = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(_costId);
            buyButton.resourceEnough.selectedPage = result == ServerErrorCode.Success ? "enough" : "notEnough";
        }

        /// <summary>
        /// Reads both the config and the cached data without null checks, so both must be set.
        /// Example: with Limit 5 and CurrentCount 3 the cell stays buyable and the label shows 2;
        /// with CurrentCount 5 the button stops taking touches, the label hides and status switches
        /// to "sellout".
        /// </summary>
        private void ReloadBuyableInfo()
        {
            int limit = _allianceShopConfigData.Limit;
            int currentCount = _allianceShopData.CurrentCount;
            bool isSellout = currentCount >= limit;
            buyButton.touchable = !isSellout;
            residualLabel.visible = !isSellout;
            status.selectedPage = isSellout ? "sellout" : "buyable";
            if (!isSellout)
            {
                residualLabel.text = string.Format(Common.LocalizedStringForKey("limit: [color=#FF6407]{0}[/color]"), limit - currentCount);
            }
        }

        private void OnDestroy()
        {
            buyButton.onClick.Remove(buyButtonEvent);
            Timers.inst.Remove(updateRefreshTime);
            onAddedToStage.Remove(AddedToStage);
            onRemovedFromStage.Remove(RemovedFromStage);
            _dateTimeFormatter.Dispose();
            _dateTimeFormatter = null;
            _spaceDateTimeFormatter.Dispose();
            _spaceDateTimeFormatter = null;
            NotificationCenter.Default.RemoveRegister("BuyProductResult", this);
            NotificationCenter.Default.RemoveRegister("AllianceShopDataReload", this);
            NotificationCenter.Default.RemoveRegister("ResourceDataReload", this);
        }

        /// <summary>
        /// WebBuyProduct returns an error code straight away. On failure the code goes to
        /// PopupManager and the button stays usable. On success the button is disabled until a
        /// later ReloadBuyableInfo resets touchable, and the reward type picks the follow-up: a
        /// foreman window if foreman data exists, or a fly animation from iconNode for equipment
        /// and cowboy items. Other types get nothing extra.
        /// </summary>
        private void buyButtonEvent()
        {
            if(_allianceShopConfigData == null)
                return;
            var serverErrorCode = DataHandler<AllianceShopDataHandler>.Instance.WebBuyProduct(_allianceShopConfigData.Id);
            if(serverErrorCode != ServerErrorCode.Success)
            {
                PopupManager.ProcessErrorCode(serverErrorCode);
                return;
            }

            buyButton.touchable = false;

            if(_rewardObj.Type == "foreman")
            {
                ForemanData minIdForemanData    = DataHandler<ForemanDataHandler>.Instance.GetMaxIdForemanData();
                if(minIdForemanData != null)
                {
                    GetForemanWindow window = new GetForemanWindow(minIdForemanData, true);
                    SingletonData<PopupManager>.Instance.ShowWindow(window);
                }
            }
            else if(_rewardObj.Type == "armor" || _rewardObj.Type == "weapon")
            {
                EducationNode.educationNode.BuyObjectAnimation(iconNode, _rewardObj);
            } 
            else if(_rewardObj.Type == "cowboyPiece" || _rewardObj.Type == "cowboyPackage")
            {
                EducationNode.educationNode.BuyCowboyPieceAnimation(iconNode, _rewardObj);
            }
        }

        /// <summary>
        /// The lookups chain from the alliance id to the shop entry, then to its first reward (Key
        /// is the object id, Count the amount) and to its first cost, which supplies the button
        /// icon. Awake must already have set _iconNode.
        /// </summary>
        public void ReloadData()
        {
            touchable = true;
            var shopData    = DataHandler<ShopDataHandler>.Instance.GetConfigData(_allianceShopConfigData.Id);
            var receiveData = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(shopData.RewardId);

            _rewardObj       = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(receiveData.Key);


            _costId         = shopData.CostId;

            var cost        = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(_costId);
            var costObj     = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(cost.Key);

            string decInfo  = string.Empty;

            // ReloadResource depends on _costId assigned above. AddedToStage is called here so the
            // countdown starts even if the cell is already on stage.
            ReloadResource();
            ReloadBuyableInfo();
            AddedToStage();
            _iconNode.Reload(receiveData, true);
            _iconNode.resourceNode.packStarNode.visible = false;
            // The page name is the reward type string itself, so the type controller needs a page
            // for each type used.
            type.selectedPage = _rewardObj.Type;

            buyButton.icon      = costObj.FullUrl;
            // Cleared here; only the weapon and armor branches set an icon again.
            productInfoNode.icon = null;

            buyButton.title     = ObjectConvert.toString(cost.Count, null);
            nameLabel.text      = Common.LocalizedStringForKey(_rewardObj.Title);
            rewardCountLabel.text = ObjectConvert.toMPString(receiveData.Count);

            // The first slot gets the purchase limit and the second the refresh time formatted by
            // _spaceDateTimeFormatter.
            intervalTipsLabel.text  = string.Format(Common.LocalizedStringForKey("{0} per {1}"), ObjectConvert.toString(_allianceShopConfigData.Limit, null), _spaceDateTimeFormatter.GetFormatString(_allianceShopConfigData.RefreshTime));

            // 区分类型
            if(_rewardObj.Type == "weapon")
            {
                // Weapon: damage icon, a "+ damage" line, and the skill page, icon and description
                // at the weapon's skill level.
                var weaponConfig = DataHandler<WeaponDataHandler>.Instance.GetConfigData(_rewardObj.Fid);
                productInfoNode.icon    = "ui://CommonUI/DamageIcon";
                decInfo                 = string.Format("+ {0}", weaponConfig.GetShowDamage());

                equipDecNode.hadSkill.selectedPage = weaponConfig.HadSkill ? "YES" : "NO";
                equipDecNode.skillIcon.url = weaponConfig.SkillConfig.ShowIconUrl;
                equipDecNode.skillDescLabelNode.SetDesc(weaponConfig.SkillConfig.GetShowDescLevelStr(weaponConfig.SkillLevel));

            }
            else if(_rewardObj.Type == "armor")
            {
                // Armor mirrors the weapon branch, using the health icon and health value.
                var armorConfig = DataHandler<ArmorDataHandler>.Instance.GetConfigData(_rewardObj.Fid);
                productInfoNode.icon    = "ui://CommonUI/HealthIcon";
                decInfo                 = string.Format("+ {0}", armorConfig.GetShowHealth());

                equipDecNode.hadSkill.selectedPage = armorConfig.HadSkill ? "YES" : "NO";
                equipDecNode.skillIcon.url = armorConfig.SkillConfig.ShowIconUrl;
                equipDecNode.skillDescLabelNode.SetDesc(armorConfig.SkillConfig.GetShowDescLevelStr(armorConfig.SkillLevel));
            }
            else if(_rewardObj.Type == "food")
            {
                // The EXP line is written only when exp is above 0; otherwise it is emptied so
                // text from an earlier item does not linger.
                var fooodConfig = DataHandler<FoodDataHandler>.Instance.GetConfigData(_rewardObj.Fid);
                decInfo = Common.LocalizedStringForKey(_rewardObj.Desc);

                string expText      = Common.LocalizedStringForKey("EXP [color=#BEFF00]{0}[/color]");

                int exp             = fooodConfig.Exp;

                foodAttributeLabel.text = exp > 0 ? string.Format(expText, ObjectConvert.toMPString(exp)) : string.Empty;
            }
            else if(_rewardObj.Type == "cowboyPackage")
            {
                // The false and true flags ask for the pack's current and maximum star counts,
                // which go to the star node.
                var currStar = DataHandler<CowboyPackageDataHandler>.Instance.GetPackStarInfo(_rewardObj.Fid, false);
                var maxStar = DataHandler<CowboyPackageDataHandler>.Instance.GetPackStarInfo(_rewardObj.Fid, true);

                var starNode            = this.starNode as ProductStarNode;
                starNode.reload(currStar, maxStar);

                decInfo                 = Common.LocalizedStringForKey(_rewardObj.Desc);
            }
            else if(_rewardObj.Type == "cowboyPiece")
            {
                // A piece that is not a grade piece leaves decInfo empty, so both description
                // fields end up blank.
                var cowboyPieceConfig   = DataHandler<CowboyPieceDataHandler>.Instance.GetCacheConfig(_rewardObj.Fid);
                // Grade pieces write their own name and description; the description is passed on
                // through decInfo so the assignment after the branches keeps it.
                if(cowboyPieceConfig.IsGradePiece)
                {
                    nameLabel.text      = cowboyPieceConfig.ShowName;
                    decInfo             = cowboyPieceConfig.ShowDesc;
                }
            }
            else if(_rewardObj.Type == "speedUpProps")
            {
                // The localized Desc is used as a format string: {0} takes the rate and {1} the
                // effect time.
                var speedUpPropsConfig  = DataHandler<SpeedUpPropsDataHandler>.Instance.GetCacheConfig(_rewardObj.Fid);
                decInfo                 = string.Format(Common.LocalizedStringForKey(_rewardObj.Desc), speedUpPropsConfig.ShowRate, speedUpPropsConfig.EffectTime);
            }
            else
            {
                decInfo                 = Common.LocalizedStringForKey(_rewardObj.Desc);
            }

            // The same text goes to both the info node title and the description label.
            productInfoNode.title   = decInfo;
            infoDescLabel.text      = decInfo;
        }

        /// <summary>
        /// The optional parameter matches the Timers callback signature; RemainTime is read on
        /// every tick, so the label follows the cached data.
        /// </summary>
        void updateRefreshTime(object p = null)
        {
            cooldownTimeLabel.text = _dateTimeFormatter.GetFormatString(_allianceShopData.RemainTime);
        }

        public static AllianceShopCellNode CreateInstance()
        {
            // The cast works only if the package item is bound to this class.
            return (AllianceShopCellNode)UIPackage.CreateObject("EducationUI", "AllianceShopCellNode");
        }

        /// <summary>
        /// Fields are bound by child and controller position, so they must match the order in the
        /// UI package.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            type                = GetControllerAt(0);
            status              = GetControllerAt(1);
            background          = (GLoader)GetChildAt(0);
            iconNode            = (GComponent)GetChildAt(1);
            rewardCountLabel    = (GTextField)GetChildAt(2);
            foodAttributeLabel  = (GTextField)GetChildAt(3);
            nameLabel           = (GTextField)GetChildAt(4);
            productInfoNode     = (GLabel)GetChildAt(5);
            residualLabel       = (GTextField)GetChildAt(6);
            buyButton           = (BuyWeaponButton)GetChildAt(7);
            starNode            = (GComponent)GetChildAt(8);
            intervalTipsLabel   = (GTextField)GetChildAt(9);
            bg                  = (GImage)GetChildAt(10);
            infoDescLabel       = (GTextField)GetChildAt(11);
            equipDecNode        = (WesternEquipDecNode)GetChildAt(12);
            selloutLabel        = (GTextField)GetChildAt(14);
            cooldownTimeLabel   = (GTextField)GetChildAt(15);
        }
    }
}
