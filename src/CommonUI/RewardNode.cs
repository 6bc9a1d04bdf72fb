/*
 * Label from the CommonUI package whose child at index 0 is a loader kept in resourceIcon, bound
 * once the base label has been constructed.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class RewardNode : GLabel
    {
        public GLoader resourceIcon;
        public const string URL = "ui://qplaitbvsxw7ta54";

        public static RewardNode CreateInstance()
        {
            return (RewardNode) UIPackage.CreateObject("CommonUI", "RewardNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.resourceIcon = (GLoader) base.GetChildAt(0);
        }
    }
}
