/*
 * One reward cell, built as a button, that exposes a type controller and four children: a
 * background image at index 0 and three nodes at indices 3, 4 and 5.
 */
namespace SpinRewardUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class SpinRewardCellNode : GButton
    {
        public Controller type;
        public GImage bg;
        public GLabel speedUpPropsNode;
        public GComponent foremanNode;
        public GComponent starNode;
        public const string URL = "ui://sewfrsh9k5i58";

        public static SpinRewardCellNode CreateInstance()
        {
            return (SpinRewardCellNode)UIPackage.CreateObject("SpinRewardUI", "SpinRewardCellNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // type is the first controller. Children 1 and 2 are unbound, so the bound positions
            // jump from 0 to 3 and all shift together if the layout inserts a child before them.
            this.type = this.GetControllerAt(0);
            this.bg = (GImage)this.GetChildAt(0);
            this.speedUpPropsNode = (GLabel)this.GetChildAt(3);
            this.foremanNode = (GComponent)this.GetChildAt(4);
            this.starNode = (GComponent)this.GetChildAt(5);
        }
    }
}
