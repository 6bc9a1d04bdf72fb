/*
 * Shows a foreman's hero skill or an empty state. reload sets the hadSkill controller to "NO" when
 * the foreman's SkillIds are empty and to "YES" otherwise. In the "YES" case it fills the icon,
 * name and description from the config's HeroSkillData.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;
using Spine;

namespace EducationUI
{
    public class BattlePrepareEquipHeroSkillNode : GComponent {
        public Controller hadSkill;
        public GTextField skillName;
        public GTextField skillDescLabel;
        public GLoader skillIcon;

        public const string URL = "ui://i5c3g3lsl8x1adin3";

        public BattlePrepareEquipHeroSkillNode() {
        }

        public void reload(ForemanData data) {
            if (DictionaryConvert.isEmpty(data.SkillIds) == true) {
                this.hadSkill.selectedPage = "NO";
            } else {
                this.hadSkill.selectedPage = "YES";
                HeroSkillConfig heroSkillData = data.Config.HeroSkillData;
                // If SkillIds are present but there is no HeroSkillData, the page still reads
                // "YES" and the icon and texts keep whatever an earlier reload set.
                if (heroSkillData != null) {
                    this.skillIcon.url = heroSkillData.IconUrl;
                    this.skillName.text = heroSkillData.SkillNameDesc;
                    this.skillDescLabel.text = heroSkillData.SkillContentDesc;
                }
            }
        }

        public static BattlePrepareEquipHeroSkillNode CreateInstance() {
            return (BattlePrepareEquipHeroSkillNode)UIPackage.CreateObject("EducationUI", "BattlePrepareEquipHeroSkillNode");
        }

        public override void ConstructFromXML(XML xml) {
            base.ConstructFromXML(xml);

            // Controller 0 and children 2-4 are bound by index and must match the package layout.
            this.hadSkill = this.GetControllerAt(0);
            this.skillName = (GTextField)this.GetChildAt(2);
            this.skillDescLabel = (GTextField)this.GetChildAt(3);
            this.skillIcon = (GLoader)this.GetChildAt(4);
        }
    }
}
