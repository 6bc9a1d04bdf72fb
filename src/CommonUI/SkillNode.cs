/*
 * Component from the CommonUI package that binds its first five children, including a nested
 * SkillDescNode and a group, to fields after base construction.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class SkillNode : GComponent
    {
        public GTextField battleSkillNoneLabel;
        public GLoader battleSkillIcon;
        public SkillDescNode descNode;
        public GGroup battleSkill;
        public GTextField miningSkillLabel;
        public const string URL = "ui://qplaitbvemkztaej";

        public static SkillNode CreateInstance()
        {
            return (SkillNode) UIPackage.CreateObject("CommonUI", "SkillNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.battleSkillNoneLabel = (GTextField) base.GetChildAt(0);
            this.battleSkillIcon = (GLoader) base.GetChildAt(1);
            // The child was built during the base call, so descNode's own two labels are already
            // bound when this cast runs.
            this.descNode = (SkillDescNode) base.GetChildAt(2);
            this.battleSkill = (GGroup) base.GetChildAt(3);
            this.miningSkillLabel = (GTextField) base.GetChildAt(4);
        }
    }
}
