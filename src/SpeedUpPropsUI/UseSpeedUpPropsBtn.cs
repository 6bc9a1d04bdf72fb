/*
 * Button wrapper whose only binding is its first child as a loader named background; the base
 * button build must run before the lookup, and the cast needs child 0 to be a GLoader.
 */
namespace SpeedUpPropsUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class UseSpeedUpPropsBtn : GButton
    {
        public GLoader background;
        public const string URL = "ui://hjhe94y7gjn5v";

        public static UseSpeedUpPropsBtn CreateInstance()
        {
            return (UseSpeedUpPropsBtn)UIPackage.CreateObject("SpeedUpPropsUI", "UseSpeedUpPropsBtn");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.background = (GLoader)this.GetChildAt(0);
        }
    }
}
