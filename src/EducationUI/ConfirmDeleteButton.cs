/*
 * Button that binds two images, bg at child 0 and selectedIcon at child 1. No controller is read
 * in this class.
 */
namespace EducationUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class ConfirmDeleteButton : GButton
    {
        public GImage bg;
        public GImage selectedIcon;
        public const string URL = "ui://i5c3g3lsqhwxtadis8";

        public static ConfirmDeleteButton CreateInstance()
        {
            return (ConfirmDeleteButton) UIPackage.CreateObject("EducationUI", "ConfirmDeleteButton");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = (GImage) base.GetChildAt(0);
            this.selectedIcon = (GImage) base.GetChildAt(1);
        }
    }
}
