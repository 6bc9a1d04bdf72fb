/*
 * Outer daily-rewards component whose single bound child, at index 0, is the inner
 * DailyRewardsNode. Its URL matches the one DailyUIBinder maps to this class.
 */
namespace DailyUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class DailyRewardsMainNode : GComponent
    {
        public DailyRewardsNode mainNode;
        public const string URL = "ui://ziuctg17jmw21";

        public static DailyRewardsMainNode CreateInstance()
        {
            return (DailyRewardsMainNode) UIPackage.CreateObject("DailyUI", "DailyRewardsMainNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.mainNode = (DailyRewardsNode) base.GetChildAt(0);
        }
    }
}
