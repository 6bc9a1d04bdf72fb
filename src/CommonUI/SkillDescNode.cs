/*
 * Component from the CommonUI package holding two text fields, battleSkillTitleLabel and
 * battleSkillDecLabel, bound from children 0 and 1 after base construction. SkillNode embeds one
 * of these as descNode.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class SkillDescNode : GComponent
    {
        public GTextField battleSkillTitleLabel;
        public GTextField battleSkillDecLabel;
        public const string URL = "ui://qplaitbvhnlktago";

        public static SkillDescNode CreateInstance()
        {
            return (SkillDescNode) UIPackage.CreateObject("CommonUI", "SkillDescNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.battleSkillTitleLabel = (GTextField) base.GetChildAt(0);
            this.battleSkillDecLabel = (GTextField) base.GetChildAt(1);
        }
    }
}
