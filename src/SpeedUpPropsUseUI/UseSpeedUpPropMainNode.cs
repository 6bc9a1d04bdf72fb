/*
 * Outer wrapper for the use-prop dialog that holds the inner UseSpeedUpPropNode at child 0 and a
 * close button at child 1. The inner cast works only when that type is registered first.
 */
namespace SpeedUpPropsUseUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class UseSpeedUpPropMainNode : GComponent
    {
        public UseSpeedUpPropNode mainNode;
        public GButton closeButton;
        public const string URL = "ui://j8ry2sphv2u30";

        public static UseSpeedUpPropMainNode CreateInstance()
        {
            return (UseSpeedUpPropMainNode)UIPackage.CreateObject("SpeedUpPropsUseUI", "UseSpeedUpPropMainNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.mainNode = (UseSpeedUpPropNode)this.GetChildAt(0);
            this.closeButton = (GButton)this.GetChildAt(1);
        }
    }
}
