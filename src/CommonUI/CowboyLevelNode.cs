using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public class CowboyLevelNode : GLabel
    {
        public GImage bg;

        public const string URL = "ui://qplaitbvtcuqta81";

        public CowboyLevelNode()
        {
        }

        public static CowboyLevelNode CreateInstance()
        {
            return (CowboyLevelNode)UIPackage.CreateObject("CommonUI", "CowboyLevelNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // A child other than a GImage at index 0 makes this cast throw.
            bg = (GImage)GetChildAt(0);
        }
    }
}
