/*
 * Typed wrapper for the CommonUI package's EquipmentNode component. CreateInstance builds it from
 * the package. ConstructFromXML then stores its three controllers, eight children and one
 * transition in fields by position, so callers can reach them without lookups.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class EquipmentNode : GComponent
    {
        public Controller status;
        public Controller equipmentStatus;
        public Controller bgStatus;
        public GLoader bg;
        public GImage sketchBg;
        public GLoader iconSketchSprite;
        public GImage selectedBg;
        public GLoader iconSprite;
        public StarGradeNode starNode;
        public GImage addIcon;
        public EquipmentLevelNode levelNode;
        public Transition labelAnimation;
        public const string URL = "ui://qplaitbvi925ta55";

        public static EquipmentNode CreateInstance()
        {
            return (EquipmentNode) UIPackage.CreateObject("CommonUI", "EquipmentNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            // The base call must run first, because it builds the child, controller and transition
            // lists that the indexed getters below read.
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            this.equipmentStatus = base.GetControllerAt(1);
            this.bgStatus = base.GetControllerAt(2);
            // Children are taken by display-list index, so reordering them in the editor breaks
            // these casts.
            this.bg = (GLoader) base.GetChildAt(0);
            this.sketchBg = (GImage) base.GetChildAt(1);
            this.iconSketchSprite = (GLoader) base.GetChildAt(2);
            this.selectedBg = (GImage) base.GetChildAt(3);
            this.iconSprite = (GLoader) base.GetChildAt(4);
            this.starNode = (StarGradeNode) base.GetChildAt(5);
            this.addIcon = (GImage) base.GetChildAt(6);
            this.levelNode = (EquipmentLevelNode) base.GetChildAt(7);
            this.labelAnimation = base.GetTransitionAt(0);
        }
    }
}
