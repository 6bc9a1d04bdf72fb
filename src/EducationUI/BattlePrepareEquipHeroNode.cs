/*
 * Hero slot of the battle preparation equip view. By index, it binds a status controller, two
 * background images, two groups at indices 6 and 17, and an avatar component. It also binds weapon
 * and armor equipment buttons, a name text, a skill node and five stat sub-components. All
 * references are fixed by child position when ConstructFromXML runs, so the package layout and
 * these indices must change together.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class BattlePrepareEquipHeroNode : GComponent
    {
        public Controller status;
        public GImage bgRed;
        public GImage selectedBg;
        public GGroup noCowboyGroup;
        public GComponent avatar;
        public BattlePrepareEquipmentButton weaponIconNode;
        public BattlePrepareEquipmentButton armorIconNode;
        public GTextField nameLabel;
        public BattlePrepareEquipHeroSkillNode skillNode;
        public GComponent healthNode;
        public GComponent damageNode;
        public GComponent bulletCountNode;
        public GComponent bulletFillNode;
        public GComponent combatNode;
        public GGroup hadCowboyGroup;
        public const string URL = "ui://i5c3g3lshmks6p";

        public static BattlePrepareEquipHeroNode CreateInstance()
        {
            return (BattlePrepareEquipHeroNode) UIPackage.CreateObject("EducationUI", "BattlePrepareEquipHeroNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            this.bgRed = (GImage) base.GetChildAt(0);
            this.selectedBg = (GImage) base.GetChildAt(1);
            // Indices 2 to 5 are skipped. All bindings share one child list, so inserting a child
            // before index 17 in the package shifts every later field.
            this.noCowboyGroup = (GGroup) base.GetChildAt(6);
            this.avatar = (GComponent) base.GetChildAt(7);
            // These two casts need their children created as BattlePrepareEquipmentButton, so that
            // type must be registered for its package item before this node is built.
            this.weaponIconNode = (BattlePrepareEquipmentButton) base.GetChildAt(8);
            this.armorIconNode = (BattlePrepareEquipmentButton) base.GetChildAt(9);
            this.nameLabel = (GTextField) base.GetChildAt(10);
            this.skillNode = (BattlePrepareEquipHeroSkillNode) base.GetChildAt(11);
            // The five stat nodes are kept as plain GComponent, so callers reach their inner parts
            // through the component API rather than through typed fields.
            this.healthNode = (GComponent) base.GetChildAt(12);
            this.damageNode = (GComponent) base.GetChildAt(13);
            this.bulletCountNode = (GComponent) base.GetChildAt(14);
            this.bulletFillNode = (GComponent) base.GetChildAt(15);
            this.combatNode = (GComponent) base.GetChildAt(16);
            this.hadCowboyGroup = (GGroup) base.GetChildAt(17);
        }
    }
}
