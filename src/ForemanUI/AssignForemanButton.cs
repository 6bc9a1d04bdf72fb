/*
 * Typed wrapper for a ForemanUI component made of a background image and a text field. They are
 * bound at child indices 0 and 1 after the base class builds them from XML.
 */
namespace ForemanUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class AssignForemanButton : GComponent
    {
        public GImage background;
        public GTextField label;
        public const string URL = "ui://i08k0kn7mjocc";

        public static AssignForemanButton CreateInstance()
        {
            return (AssignForemanButton) UIPackage.CreateObject("ForemanUI", "AssignForemanButton");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.background = (GImage) base.GetChildAt(0);
            this.label = (GTextField) base.GetChildAt(1);
        }
    }
}
