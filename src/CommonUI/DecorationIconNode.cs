using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public class DecorationIconNode : GComponent
    {
        public GLoader iconSprite;

        public const string URL = "ui://qplaitbvs21etaao";

        public DecorationIconNode()
        {
        }

        public static DecorationIconNode CreateInstance()
        {
            return (DecorationIconNode)UIPackage.CreateObject("CommonUI", "DecorationIconNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // iconSprite stays null until ConstructFromXML runs.
            iconSprite = (GLoader)GetChildAt(0);
        }
    }
}
