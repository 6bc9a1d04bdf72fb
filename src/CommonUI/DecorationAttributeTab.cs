using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public class DecorationAttributeTab : GComponent
    {
        public GImage bg;
        public GTextField countLabel;

        public const string URL = "ui://qplaitbvs21etaan";

        public DecorationAttributeTab()
        {
        }

        public static DecorationAttributeTab CreateInstance()
        {
            return (DecorationAttributeTab)UIPackage.CreateObject("CommonUI", "DecorationAttributeTab");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            bg = (GImage)GetChildAt(0);
            // Both bindings depend on child order, with the image first and the text field second.
            countLabel = (GTextField)GetChildAt(1);
        }
    }
}
