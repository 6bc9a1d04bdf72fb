/*
 * Button from the CommonUI package that wraps a single EquipmentNode. ConstructFromXML keeps its
 * first child in node once the base button has been built.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class HeroEquipmentButton : GButton
    {
        public EquipmentNode node;
        public const string URL = "ui://qplaitbvi925ta56";

        public static HeroEquipmentButton CreateInstance()
        {
            return (HeroEquipmentButton) UIPackage.CreateObject("CommonUI", "HeroEquipmentButton");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.node = (EquipmentNode) base.GetChildAt(0);
        }
    }
}
