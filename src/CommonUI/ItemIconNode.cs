/*
 * Component from the CommonUI package holding one loader. After base construction, its child at
 * index 0 is cast to GLoader and kept in icon.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class ItemIconNode : GComponent
    {
        public GLoader icon;
        public const string URL = "ui://qplaitbvv5a516";

        public static ItemIconNode CreateInstance()
        {
            return (ItemIconNode) UIPackage.CreateObject("CommonUI", "ItemIconNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.icon = (GLoader) base.GetChildAt(0);
        }
    }
}
