/*
 * Star wrapper that exposes its first controller as starStatus and child 1 as a loader for the
 * star icon. Child 0 is unbound, and the base build must run before either lookup.
 */
namespace SpeedUpPropsUseUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class UsePropStarNode : GComponent
    {
        public Controller starStatus;
        public GLoader starIcon;
        public const string URL = "ui://j8ry2sphv2u35";

        public static UsePropStarNode CreateInstance()
        {
            return (UsePropStarNode)UIPackage.CreateObject("SpeedUpPropsUseUI", "UsePropStarNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.starStatus = this.GetControllerAt(0);
            this.starIcon = (GLoader)this.GetChildAt(1);
        }
    }
}
