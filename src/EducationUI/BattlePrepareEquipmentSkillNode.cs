/*
 * Shows an equipment item's skill. reload sets the hadSkill controller to "YES" or "NO" from
 * HadSkill. When the item has a skill, it also takes the icon and the description for the item's
 * skill level from the config's SkillConfig.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;
using Spine;

namespace EducationUI
{
    public class BattlePrepareEquipmentSkillNode : GComponent
    {
        public Controller hadSkill;
        public GImage skillBg;
        public GLoader skillIcon;
        public GTextField skillDescLabel;

        public const string URL = "ui://i5c3g3lsl8x1adin5";

        public BattlePrepareEquipmentSkillNode()
        {
        }

        public void reload(IEquipmentData data)
        {
            if(data.HadSkill)
            {
                this.hadSkill.selectedPage = "YES";
                EquipmentSkillEduConfig skillConfig = data.Config.SkillConfig;
                this.skillIcon.url = skillConfig.ShowIconUrl;
                // The text depends on SkillLevel, so one config shows different descriptions at
                // different levels. On "NO", the icon and text keep their previous values.
                this.skillDescLabel.text = skillConfig.GetShowDescLevelStr(data.SkillLevel);
            }
            else
            {
                this.hadSkill.selectedPage = "NO";
            }
        }

        public static BattlePrepareEquipmentSkillNode CreateInstance()
        {
            return (BattlePrepareEquipmentSkillNode)UIPackage.CreateObject("EducationUI", "BattlePrepareEquipmentSkillNode");
        }

        public override void ConstructFromXML(XML xml)
        {

            base.ConstructFromXML(xml);

            // Controller 0 and children 0-2 are bound by index and must match the package layout.
            this.hadSkill = this.GetControllerAt(0);
            this.skillBg = (GImage)this.GetChildAt(0);
            this.skillIcon = (GLoader)this.GetChildAt(1);
            this.skillDescLabel = (GTextField)this.GetChildAt(2);
        }
    }
}
