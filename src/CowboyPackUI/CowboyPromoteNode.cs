/*
 * Drives a foreman promotion panel whose status controller holds one of four pages: upgrade,
 * promote, tier or max. Setting foremanData runs autoSetStatus to pick the page and then reload,
 * which refreshes the child nodes; reloadPromoteBtn then works out the gold cost and button state
 * for that page. The tabs switch pages through the same reload path. The promote button runs
 * promoteEvent, which checks gold and whether the consumed cowboys are busy, and then
 * gotoUpgradeOrPromote sends the request and locks touch. The notifications registered in awake
 * play the result animations and refresh the button, and Dispose unregisters them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using GameLib.NotificationCenter;
using CommonUI;

namespace CowboyPackUI
{
    public class CowboyPromoteNode : GComponent
    {
        private ForemanData _foremanData;
        public bool isNoEnoughUpgradeFood = false;
        /// <summary>
        /// Cost entry from the last reloadPromoteBtn call. It is reset to null at the start of each
        /// call and stays null on the upgrade page while nothing is selected.
        /// </summary>
        private ObjectKeyCount _objKeyCount;
        public bool isWillMaxLevel = false;
        /// <summary>
        /// Taken from IsMaxLevel at the end of promoteEvent. The UpgradeForemanNotification handler
        /// reads it to choose between the skill-only result path and the normal level-up path.
        /// </summary>
        private bool _isMaxLevelUpgradeSkill = false;

        /// <summary>
        /// Page names for the status controller and for promoteBtn's controllers. They are compared
        /// as plain strings, so they must match the page names in the UI package.
        /// </summary>
        private const string None = "none";
        private const string Checked = "checked";
        private const string PageShow = "show";
        private const string PageShowUp = "showUp";
        private const string PageShowDown = "showDown";
        private const string Promote = "promote";
        private const string Upgrade = "upgrade";
        private const string Tier = "tier";
        private const string Max = "max";
        private const string Gray = "gray";
        private const string Orange = "orange";
        private const string StarIcon = "<img src='ui://CommonUI/StarIcon' width='100' height='100'/>";
        private const string EggIcon = "<img src='ui://CommonUI/FoodIcon' width='160' height='160'/>";

        /// <summary>
        /// Total gold cost computed by reloadPromoteBtn. promoteEvent checks this cached value
        /// rather than recomputing it, so reloadPromoteBtn must have run for the current selection
        /// first.
        /// </summary>
        private long _totalCount = 0;

        public Controller status;
        public Controller guideStatus;
        public Controller upgradeStarGuide;
        public GGraph bg;
        public GButton closeButton;
        public GImage InformationBg;
        public CowboyUpgradeLevelListNode upgradeLevelNode;
        public CowboyUpgradeStarListNode upgradeStarNode;
        public CowboyUpgradeTierNode upgradeTierNode;
        public GGraph guideTouchNode;
        public PromoteTitleNode titleNode;
        public CowboyRoleNode roleNode;
        public CowboyAttributeNode attributeNode;
        public GRichTextField upgradeStarPromptLabel;
        public GButton grayBtn;
        public GRichTextField describeLabel;
        public GComponent confirmNode;
        public GRichTextField maxStarLabel;
        public CowboyPromoteButton promoteBtn;
        public GGroup guideGroup;
        public GRichTextField maxLevelandmaxStarLabel;

        public const string URL = "ui://gb6c1bmsmyae1o";


        /// <summary>
        /// autoSetStatus must run before reload, because reload branches on status.selectedPage.
        /// </summary>
        public ForemanData foremanData
        {
            get{return _foremanData;}
            set
            {
                _foremanData = value;
                autoSetStatus(_foremanData);
                reload();
            }
        }

        public CowboyPromoteNode():base()
        {
        }

        public static CowboyPromoteNode CreateInstance()
        {
            return (CowboyPromoteNode)UIPackage.CreateObject("CowboyPackUI", "CowboyPromoteNode");
        }

        /// <summary>
        /// Children are bound by index, so these indices must follow the component's layout order;
        /// indices that are not listed are left unbound.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            status = GetControllerAt(0);
            guideStatus = GetControllerAt(1);
            upgradeStarGuide = GetControllerAt(2);
            bg = (GGraph)GetChildAt(0);
            closeButton = (GButton)GetChildAt(2);
            InformationBg = (GImage)GetChildAt(4);
            upgradeLevelNode = (CowboyUpgradeLevelListNode)GetChildAt(5);
            upgradeStarNode = (CowboyUpgradeStarListNode)GetChildAt(6);
            upgradeTierNode = (CowboyUpgradeTierNode)GetChildAt(7);
            guideTouchNode = (GGraph)GetChildAt(8);
            titleNode = (PromoteTitleNode)GetChildAt(10);
            roleNode = (CowboyRoleNode)GetChildAt(11);
            attributeNode = (CowboyAttributeNode)GetChildAt(12);
            upgradeStarPromptLabel = (GRichTextField)GetChildAt(13);
            grayBtn = (GButton)GetChildAt(14);
            describeLabel = (GRichTextField)GetChildAt(15);
            confirmNode = (GComponent)GetChildAt(16);
            maxStarLabel = (GRichTextField)GetChildAt(17);
            promoteBtn = (CowboyPromoteButton)GetChildAt(18);
            guideGroup = (GGroup)GetChildAt(23);
            maxLevelandmaxStarLabel = (GRichTextField)GetChildAt(28);
        }

        /// <summary>
        /// awake runs here, after base construction has filled the child fields it subscribes to.
        /// </summary>
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            awake();
        }

        /// <summary>
        /// Fires on every page change of status, including the changes autoSetStatus makes.
        /// </summary>
        private void StatusChanged()
        {
            NotificationCenter.Default.Post("GuideCowboyUpgradeStarNotification");
        }

        /// <summary>
        /// Each listener added here is removed in onDestroy under the same name. The parentNode
        /// assignments let the child nodes call back into this panel.
        /// </summary>
        private void awake()
        {
            titleNode.cowboyTab.onClick.Add(onSelectedCowboyTab);
            titleNode.eggTab.onClick.Add(onSelectedEggTab);
            grayBtn.onClick.Add(grayBtnEvent);
            promoteBtn.onClick.Add(promoteEvent);
            status.onChanged.Add(StatusChanged);

            upgradeLevelNode.parentNode = this;
            upgradeStarNode.parentNode = this;
            attributeNode.parentNode = this;
            roleNode.parentNode = this;
            attributeNode.skillDescNode.parentNode = this;

            NotificationCenter.Default.Register("UpgradeForemanNotification", this, (NotificationMessage msg) =>
            {
                // This branch assumes _foremanData is already set. It applies when the last
                // promote started at max level and the hero has a skill: it plays the skill effect
                // if the skill is not yet maxed, otherwise it only restores touch.
                if(_isMaxLevelUpgradeSkill && _foremanData.Config.HeroSkillData != null)
                {
                    if (!_foremanData.IsMaxSkillLevel)
                    {
                        attributeNode.skillDescNode.playUpgradeSkillEffect();
                    }
                    else
                    {
                        touchable = true;
                    }
                }
                else
                {
                    playConfirmAni(Common.LocalizedStringForKey("Upgrade success!"), confirmNode.y);
                    // A non-zero skillAddLevel on the upgrade list means the consumed items also
                    // raised the skill, so the skill effect plays alongside the exp animation.
                    bool isChangedSkill = upgradeLevelNode.skillAddLevel != 0;
                    if(_foremanData.Config.HeroSkillData != null && isChangedSkill)
                    {
                        attributeNode.skillDescNode.playUpgradeSkillEffect();
                    }
                    roleNode.playExpAnimation();
                }
            });

            NotificationCenter.Default.Register("UpgradeStarNotification", this, (NotificationMessage msg) =>
            {
                playConfirmAni(Common.LocalizedStringForKey("Promote success!"), confirmNode.y);
                roleNode.playUpgradeStarAnimation();
            });

            NotificationCenter.Default.Register("CowboyUpdateEatEggCount", this, (NotificationMessage msg) =>
            {
                // The poster must send a FoodData as Source, because the as-cast yields null
                // otherwise. The total count comes from UserInfo, with 0 passed as the fallback.
                FoodData foodData = msg.Source as FoodData;
                int totalEggCount = ObjectConvert.toInt(msg.UserInfo, 0);
                upgradeLevelNode.reloadSelectedFood(foodData, totalEggCount);
                // Only foods whose configured type is "skill" drive the skill description
                // animation.
                if (foodData.Config.Type == "skill")
                {
                    attributeNode.skillDescNode.playAniEvent(totalEggCount);
                }
                reloadPromoteBtn();
            });
               

            NotificationCenter.Default.Register("UpgradeTierNotification", this, (NotificationMessage msg) =>
            {
                roleNode.playTierAnimation();
            });

            NotificationCenter.Default.Register("ResourceDataReload", this, (NotificationMessage msg) =>
            {
                reloadPromoteBtn();
            });
        }

        /// <summary>
        /// Unregistering before base disposal keeps the notification handlers from touching
        /// children that have already been disposed.
        /// </summary>
        public override void Dispose()
        {
            onDestroy();
            base.Dispose();
        }

        private void onDestroy()
        {
            NotificationCenter.Default.RemoveRegister("UpgradeForemanNotification", this);
            NotificationCenter.Default.RemoveRegister("UpgradeStarNotification", this);
            NotificationCenter.Default.RemoveRegister("CowboyUpdateEatEggCount", this);
            NotificationCenter.Default.RemoveRegister("UpgradeTierNotification", this);
            NotificationCenter.Default.RemoveRegister("ResourceDataReload", this);
        }

        public void onSelectedCowboyTab()
        {
            // Does nothing when there is no data or when the foreman is fully maxed, which is the
            // same case in which autoSetStatus picks the max page.
            if(!canSetStatus(_foremanData))
            {
                return;
            }

            status.selectedPage = Promote;

            reload();
        }

        public void onSelectedEggTab()
        {
            if(!canSetStatus(_foremanData))
            {
                return;
            }

            // The egg tab opens the tier page when a tier upgrade is available, otherwise the
            // upgrade page.
            bool canUpgradeTier = _foremanData.CanUpgradeTier;
            if (canUpgradeTier)
            {
                status.selectedPage = Tier;
            }else{
                status.selectedPage = Upgrade;
            }

            reload();
        }

        public void reload()
        {
            // Turns touch back on; the web calls switch it off after a successful send.
            this.touchable = true;
            attributeNode.reload(foremanData, true);
            roleNode.reload(foremanData);

            string selectedPage = status.selectedPage;
            bool isNormalPromote = selectedPage == Upgrade;          // 普通晋升
            bool isStarPromote = selectedPage == Promote;            // 升星晋升
            bool isTierPromote = selectedPage == Tier;               // 飞升晋升
            bool isCurrentTierMaxLevel = _foremanData.isCurrentTireMaxLevel;

            // The describe label appears only on the upgrade page once the current tier is at max
            // level. The star prompt appears only on the promote page when the tier is at max
            // level and the grade is not yet max.
            describeLabel.visible = isNormalPromote && isCurrentTierMaxLevel;
            upgradeStarPromptLabel.visible = isStarPromote  && isCurrentTierMaxLevel && _foremanData.IsMaxGrade == false ;

            // grayBtn visibility by page. On upgrade, it shows when the tier is maxed, and a hero
            // with a skill also needs the skill maxed. On promote, it shows while the tier is not
            // at max level. Tier leaves grayBtn as it was, and max hides both buttons.
            if(selectedPage == Upgrade)
            {
                upgradeLevelNode.reload(foremanData);
                if(_foremanData.Config.HeroSkillData == null)
                {
                    grayBtn.visible = isCurrentTierMaxLevel;
                }else
                {
                    grayBtn.visible = _foremanData.IsMaxSkillLevel && isCurrentTierMaxLevel;
                }
            }else if(selectedPage == Promote)
            {
                upgradeStarNode.reload(foremanData);
                grayBtn.visible = !isCurrentTierMaxLevel;
            }else if(selectedPage == Tier)
            {
                upgradeTierNode.reload(foremanData);
                upgradeStarPromptLabel.visible = false;
                describeLabel.visible = false;
            }else if(selectedPage == Max)
            {
                promoteBtn.visible = false;
                grayBtn.visible = false;
                upgradeStarPromptLabel.visible = false;
                describeLabel.visible = false;
            }

            // Outside the max page promoteBtn is the inverse of grayBtn, so exactly one of the two
            // is shown.
            if(selectedPage != Max)
            {
                promoteBtn.visible = !grayBtn.visible;
            }
            reloadPromoteBtn();
        }

        public void playConfirmAni(string str, float y)
        {
            // confirmNode must actually be a ConfirmAniNode. The callers pass its current y, so
            // the position is simply kept.
            ConfirmAniNode confirmNode = this.confirmNode as ConfirmAniNode;
            confirmNode.visible = true;
            confirmNode.tipsLabel.text = str;
            confirmNode.y = y;
            confirmNode.showAni.Play();
            // The hide hook hides the node again when the show animation reaches that point.
            confirmNode.showAni.SetHook("hide", () =>
            {
                confirmNode.visible = false;
            });
        }

        /// <summary>
        /// 自动选择控制器状态
        /// </summary>
        /// <param name="foremanData">Foreman data.</param>
        public void autoSetStatus(ForemanData foremanData)
        {
            // When called from the foremanData setter, the field and the parameter are the same
            // object.
            bool isMaxTier = _foremanData.isMaxTier;               // 段位是否最高
            bool isCurrentTierMaxLevel = foremanData.isCurrentTireMaxLevel;  // 当前这一段位是否满级
            bool CanUpgradeTier = _foremanData.CanUpgradeTier;      // 是否可飞升
            string selectedPage = string.Empty;
            // Page choice in order. Max tier with the current tier at max level gives promote;
            // otherwise an available tier upgrade gives tier and posts the guide notification;
            // anything else gives upgrade. A fully maxed foreman then overrides this with max.
            if(isMaxTier && isCurrentTierMaxLevel)
            {
                selectedPage = Promote;
            }else if(CanUpgradeTier)
            {
                selectedPage = Tier;
                NotificationCenter.Default.Post("GuideCowboyUpgradeTierWindowNotification");
            }else{
                selectedPage = Upgrade;
            }
            // Example: max level and max grade with no hero skill gives max. If the hero has a
            // skill that is not yet maxed, the page chosen above is kept.
            if(foremanData.IsMaxLevel && foremanData.IsMaxGrade)
            {
                if(foremanData.Config.HeroSkillData != null)
                {
                    if(foremanData.IsMaxSkillLevel)
                    {
                        selectedPage = Max;
                    }
                }else
                {
                    selectedPage = Max;
                }
            }
            status.selectedPage = selectedPage;
        }

        /// <summary>
        /// Returns false in exactly the cases where autoSetStatus would pick max, and also for null
        /// data.
        /// </summary>
        private bool canSetStatus(ForemanData foremanData)
        {
            if(foremanData == null)
            {
                return false;
            }

            if(foremanData.IsMaxLevel && foremanData.IsMaxGrade)
            {
                if(foremanData.Config.HeroSkillData != null)
                {
                    return !foremanData.IsMaxSkillLevel;
                }
                return false;
            }
            return true;
        }

        public void reloadPromoteBtn()
        {
            long upgradeLevelNeedDollar = 0;
            ForemanDataHandler handler = DataHandler<ForemanDataHandler>.Instance;
            // Resets the cost state so nothing carries over from the previous page.
            _totalCount = 0;
            _objKeyCount = null;

            string selectedPage = status.selectedPage;
            if(selectedPage == Upgrade)
            {
                Dictionary<String, int> selectedFoodDic = upgradeLevelNode.selectedFoodDic;
                List<int> selectedCowboyList = upgradeLevelNode.selectedCowboyList;

                string colorStatus = Gray;
                // Food takes precedence: with both food and cowboys selected, the cost comes from
                // the food only. With nothing selected the button stays gray and the cost stays 0.
                if(selectedFoodDic.Count != 0)
                {
                    _objKeyCount = handler.GetConsumeFoodCostNeedGold(_foremanData.Grade, selectedFoodDic);
                    colorStatus = Orange;
                }else if(selectedCowboyList.Count != 0)
                {
                    _objKeyCount = handler.GetConsumeCostNeedGold(_foremanData.Grade, selectedCowboyList);
                    colorStatus = Orange;
                }
                promoteBtn.colorStatus.selectedPage = colorStatus;
                if(_objKeyCount != null)
                {
                    // Returning here skips the gold check, the dollar text and the title update
                    // below, so those keep their earlier values.
                    if(_foremanData.IsMaxLevel || _foremanData.isCurrentTireMaxLevel)
                    {
                        return;
                    }
                    // Previews the foreman's stats and level as they would be after consuming the
                    // current selection.
                    ForemanUpgradeInfoData infoData =  DataHandler<ForemanDataHandler>.Instance.ForemanUpgradeInfo(_foremanData.Id, selectedCowboyList, selectedFoodDic);
                    attributeNode.reloadAtrribute(infoData, false);
                                    
                    int foreL = infoData.Level;
                    int preL =  _foremanData.Level;

                    // Example: current level 5 and preview level 8 give 3, so the level display
                    // shows "showUp". A difference of 0 leaves it at "none".
                    int value = foreL - preL;
                    string status = None;
                    if(value > 0)
                    {
                        status = PageShowUp;
                    }
                        
                    string preLStr =  string.Format(Common.LocalizedStringForKey("LV.{0}"), preL);
                    string foreLStr = string.Format(Common.LocalizedStringForKey("LV.{0}"), foreL);

                    attributeNode.propertyLevelNode.setLevelShowStatus(preLStr, foreLStr, status);
                    // Example: a 200 gold consume cost plus a 300 gold level cost gives a
                    // _totalCount of 500.
                    upgradeLevelNeedDollar = DataHandler<ForemanDataHandler>.Instance.GetUpgradeLevelNeedGold(_foremanData.Grade, infoData.Grade, _foremanData.Level, infoData.Level);
                    _totalCount = _objKeyCount.Count +  upgradeLevelNeedDollar;

                }
                if(_foremanData.isMaxTier && _foremanData.isCurrentTireMaxLevel)
                {
                    attributeNode.showMaxLevel();
                }

            }else if(selectedPage == Promote)
            {
                // upgradeLevelNeedDollar is still 0 here, so the total equals the star upgrade
                // cost alone.
                _objKeyCount =  handler.GetUpgradeStarNeedGold(_foremanData.Grade);
                _totalCount = _objKeyCount.Count +  upgradeLevelNeedDollar;

                // When upgradeStarNode.isCantChoose is true, the button turns orange and the star
                // preview loads, unless the grade is already max. Otherwise the star attributes
                // are reset.
                bool isCantChoose = upgradeStarNode.isCantChoose;
                if(isCantChoose)
                {
                    ForemanUpgradeInfoData infoData = DataHandler<ForemanDataHandler>.Instance.UpgradeStarInfo(_foremanData.Id);
                    if(!_foremanData.IsMaxGrade)
                    {
                        attributeNode.reloadAtrribute(infoData, true);
                    }

                }else
                {
                    attributeNode.restStarAtrribute();
                }
                promoteBtn.colorStatus.selectedPage = isCantChoose ? Orange : Gray;
            }else if(selectedPage == Tier)
            {
                if(foremanData.isMaxTier)
                {
                    return;
                }
                // Collects foods whose type equals the "tier" constant; only the first match is
                // checked below.
                List<FoodData> upgradeTireFoodList = DataHandler<FoodDataHandler>.Instance.GetFoodDatas(delegate(FoodData item)
                {
                    return item.Config.Type == Tier;
                });
                // The returned list is read as two entries: index 0 is the food requirement and
                // index 1 is the gold cost.
                List<ObjectKeyCount> objKeyCountList = DataHandler<ForemanDataHandler>.Instance.GetUpgardeTierNeedObjectKeyCount(
                    _foremanData.Config.DefaultGrade, 
                    _foremanData.Grade, 
                    _foremanData.Tier
                );
                ObjectKeyCount foodKeyCount = objKeyCountList[0];
                _objKeyCount = objKeyCountList[1];
                _totalCount = _objKeyCount.Count;

                // Example: owning 3 of the tier food when 5 are needed gives false, so the button
                // turns gray and gotoUpgradeOrPromote later shows the missing-material popup.
                bool canUpgrade = upgradeTireFoodList[0].Count >= foodKeyCount.Count;
                promoteBtn.colorStatus.selectedPage = canUpgrade ? Orange : Gray;
                attributeNode.showUpgradeTier();
            }

            // Owned gold is compared with the total. Only a strictly larger cost counts as
            // "notEnough", so equal amounts are enough.
            long ownCount = DataHandler<ResourceDataHandler>.Instance.GetCacheData(ObjectConfigType.GOLD).ShowCount;
            promoteBtn.resourceEnough.selectedPage =  _totalCount > ownCount ? "notEnough" : "enough";

            promoteBtn.dollarCount.text = _totalCount.toMPString();

            string promote = Common.LocalizedStringForKey("promoteKey");
            string upgrade = Common.LocalizedStringForKey("upgradeKey");
            // Only the promote page uses the promote title; the upgrade, tier and max pages all
            // show the upgrade title.
            promoteBtn.title = selectedPage == Promote ? promote : upgrade;

            if(_foremanData.IsMaxGrade)
            {
                // starUpdagradeNode must be a CommonStarUpgradeNode for this call.
                CommonStarUpgradeNode noUpgradeNode = this.attributeNode.starUpdagradeNode as CommonStarUpgradeNode;
                noUpgradeNode.reloadUpgradeStar(false, _foremanData.IsMaxGrade,_foremanData.Grade, status.selectedPage);
            }

        }

        /// <summary>
        /// Builds one star image tag per required star. Example: count 3 gives three StarIcon tags,
        /// which fill {1} of the localized text, while count fills {0}.
        /// </summary>
        private void promoteTips(int count, string tips)
        {
            string star = string.Empty;
            for (int i=0; i<count; i++)
            {
                star += StarIcon;
            }
            string title = Common.LocalizedStringForKey(Promote);
            string content = string.Format(Common.LocalizedStringForKey(tips), count, star);

            var window = new AlertSurePopupWindow(title, content, "sure", true);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        private void grayBtnEvent()
        {
            // Ignored while a request is pending, which is when touch is off.
            if(!this.touchable)
            {
                return;
            }
            string content = Common.LocalizedStringForKey("cowboyOnlyUpgradeLevelPrompt");
            string title = Common.LocalizedStringForKey("cant promote");
            bool isStarStauts = status.selectedPage == Promote;
            // The star-only message replaces the default level-only message only when the foreman
            // is at max level and the promote page is open.
            if(_foremanData.IsMaxLevel && isStarStauts)
            {
                content = Common.LocalizedStringForKey("cowboyOnlyUpgradeStarPrompt");
                title = Common.LocalizedStringForKey("cant consume");
            }
            var window = new AlertSurePopupWindow(title, content, "sure", true);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        private void showPopupsWindow(string title, string content, bool onlyForPrompt = false)
        {
            // A prompt-only window gets just a confirm button, and its callback returns at once.
            // An OK/Cancel window's callback continues into gotoUpgradeOrPromote.
            SimpleAlertWindowType type = onlyForPrompt ? SimpleAlertWindowType.OnlyConfirm : SimpleAlertWindowType.OkCancel;
            var alertWindow = new SimpleAlertWindow(title, content, type, ()=>{
                if(onlyForPrompt)
                {
                    return;
                }
                gotoUpgradeOrPromote();
                }
            );
            SingletonData<PopupManager>.Instance.ShowWindow(alertWindow);
        }

        private void gotoUpgradeOrPromote()
        {
            // Dispatches on the current page. The max page matches no branch and sends nothing.
            string selectedPage = status.selectedPage;
            if (selectedPage == Upgrade)
            {
                webUpgradeForeman();
            }else if(selectedPage == Promote)
            {
                int needStarCount = DataHandler<ForemanDataHandler>.Instance.GetUpgradeStarCount(_foremanData.Grade);
                int cowboyListCount = upgradeStarNode.selectedCowboyList.Count;
                int eggCount = upgradeStarNode.upgradeStarFoodCount;
                // Example: 3 stars needed, with 1 cowboy and 1 egg selected, gives 2 < 3, so the
                // star tip appears and no request is sent.
                bool isEnough = (cowboyListCount + eggCount) >= needStarCount;
                if(!isEnough)
                {
                    promoteTips(needStarCount, Common.LocalizedStringForKey("Need {0}{1}StarCowboy"));
                    return;
                }
                webUpgradeStar();
            }else if(selectedPage == Tier)
            {
                NotificationCenter.Default.Post("GuideStepInUpgradeTierNotification");
                // Uses the orange or gray state that reloadPromoteBtn set from the tier food
                // check.
                bool isEnough = promoteBtn.colorStatus.selectedPage == Orange;
                if(isEnough)
                {
                    webUpgradeTier();
                }else
                {
                    string title = Common.LocalizedStringForKey("cant consume");

                    string content =  Common.LocalizedStringForKey("needEnoughMaterial");
                    this.showPopupsWindow(title, content, true);
                }
            }
        }

        private void webUpgradeStar()
        {
            Dictionary<String, int> eggInfo = upgradeStarNode.selectedFoodDic;
            List<int> cowboyList = upgradeStarNode.selectedCowboyList;
            var result = DataHandler<ForemanDataHandler>.Instance.WebUpgradeStar(_foremanData.Id, cowboyList, eggInfo);
            // A successful send locks touch until reload or the UpgradeForemanNotification handler
            // turns it back on.
            if(result== ServerErrorCode.NO_ERROR)
            {
                this.touchable = false;
            }
        }

        private void webUpgradeForeman()
        {
            Dictionary<String, int> eggInfo = upgradeLevelNode.selectedFoodDic;
            List<int> cowboyList = upgradeLevelNode.selectedCowboyList;
            var result = DataHandler<ForemanDataHandler>.Instance.WebUpgradeForeman(_foremanData.Id, cowboyList, eggInfo);
            // The same lock applies after a successful level-up send.
            if(result == ServerErrorCode.NO_ERROR)
            {
                this.touchable = false;
            }
        }

        private void webUpgradeTier()
        {
            var result = DataHandler<ForemanDataHandler>.Instance.WebUpgradeTier(_foremanData.Id);
            // The same lock applies after a successful tier send.
            if(result == ServerErrorCode.NO_ERROR)
            {
                this.touchable = false;
            }
        }

        private void promoteEvent()
        {
            // Blocks repeat presses while a request is pending.
            if(!this.touchable)
            {
                return;
            }

            bool isHavCowboy = false;
            bool isHavFood = false;
            string selectedPage = status.selectedPage;
            // The selection is read from the list node for the current page; the tier page needs
            // no selection.
            if(selectedPage == Upgrade)
            {
                isHavCowboy = upgradeLevelNode.selectedCowboyList.Count != 0;
                isHavFood = upgradeLevelNode.selectedFoodDic.Count != 0;
            }else if(selectedPage == Promote)
            {
                isHavCowboy = upgradeStarNode.selectedCowboyList.Count != 0;
                isHavFood = upgradeStarNode.selectedFoodDic.Count != 0;
            }

            // With no cowboy and no food selected on the upgrade or promote page, only a prompt
            // appears.
            if(!isHavCowboy && !isHavFood && selectedPage != Tier)
            {
                string title = Common.LocalizedStringForKey("costCowboys");
                string content = Common.LocalizedStringForKey("cowboyNoChecked");

                this.showPopupsWindow(title, content, true);
                return;
            }

            // Gold is checked against the cached _totalCount, so a stale total from an earlier
            // selection would be checked instead.
            ObjectKeyCount golkKeyCount = new ObjectKeyCount("resourceGold", _totalCount);

            ServerErrorCode result = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(new List<ObjectKeyCount>(){golkKeyCount});
            if(result != ServerErrorCode.NO_ERROR)
            {
                PopupManager.ProcessErrorCodeForLackCount(result, golkKeyCount.Count);
            }else{
                // The tier page sends at once and skips the mining and team checks.
                if(selectedPage == Tier)
                {
                    gotoUpgradeOrPromote();
                    return;
                }
                bool isInMining = false;
                bool isInTeam = false;

                List<int> selectedCowboyList = new List<int>();
                if(status.selectedPage == Promote)
                {
                    selectedCowboyList = upgradeStarNode.selectedCowboyList;
                }else
                {
                    selectedCowboyList = upgradeLevelNode.selectedCowboyList;
                }

                List<ForemanData> inManPowerForemanList = DataHandler<ForemanDataHandler>.Instance.getInMantoForemans();
                List<ForemanData> inTeamForemanList = DataHandler<ForemanDataHandler>.Instance.getInTeamForemans();
                    
                // Each loop stops at the first selected cowboy found in its list, so each flag
                // ends true if any selected cowboy is busy in that role.
                foreach(ForemanData data in inManPowerForemanList)
                {
                    isInMining = selectedCowboyList.Contains(data.Id);
                    if(isInMining)
                    {
                        break;
                    }
                }
                    
                foreach(ForemanData data in inTeamForemanList)
                {
                    isInTeam = selectedCowboyList.Contains(data.Id);
                    if(isInTeam)
                    {
                        break;
                    }
                }
                    
                // Cowboys that are both mining and in a team are reported first, then team, then
                // mining. Each popup is OK/Cancel, so the player can still go ahead.
                if(isInMining && isInTeam)
                {
                    string title = Common.LocalizedStringForKey("costCowboys");
                    string content = Common.LocalizedStringForKey("cowboyInMiningAndInTeam");
                    this.showPopupsWindow(title, content, false);
                    return;
                }
                
                if(isInTeam)
                {
                    string title = Common.LocalizedStringForKey("costCowboys");
                    string content = Common.LocalizedStringForKey("cowboyInTeam");
                    this.showPopupsWindow(title, content, false);
                    return;
                }
                    
                if(isInMining)
                {
                    string title = Common.LocalizedStringForKey("costCowboys");
                    string content = Common.LocalizedStringForKey("cowboyInMining");
                    this.showPopupsWindow(title, content, false);
                    return;
                }
                gotoUpgradeOrPromote();
            }

             // Only the gold-shortfall path and the direct gotoUpgradeOrPromote call reach this
             // point; every earlier return skips both lines.
             _isMaxLevelUpgradeSkill = _foremanData.IsMaxLevel;
            NotificationCenter.Default.Post("GuideStepInTouchConsumptionCowboyUpdateNotification");

        }
    }
}
