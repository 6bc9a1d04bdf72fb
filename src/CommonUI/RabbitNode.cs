/*
 * Component from the CommonUI package with one controller, a loader and a text field, bound by
 * index once the base component exists. Callers can then reach the icon loader and the count text
 * directly.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class RabbitNode : GComponent
    {
        public Controller status;
        public GLoader rabbitIcon;
        public GTextField countLabel;
        public const string URL = "ui://qplaitbvzdwrtaco";

        public static RabbitNode CreateInstance()
        {
            return (RabbitNode) UIPackage.CreateObject("CommonUI", "RabbitNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            this.rabbitIcon = (GLoader) base.GetChildAt(0);
            this.countLabel = (GTextField) base.GetChildAt(1);
        }
    }
}
