using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public class CommonMaskNode : GComponent
    {
        public GGraph bgNode;

        public const string URL = "ui://qplaitbvld2cta5c";

        public CommonMaskNode()
        {
        }

        public static CommonMaskNode CreateInstance()
        {
            return (CommonMaskNode)UIPackage.CreateObject("CommonUI", "CommonMaskNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // bgNode is a GGraph, so the cast fails if the package puts an image or other object
            // first.
            bgNode = (GGraph)GetChildAt(0);
        }
    }
}
