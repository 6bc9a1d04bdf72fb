/*
 * Label from the CommonUI package. Once the base label has loaded, its first transition is kept in
 * hikeUpTra so callers can play it directly.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class HikeUpTextAniNode : GLabel
    {
        public Transition hikeUpTra;
        public const string URL = "ui://qplaitbvmm00taai";

        public static HikeUpTextAniNode CreateInstance()
        {
            return (HikeUpTextAniNode) UIPackage.CreateObject("CommonUI", "HikeUpTextAniNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.hikeUpTra = base.GetTransitionAt(0);
        }
    }
}
