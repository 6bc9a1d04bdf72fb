/*
 * Component from the CommonUI package that binds one controller and its first four children to
 * fields after the base component is built. The children are three text fields and an image.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class MiningSkillNode : GComponent
    {
        public Controller status;
        public GTextField battleSkillLabel;
        public GImage activateIcon;
        public GTextField miningSpeedLabel;
        public GTextField idelLabel;
        public const string URL = "ui://qplaitbvl8qitaeb";

        public static MiningSkillNode CreateInstance()
        {
            return (MiningSkillNode) UIPackage.CreateObject("CommonUI", "MiningSkillNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // The controller is read at index 0, so it must stay the first controller defined on
            // the component.
            this.status = base.GetControllerAt(0);
            this.battleSkillLabel = (GTextField) base.GetChildAt(0);
            this.activateIcon = (GImage) base.GetChildAt(1);
            this.miningSpeedLabel = (GTextField) base.GetChildAt(2);
            this.idelLabel = (GTextField) base.GetChildAt(3);
        }
    }
}
