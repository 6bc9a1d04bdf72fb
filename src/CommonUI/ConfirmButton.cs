using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public class ConfirmButton : GButton
    {
        public GImage background;

        public const string URL = "ui://qplaitbvlc6oa48";

        public ConfirmButton()
        {
        }

        public static ConfirmButton CreateInstance()
        {
            return (ConfirmButton)UIPackage.CreateObject("CommonUI", "ConfirmButton");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // background is set only in ConstructFromXML, so it stays null until that runs.
            background = (GImage)GetChildAt(0);
        }
    }
}
