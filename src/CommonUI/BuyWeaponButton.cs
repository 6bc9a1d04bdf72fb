using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public class BuyWeaponButton : GButton
    {
        public GImage bg;
        public GImage iconNode;

        public const string URL = "ui://qplaitbvp4w4ta9q";

        public BuyWeaponButton()
        {
        }

        public static BuyWeaponButton CreateInstance()
        {
            return (BuyWeaponButton)UIPackage.CreateObject("CommonUI", "BuyWeaponButton");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            bg = (GImage)GetChildAt(0);
            // Child 1 is not bound, and iconNode depends on being the third child.
            iconNode = (GImage)GetChildAt(2);
        }
    }
}
