/*
 * Typed view over the inner daily-rewards panel, filled in when ConstructFromXML runs. It binds a
 * title, a background image, two buttons and a list from children 2 to 6, and DailyRewardsMainNode
 * holds it as its first child.
 */
namespace DailyUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class DailyRewardsNode : GComponent
    {
        public GTextField titleLabel;
        public GImage bgImage;
        public GButton grabButton;
        public GButton closeButton;
        public GList list;
        public const string URL = "ui://ziuctg17p53lg";

        public static DailyRewardsNode CreateInstance()
        {
            return (DailyRewardsNode) UIPackage.CreateObject("DailyUI", "DailyRewardsNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Children 0 and 1 are not bound. Each cast throws if the child at that position is of
            // another type.
            this.titleLabel = (GTextField) base.GetChildAt(2);
            this.bgImage = (GImage) base.GetChildAt(3);
            this.grabButton = (GButton) base.GetChildAt(4);
            this.closeButton = (GButton) base.GetChildAt(5);
            this.list = (GList) base.GetChildAt(6);
        }
    }
}
