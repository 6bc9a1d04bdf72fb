/*
 * Shows one foreman's attribute panel: damage, health, fill time, bullet count and a mining-speed
 * line, plus level text, star grade and skill description. awake maps five child components, cast
 * to AttributePromoteNode, under fixed string keys; four of those keys are also looked up in the
 * upgrade data dictionary. reload must run first, because it stores the ForemanData that
 * reloadAtrribute, restStarAtrribute and showUpgradeTier read. reloadAtrribute then previews an
 * upgrade by comparing each attribute with its upgraded value and switching each node's add-value
 * page. It also writes parentNode.isWillMaxLevel from the role node's experience bar, which reload
 * resets to false.
 */
using GameLib.NotificationCenter;
using UnityEngine;
using FairyGUI;
using System.Collections.Generic;
using GameLib;

namespace CowboyPackUI
{
    public class CowboyAttributeNode : GComponent
    {
        public const string URL = "ui://gb6c1bmsmgpl38";

        /// <summary>
        /// Set by reloadAtrribute and holds the previewed level, added experience, ore speed rate
        /// and upgraded attribute dictionary.
        /// </summary>
        private ForemanUpgradeInfoData _foremanUpgradeData;
        /// <summary>
        /// Stored by reload; restStarAtrribute, reloadAtrribute and showUpgradeTier all read it, so
        /// reload must be called before any of them.
        /// </summary>
        private ForemanData _foremanData;
        /// <summary>
        /// Keyed by attribute name, filled once in awake and set to null in onDestroy.
        /// </summary>
        private Dictionary<string, CommonUI.AttributePromoteNode> _attributeDict;

        //Show effect
        private const string None = "none"; 
        private const string Checked = "checked"; 
        /// <summary>
        /// PageShow marks an attribute whose previewed value rises; PageShowUp marks a level rise
        /// on the level node.
        /// </summary>
        private const string PageShow = "show"; 
        private const string PageShowUp = "showUp"; 
        private const string PageShowDown = "showDown"; 

        /// <summary>
        /// Must be assigned by the owner before reload, since this node writes its isWillMaxLevel
        /// and calls its roleNode's experience methods.
        /// </summary>
        public CowboyPromoteNode parentNode;

        public Controller status;
        public GImage propertyBg;
        public SkillDescNode skillDescNode;
        public GComponent activeSkillNode;
        public GComponent healthNode;
        public GComponent damageNode;
        public GComponent bulletFillNode;
        public GComponent bulletCountNode;
        public LevelNode propertyLevelNode;
        public GComponent starUpdagradeNode;

        /// <summary>
        /// awake runs after the base build, so the child fields bound in ConstructFromXML are
        /// already set when the dictionary is filled.
        /// </summary>
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            awake();
        }

        public override void Dispose()
        {
            onDestroy();
            base.Dispose();
        }

        private void awake()
        {
            _attributeDict = new Dictionary<string, CommonUI.AttributePromoteNode>();

            // Each child must really be an AttributePromoteNode, because the loop below and every
            // later reload dereference the cast result.
            CommonUI.AttributePromoteNode damageNodeON = damageNode as CommonUI.AttributePromoteNode;
            CommonUI.AttributePromoteNode healthNodeON = healthNode as CommonUI.AttributePromoteNode;
            CommonUI.AttributePromoteNode fillNodeON = bulletFillNode as CommonUI.AttributePromoteNode;
            CommonUI.AttributePromoteNode countNodeON = bulletCountNode as CommonUI.AttributePromoteNode;
            CommonUI.AttributePromoteNode activeSkillNodeON = activeSkillNode as CommonUI.AttributePromoteNode;

            _attributeDict.Add("damage", damageNodeON);
            _attributeDict.Add("health", healthNodeON);
            _attributeDict.Add("fillTime", fillNodeON);
            _attributeDict.Add("bulletCount", countNodeON);
            _attributeDict.Add("activeSkill", activeSkillNodeON);

            // Indexing back by key.Key reaches the same node key.Value holds, so each node ends
            // with valueKey equal to its dictionary key; for example, the damage node gets
            // "damage".
            foreach (var key in _attributeDict)
            {
                _attributeDict[key.Key].valueKey = key.Key;
            }
            
        }

        private void onDestroy()
        {
            _attributeDict = null;
        }

        /// <summary>
        /// Shows current stats with no upgrade preview: it resets isWillMaxLevel, writes the raw
        /// values, clears every add-value page and sets the level text. Passing isReloadSkill as
        /// false skips the skill description refresh.
        /// </summary>
        public void reload(ForemanData data, bool isReloadSkill = true)
        {
            parentNode.isWillMaxLevel = false;
            _foremanData = data;
            _attributeDict["damage"].valueIntCount = data.Damage;
            _attributeDict["health"].valueIntCount = data.Health;
            _attributeDict["fillTime"].valueFloadCount = data.FillTime;
            _attributeDict["bulletCount"].valueIntCount = data.BulletCount;
            _attributeDict["activeSkill"].valueLabel.text = string.Format(Common.LocalizedStringForKey("Mining Speed X{0}"), _foremanData.OreSpeedRate);

            // Clears any preview markers left by an earlier reloadAtrribute.
            foreach (var value in _attributeDict.Values)
            {
                value.addValueStatus.selectedPage = None;
            }

            if (data.IsMaxLevel)
            {
                propertyLevelNode.setLevelShowStatus(Common.LocalizedStringForKey("LV.MAX"), string.Empty, string.Empty);
            }
            else
            {
                string levelMess = string.Empty;
                // A nonzero MaxTier means levels are capped per tier, so the denominator is the
                // current tier's cap; e.g. level 12 with a tier cap of 20 shows LV.12/20 rather
                // than level over MaxLevel.
                if (data.MaxTier != 0)
                {
                    levelMess = string.Format(Common.LocalizedStringForKey("LV.{0}/{1}"), data.Level, data.CurrentTierMaxLevel);
                }
                else
                {
                    levelMess = string.Format(Common.LocalizedStringForKey("LV.{0}/{1}"), data.Level, data.MaxLevel);
                }
                propertyLevelNode.setLevelShowStatus(levelMess, string.Empty, string.Empty);
            }

            //Skill
            if (data.Config.HeroSkillData != null && isReloadSkill)
            {
                // The skill panel refreshes only when the config has hero skill data and the
                // caller asked for it.
                skillDescNode.reload(data);
            }
        }

        /// <summary>
        /// Returns the panel to the stored foreman's state after a star preview. It sets the star
        /// node to the current grade, rewrites the values each node holds, restores the
        /// mining-speed text, clears every add-value page and resets the role node's experience
        /// bar.
        /// </summary>
        public void restStarAtrribute()
        {
            CommonUI.CommonStarUpgradeNode starNode = starUpdagradeNode as CommonUI.CommonStarUpgradeNode;
            starNode.setCurrentGrade(_foremanData.Grade);
            foreach (var value in _attributeDict)
            {
                // Int values of zero and float values that pass FloatConvert's zero test are
                // skipped; only values a node holds are written again.
                if (value.Value.valueIntCount != 0)
                {
                    value.Value.valueIntCount = value.Value.valueIntCount;
                }
                if (!FloatConvert.isZero(value.Value.valueFloadCount))
                {
                    value.Value.valueFloadCount = value.Value.valueFloadCount;
                }
                if (value.Key == "activeSkill")
                {
                    value.Value.valueLabel.text = string.Format(Common.LocalizedStringForKey("Mining Speed X{0}"), _foremanData.OreSpeedRate);
                }

                value.Value.addValueStatus.selectedPage = None;
            }

            parentNode.roleNode.resetExpBar();
        }

        /// <summary>
        /// Previews an upgrade against the foreman stored by reload. It updates the star node,
        /// passes the total experience to the role node, then compares each attribute's upgraded
        /// value with the current one and highlights any rise.
        /// </summary>
        public void reloadAtrribute(ForemanUpgradeInfoData upgradeData, bool isUpgradeStar = false)
        {
            CommonUI.CommonStarUpgradeNode starNode = starUpdagradeNode as CommonUI.CommonStarUpgradeNode;
            starNode.reloadUpgradeStar(isUpgradeStar, _foremanData.IsMaxGrade, _foremanData.Grade, status.selectedPage);

            _foremanUpgradeData = upgradeData;
            int afterUpdateLevel = _foremanUpgradeData.Level;
            int currentLevel = _foremanData.Level;
            // Experience after the upgrade is the stored experience plus the added amount; e.g. 40
            // current plus 75 added passes 115 to reloadExp.
            int exp = _foremanUpgradeData.AddExp + _foremanData.Exp;

            // The bar's cap flag is true when the previewed level reaches the tier cap (tiered) or
            // MaxLevel (untiered), or when a star upgrade is shown; reloadExp's result becomes
            // parentNode.isWillMaxLevel.
            if (_foremanData.MaxTier != 0)
            {
                parentNode.isWillMaxLevel = parentNode.roleNode.reloadExp(exp, _foremanUpgradeData.Level == _foremanData.CurrentTierMaxLevel || isUpgradeStar);
            }
            else
            {
                parentNode.isWillMaxLevel = parentNode.roleNode.reloadExp(exp, _foremanUpgradeData.Level == _foremanData.MaxLevel || isUpgradeStar);
            }

            // FairyGUI UBB markup that colours an upgraded number.
            string multipleValue = "[color=#BCFD00]{0}[/color]";
            foreach (var value in _attributeDict)
            {
                string pageStatus = None;
                string currentLabel = string.Empty;
                bool isActiveSkill = value.Key == "activeSkill";
                bool isFillTime = value.Key == "fillTime";

                // With no added experience nothing is previewed: labels show current values and
                // every page stays at none.
                if (_foremanUpgradeData.AddExp > 0)
                {
                    //Data processed

                    if (isActiveSkill)
                    {
                        //skill
                        float addValue = _foremanUpgradeData.OreSpeedRate - _foremanData.OreSpeedRate;
                        // Only a higher ore speed rate is highlighted; an equal or lower rate
                        // keeps the current rate as plain text.
                        if (addValue > 0)
                        {
                            pageStatus = PageShow;
                            currentLabel = string.Format(Common.LocalizedStringForKey("Mining Speed X{0}"), string.Format(multipleValue, _foremanUpgradeData.OreSpeedRate));
                        }
                        else
                        {
                            currentLabel = string.Format(Common.LocalizedStringForKey("Mining Speed X{0}"), _foremanData.OreSpeedRate);
                        }

                        value.Value.isPlayEffect = addValue > 0f;
                    }
                    else if (isFillTime)
                    {
                        //FloatCount
                        float upgradeValue = DictionaryConvert.floatValue<string, object>(_foremanUpgradeData.Data, value.Key, 0f);
                        // A missing "fillTime" entry reads as 0 and so shows the current value.
                        // E.g. current 2.5 and upgraded 3.5 give addValue 1, so the page shows and
                        // the label reads a coloured 3.5 plus the seconds unit.
                        float addValue = upgradeValue - value.Value.valueFloadCount;
                        if (addValue > 0)
                        {
                            pageStatus = PageShow;
                            currentLabel = string.Format(multipleValue, upgradeValue) + " " + ConfigHandler<LocalizableDataHandler>.Instance.TimeUnitS;
                        }
                        else
                        {
                            currentLabel = ObjectConvert.toString(value.Value.valueFloadCount, null) + " " + ConfigHandler<LocalizableDataHandler>.Instance.TimeUnitS;
                        }

                        value.Value.isPlayEffect = addValue > 0f;
                    }
                    else
                    {
                        // Covers damage, health and bullet count. E.g. damage 120 upgraded to 150
                        // gives addValue 30, a coloured 150 through toMPString, page show and
                        // isPlayEffect true; a missing key reads as 0 and shows the current value.
                        int upgradeValue = DictionaryConvert.intValue<string, object>(_foremanUpgradeData.Data, value.Key, 0);
                        int addValue = upgradeValue - value.Value.valueIntCount;
                        if (addValue > 0)
                        {
                            pageStatus = PageShow;
                            currentLabel = string.Format(multipleValue, ObjectConvert.toMPString(upgradeValue));
                        }
                        else
                        {
                            currentLabel = ObjectConvert.toMPString(value.Value.valueIntCount);
                        }

                        value.Value.isPlayEffect = addValue > 0;
                    }
                }
                else
                {
                    //No data processed
                    if (isActiveSkill)
                    {
                        currentLabel = string.Format(Common.LocalizedStringForKey("Mining Speed X{0}"), _foremanData.OreSpeedRate);
                    }
                    else if (isFillTime)
                    {
                        currentLabel = ObjectConvert.toString(value.Value.valueFloadCount, null) + " " + ConfigHandler<LocalizableDataHandler>.Instance.TimeUnitS;
                    }
                    else
                    {
                        currentLabel = ObjectConvert.toMPString(value.Value.valueIntCount);
                    }

                }

                // Label and page are written for every node on both paths, so each call replaces
                // any earlier preview.
                value.Value.valueLabel.text = currentLabel;
                value.Value.addValueStatus.selectedPage = pageStatus;
            }

            //LevelMessage
            int upLevelValue = afterUpdateLevel - currentLevel;
            // The up page appears only when the level actually rises; e.g. 5 to 7 gives showUp,
            // while 5 to 5 gives none.
            string upStatus = None;
            if (upLevelValue > 0)
            {
                upStatus = PageShowUp;
            }

            string currentLevelMessage = string.Format(Common.LocalizedStringForKey("LV.{0}"), currentLevel);
            string afterUpgradeLevelMessage = string.Format(Common.LocalizedStringForKey("LV.{0}"), afterUpdateLevel);
            propertyLevelNode.setLevelShowStatus(currentLevelMessage, afterUpgradeLevelMessage, upStatus);
        }

        public void playEffect()
        {
            foreach (var item in _attributeDict.Values)
            {
                item.playEffectAnimation();
            }
        }

        /// <summary>
        /// Shows a tier-up preview. The first argument is the MAX LV text for the current level,
        /// and the second is the cap of the next tier at the same grade; e.g. level 20 with a
        /// next-tier cap of 30 shows MAX LV.20 then LV.30.
        /// </summary>
        public void showUpgradeTier()
        {
            string afterUpgradeLevelMessage = string.Format(Common.LocalizedStringForKey("MAX LV.{0}"), _foremanData.Level);
            string currentLevelMessage = string.Format(Common.LocalizedStringForKey("LV.{0}"), DataHandler<ForemanDataHandler>.Instance.GetForemanMaxLevelByTier(_foremanData.Grade, _foremanData.Tier + 1));
            propertyLevelNode.setLevelShowStatus(afterUpgradeLevelMessage, currentLevelMessage, PageShowUp);
        }

        public void showMaxLevel()
        {
            propertyLevelNode.setLevelShowStatus(Common.LocalizedStringForKey("LV.Max"), string.Empty, string.Empty);
        }

        public static CowboyAttributeNode CreateInstance()
        {
            return (CowboyAttributeNode)UIPackage.CreateObject("CowboyPackUI", "CowboyAttributeNode");
        }

        /// <summary>
        /// Binds fields by fixed controller and child index, so the indices must match the
        /// component's published layout; skipped indices are children with no field.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.status = GetControllerAt(0);
            this.propertyBg = (GImage)GetChildAt(0);
            this.skillDescNode = (SkillDescNode)GetChildAt(4);
            this.activeSkillNode = (GComponent)GetChildAt(6);
            this.healthNode = (GComponent)GetChildAt(7);
            this.damageNode = (GComponent)GetChildAt(8);
            this.bulletFillNode = (GComponent)GetChildAt(9);
            this.bulletCountNode = (GComponent)GetChildAt(10);
            this.propertyLevelNode = (LevelNode)GetChildAt(11);
            this.starUpdagradeNode = (GComponent)GetChildAt(12);
        }
    }
}
