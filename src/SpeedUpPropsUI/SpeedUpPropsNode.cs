/*
 * Wrapper for the speed-up props panel that exposes a list, a close button and a mask graph from
 * children 3, 4 and 6. Children 0 to 2 and 5 stay unbound, and the casts throw if a child at one
 * of these positions changes type.
 */
namespace SpeedUpPropsUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class SpeedUpPropsNode : GComponent
    {
        public GList list;
        public GButton closeButton;
        public GGraph maskBg;
        public const string URL = "ui://hjhe94y7gjn5s";

        public static SpeedUpPropsNode CreateInstance()
        {
            return (SpeedUpPropsNode)UIPackage.CreateObject("SpeedUpPropsUI", "SpeedUpPropsNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.list = (GList)this.GetChildAt(3);
            this.closeButton = (GButton)this.GetChildAt(4);
            this.maskBg = (GGraph)this.GetChildAt(6);
        }
    }
}
