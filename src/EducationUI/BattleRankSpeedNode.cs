/*
 * Wrapper whose only binding is a GLabel at child 0, exposed as speedUpPropsNode. As a GLabel, it
 * carries the standard title and icon properties for callers to set.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class BattleRankSpeedNode : GComponent
    {
        public GLabel speedUpPropsNode;
        public const string URL = "ui://i5c3g3lsmzb4taditp";

        public static BattleRankSpeedNode CreateInstance()
        {
            return (BattleRankSpeedNode) UIPackage.CreateObject("EducationUI", "BattleRankSpeedNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.speedUpPropsNode = (GLabel) base.GetChildAt(0);
        }
    }
}
