using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public class BoostMultipleNode : GLabel
    {
        public GImage bg;

        public const string URL = "ui://qplaitbvg3petaa6";

        public BoostMultipleNode()
        {
        }

        public static BoostMultipleNode CreateInstance()
        {
            // The cast throws if the package item is not created as this class.
            return (BoostMultipleNode)UIPackage.CreateObject("CommonUI", "BoostMultipleNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            bg = (GImage)GetChildAt(0);
        }
    }
}
