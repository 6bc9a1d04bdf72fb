using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    /// <summary>
    /// An alert frame that binds its background image. BattlePrepareInfoNode casts its first child
    /// to this type.
    /// </summary>
    public class CommonAlertNode : GLabel
    {
        public GImage background;

        public const string URL = "ui://qplaitbvdw85ta4u";

        public CommonAlertNode()
        {
        }

        public static CommonAlertNode CreateInstance()
        {
            return (CommonAlertNode)UIPackage.CreateObject("CommonUI", "CommonAlertNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // The image must stay first among the children, or this cast fails during
            // construction.
            background = (GImage)GetChildAt(0);
        }
    }
}
