/*
 * Spin reward window that holds a SpinRewardContentNode at child 0 and a close button at child 1.
 * The first cast works only when SpinRewardContentNode is registered for that child's item before
 * this window is built.
 */
namespace SpinRewardUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class SpinRewardNode : GComponent
    {
        public SpinRewardContentNode contentNode;
        public GButton closeButton;
        public const string URL = "ui://sewfrsh9k5i5c";

        public static SpinRewardNode CreateInstance()
        {
            return (SpinRewardNode)UIPackage.CreateObject("SpinRewardUI", "SpinRewardNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.contentNode = (SpinRewardContentNode)this.GetChildAt(0);
            this.closeButton = (GButton)this.GetChildAt(1);
        }
    }
}
