/*
 * Shows the stats panel for an equipment item in one of two modes. reload stores the data, picks
 * promote at max level and upgrade otherwise, then writes the health or damage value and the skill
 * description. setAttributeStatus can later be given upgrade info to preview a higher level, which
 * turns on the success state and shows both levels. Every method after reload reads the stored
 * data, so reload must run first.
 */
using System;
using FairyGUI;
using DG.Tweening;

namespace EquipmentForgeUI
{
	/// <summary>
	/// ForgeDescNode
	/// </summary>
	public class ForgeDescNode : GComponent
	{
		private IEquipmentData _equipmentData;

		/// <summary>
		/// This is rich-text markup: an inline arrow image, plus colour templates whose {0} is the
		/// skill count.
		/// </summary>
		private const string UpArrowIcon = "<img src='ui://CommonUI/IncreaseIcon' width='55' height='55'/>";
		private const string SkillCountColorBEFF00 = "[color=#BEFF00]+{0}[/color]";
		private const string SkillCountColorFFFFFF = "[color=#FFFFFF]+{0}[/color]";

		public FairyGUI.Controller status;
		public GImage propertyBg;
		public GRichTextField levelLabel;
		public ForgeAttributeNode attributeNode;
		public FairyGUI.GTextField  skillsDescLabel;
		public GComponent starUpdagradeNode;
		public FairyGUI.GTextField  skillCountLabel;
		public const string URL = "ui://2yjnquunmtfv4";

		public ForgeDescNode()
		{

		}

		public void reload(IEquipmentData data)
		{
			if(null == data)
			{
				return;
			}

			_equipmentData = data;

			if (data.IsMaxLevel == true)
			{
				selectedPromote();
			}
			else
			{
				selectedUpgrade();
			}

			// Armor shows health, and every other type shows damage.
			string valueStr = data.Type ==  EquipmentType.Armor ? data.GetShowHealth() : data.GetShowDamage();

			attributeNode.valueLabel.text = "+" + valueStr;
			attributeNode.status.selectedPage = data.Type == EquipmentType.Armor ? "health" : "damage";
			// Without a skill the description label is left as it was.
			if(data.HadSkill)
			{
				skillsDescLabel.text = data.Config.SkillConfig.GetShowDescLevelStr(data.SkillLevel);
			}
		}

		public void setAttributeStatus(EquipmentUpgradeInfoData data = null)
		{
			// A preview counts only when data is given and its level is above the stored level.
			// Null or an equal level shows the current values.
			bool bUp = (null != data && data.Level > _equipmentData.Level);

			attributeNode.addValueStatus.selectedPage = bUp ? "success" : "none";

			int skillCount = _equipmentData.SkillCount;

			string valueStr = string.Empty;

			if(_equipmentData.Type == EquipmentType.Armor)
            {
				valueStr = bUp ? data.GetShowHealth() : _equipmentData.GetShowHealth();
            }
            else
            {
				valueStr = bUp ? data.GetShowDamage() : _equipmentData.GetShowDamage();
            }
            
			attributeNode.valueLabel.text = "+" + valueStr;

			skillCountLabel.text = Common.LocalizedStringForKey("SKILL COUNT: ") + string.Format(SkillCountColorFFFFFF,skillCount);


			if(bUp)
			{
				// Stored level 5 with a preview of level 6 fills LV.5, then the arrow image, then
				// LV.6.
				levelLabel.text = string.Format(Common.LocalizedStringForKey("LV.{0} {1} LV.{2}"), _equipmentData.Level, UpArrowIcon, data.Level);
			}
			else
			{
				levelLabel.text = string.Format(Common.LocalizedStringForKey("LV.{0}"), _equipmentData.Level);
			}
		}

		public void selectedUpgrade()
		{
			// Called with no argument, so any preview is cleared before the mode is set. Its level
			// text is then replaced below.
			setAttributeStatus();

			status.selectedPage = "update";

			// Shows LV.MAX for a max-level item. reload itself sends only items below max level
			// here.
			if (_equipmentData.IsMaxLevel)
			{
				levelLabel.text = Common.LocalizedStringForKey("LV.MAX");
			}
			else
			{
				levelLabel.text = string.Format(Common.LocalizedStringForKey("LV.{0}"), _equipmentData.Level);
			}
		}

		public void selectedPromote()
		{
			setAttributeStatus();

			status.selectedPage = "promote";

			CommonUI.CommonStarUpgradeNode node = starUpdagradeNode as CommonUI.CommonStarUpgradeNode;
			// The star node receives the max-level and max-grade flags, the grade, and the promote
			// mode name.
			node.reloadUpgradeStar(_equipmentData.IsMaxLevel,_equipmentData.IsMaxGrade,_equipmentData.Grade, "promote");
		}

		public static ForgeDescNode CreateInstance()
		{
			return (ForgeDescNode)UIPackage.CreateObject("EquipmentForgeUI", "ForgeDescNode");
		}

		override public void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			propertyBg = (GImage)GetChildAt(0);
			levelLabel = (GRichTextField)GetChildAt(4);
			attributeNode = (ForgeAttributeNode)GetChildAt(5);
			skillsDescLabel = (FairyGUI.GTextField ) GetChildAt(6);
			starUpdagradeNode = (GComponent)GetChildAt(8);
			skillCountLabel = (FairyGUI.GTextField ) GetChildAt(9);
		}
	}
}
