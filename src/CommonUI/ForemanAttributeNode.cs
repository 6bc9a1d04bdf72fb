/*
 * Fills a foreman attribute panel with health, damage, bullet count, fill time, battle skill and
 * mining details. ConstructFromXML binds the public fields to package children by index, so it has
 * to run before either reloadData overload. The config overload reads every value from a
 * ForemanConfig. The data overload reads stats from a ForemanData but takes the battle skill from
 * that data's Config. Both overloads size the mining-speed text by the current language, and only
 * the config overload sets the mining node's status page.
 */
using UnityEngine;
using FairyGUI;
using DG.Tweening;
using GameLib.NotificationCenter;

using DragonBones;
using UnityEngine.Assertions;
using CommonUI;

namespace CommonUI
{
    public class ForemanAttributeNode : GComponent
    {
        /// <summary>
        /// Holds the config last shown; both overloads set it, the data overload taking it from
        /// foremanData.Config.
        /// </summary>
        ForemanConfig _foremanConfig;
        /// <summary>
        /// Set only by the ForemanData overload; the config overload leaves it as it was.
        /// </summary>
        ForemanData _foremanData;

        public GImage propertyBg;
        public GTextField attributesLabel;
        public AttributeNode healthInfo;
        public AttributeNode damageInfo;
        public AttributeNode bulletInfo;
        public AttributeNode fillTimeInfo;
        public MiningSkillNode miningSkillNode;
        public SkillNode skillNode;


        public const string URL = "ui://qplaitbvhgjetaed";

        public ForemanAttributeNode()
        {

        }

        /// <summary>
        /// Shows a foreman from static config alone, including the mining status page that the data
        /// overload does not touch.
        /// </summary>
        public void reloadData(ForemanConfig foremanConfigData)
        {
            _foremanConfig = foremanConfigData;

            healthInfo.valueCount = _foremanConfig.Health;
            damageInfo.valueCount = _foremanConfig.Damage;
            bulletInfo.valueCount = _foremanConfig.BulletCount;
            fillTimeInfo.valueLabel.text = _foremanConfig.FillTime + " s";
            // HadSkill picks which of two elements is visible: the skill icon with its
            // description, or the "none" label.
            if (_foremanConfig.HadSkill) {
                // Scrolls the description back to the top so an offset left from a previous
                // foreman's text does not carry over.
                skillNode.descNode.scrollPane.posY = 0;
                HeroSkillConfig skillConfig = _foremanConfig.HeroSkillData;
                skillNode.battleSkillIcon.url = skillConfig.IconUrl;
                skillNode.descNode.battleSkillTitleLabel.text = skillConfig.SkillNameDesc;
                skillNode.descNode.battleSkillDecLabel.text = skillConfig.SkillContentDesc;
                skillNode.battleSkill.visible = true;
                skillNode.battleSkillNoneLabel.visible = false;
            }else{
                skillNode.battleSkill.visible = false;
                skillNode.battleSkillNoneLabel.visible = true;
            }

            MiningSkillNode SkillNode = miningSkillNode;
            // Per-minute passive count; it drives both the idle label text and the status page
            // chosen below.
            int SkillCnt = _foremanConfig.PassiveAbilitySkillCountInMinute;
            float OreSpeedRate = _foremanConfig.OreSpeedRate;
            // The rate fills the {0} slot of the localized template; for example, 1.5 gives
            // "Mining Speed X1.5" with the English key.
            SkillNode.miningSpeedLabel.text = string.Format(Common.LocalizedStringForKey("Mining Speed X{0}", true), OreSpeedRate);
            // TextFormat is copied out, changed, and assigned back further down; the new size
            // takes effect only on that assignment.
            TextFormat tf = SkillNode.miningSpeedLabel.textFormat;
            // German and French get size 35 and every other language gets 55.
            if (Common.GetCurrentLanguage() == "de" || Common.GetCurrentLanguage() == "fr")
            {
                tf.size = 35;
            }
            else
            {
                tf.size = 55;
            }
            SkillNode.miningSpeedLabel.textFormat = tf;
            // The idle label combines the count, formatted by ObjectConvert.toMPString, with the
            // localized minutes unit.
            SkillNode.idelLabel.text = string.Format(Common.LocalizedStringForKey("idle speed: {0}/{1}", true), ObjectConvert.toMPString(SkillCnt), Common.LocalizedStringForKey("MINS",true));
            // A zero or negative count selects the "none" page; any positive count selects "idel".
            if (SkillCnt<=0)
            {
                SkillNode.status.selectedPage = "none";
            }
            else
            {
                SkillNode.status.selectedPage = "idel";
            }


            attributesLabel.text = Common.LocalizedStringForKey("ATTRIBUTES", true);
    }

    /// <summary>
    /// Shows a live foreman. Health, damage, bullets, fill time and mining values come from the
    /// data, and the skill comes from its config.
    /// </summary>
    public void reloadData(ForemanData foremanData)
    {
        _foremanData = foremanData;
        // Skill visibility and texts below are read from this config, not from per-instance data.
        _foremanConfig = foremanData.Config;

        healthInfo.valueCount = foremanData.Health;
        damageInfo.valueCount = foremanData.Damage;
        bulletInfo.valueCount = foremanData.BulletCount;
        fillTimeInfo.valueLabel.text = foremanData.FillTime + " s";
        if (_foremanConfig.HadSkill)
        {
            skillNode.descNode.scrollPane.posY = 0;
            HeroSkillConfig skillConfig = _foremanConfig.HeroSkillData;
            skillNode.battleSkillIcon.url = skillConfig.IconUrl;
            skillNode.descNode.battleSkillTitleLabel.text = skillConfig.SkillNameDesc;
            skillNode.descNode.battleSkillDecLabel.text = skillConfig.SkillContentDesc;
            skillNode.battleSkill.visible = true;
            skillNode.battleSkillNoneLabel.visible = false;
        }
        else
        {
            skillNode.battleSkill.visible = false;
            skillNode.battleSkillNoneLabel.visible = true;
        }

        MiningSkillNode SkillNode = miningSkillNode;
        // Unlike the config overload, these mining values come from the instance data.
        int SkillCnt = _foremanData.PassiveAbilitySkillCountInMinute;
        float OreSpeedRate = _foremanData.OreSpeedRate;
        SkillNode.miningSpeedLabel.text = string.Format(Common.LocalizedStringForKey("Mining Speed X{0}", true), OreSpeedRate);
        TextFormat tf = SkillNode.miningSpeedLabel.textFormat;
        if (Common.GetCurrentLanguage() == "de" || Common.GetCurrentLanguage() == "fr")
        {
            tf.size = 35;
        }
        else
        {
            tf.size = 55;
        }
        SkillNode.miningSpeedLabel.textFormat = tf;
        SkillNode.idelLabel.text = string.Format(Common.LocalizedStringForKey("idle speed: {0}/{1}", true), ObjectConvert.toMPString(SkillCnt), Common.LocalizedStringForKey("MINS",true));

        attributesLabel.text = Common.LocalizedStringForKey("ATTRIBUTES", true);
    }

	/// <summary>
	/// Builds the component from the "CommonUI" package; the cast depends on the package item being
	/// bound to this class.
	/// </summary>
	static public ForemanAttributeNode CreateInstance()
	{
		return (ForemanAttributeNode)UIPackage.CreateObject("CommonUI", "ForemanAttributeNode");
	}

	/// <summary>
	/// Binds fields by child position, so the children's order in the package must match these
	/// indices; skillNode is child 8.
	/// </summary>
	public override void ConstructFromXML(FairyGUI.Utils.XML xml)
	{
		base.ConstructFromXML(xml);

        propertyBg = (GImage)GetChildAt(0);
        attributesLabel = (GTextField)GetChildAt(1);
        healthInfo = (AttributeNode)GetChildAt(2);
        damageInfo = (AttributeNode)GetChildAt(3);
        bulletInfo = (AttributeNode)GetChildAt(4);
        fillTimeInfo = (AttributeNode)GetChildAt(5);
        miningSkillNode = (MiningSkillNode)GetChildAt(6);
        skillNode = (SkillNode)GetChildAt(8);
    }
}
}
