/*
 * Shows a foreman's skill icon and name, or a no-skill state, through the hadSkill controller.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace EducationUI
{
	public class BattlePrepareHeroSkillNode: GComponent
	{
		public static BattlePrepareHeroSkillNode CreateInstance()
		{
			return (BattlePrepareHeroSkillNode)UIPackage.CreateObject("EducationUI", "BattlePrepareHeroSkillNode");
		}

		public Controller hadSkill;
		public GLoader skillIcon;
		public GTextField skillName;
		public GTextField noneTipsLabel;
		public const string URL = "ui://i5c3g3lsl8x1adin2";

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			hadSkill = GetControllerAt(0);
			skillIcon = (GLoader)GetChildAt(2);
			skillName = (GTextField)GetChildAt(3);
			noneTipsLabel = (GTextField)GetChildAt(4);
		}

		public void reload (ForemanData data)
		{
			// Whether a skill exists is decided by SkillIds, but what is shown comes from the
			// config's HeroSkillData. If that is null, the "YES" page keeps the earlier icon and
			// text.
			if (DictionaryConvert.isEmpty (data.SkillIds)) {
				hadSkill.selectedPage = "NO";
			} else {
				hadSkill.selectedPage = "YES";

                HeroSkillConfig skillData = data.Config.HeroSkillData;

				if (skillData != null) {
					skillIcon.url = skillData.IconUrl;
					skillName.text = skillData.SkillNameDesc;
				}
			}
		}
	}
}
