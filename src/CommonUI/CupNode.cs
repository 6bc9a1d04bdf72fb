using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public class CupNode : GComponent
    {
        public Controller status;
        public Controller typeStatus;
        public GImage background;
        public GTextField countLabel;
        public GLoader resourceIcon;

        public const string URL = "ui://qplaitbvqu6ita62";

        public CupNode()
        {
        }

        public static CupNode CreateInstance()
        {
            return (CupNode)UIPackage.CreateObject("CommonUI", "CupNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            status = GetControllerAt(0);
            typeStatus = GetControllerAt(1);
            background = (GImage)GetChildAt(0);
            countLabel = (GTextField)GetChildAt(1);
            // resourceIcon is a GLoader, so its image is picked at run time by setting its url
            // rather than fixed in the package.
            resourceIcon = (GLoader)GetChildAt(2);
        }
    }
}
