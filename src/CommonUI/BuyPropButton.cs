using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public class BuyPropButton : GButton
    {
        public Controller state;
        public GImage bg;

        public const string URL = "ui://qplaitbvdqpma3g";

        public BuyPropButton()
        {
        }

        public static BuyPropButton CreateInstance()
        {
            return (BuyPropButton)UIPackage.CreateObject("CommonUI", "BuyPropButton");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers and children are indexed separately, so the two index 0 lookups here
            // read from different lists.
            state = GetControllerAt(0);
            bg = (GImage)GetChildAt(0);
        }
    }
}
