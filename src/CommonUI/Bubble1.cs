using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public class Bubble1 : GLabel
    {
        public GImage bg;

        public const string URL = "ui://qplaitbvyii7tacz";

        public Bubble1()
        {
        }

        public static Bubble1 CreateInstance()
        {
            return (Bubble1)UIPackage.CreateObject("CommonUI", "Bubble1");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Child 0 must be a GImage or this cast throws during construction.
            bg = (GImage)GetChildAt(0);
        }
    }
}
