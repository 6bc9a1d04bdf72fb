/*
 * Typed wrapper for a ForemanUI component with a controller and two buttons. All three are bound
 * by index after the base class builds the component from package XML.
 */
namespace ForemanUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class CurrentButtons : GComponent
    {
        public GButton improveBtn;
        public GButton knockOffButton;
        public Controller status;
        public const string URL = "ui://i08k0kn7w1ot1e";

        public static CurrentButtons CreateInstance()
        {
            return (CurrentButtons) UIPackage.CreateObject("ForemanUI", "CurrentButtons");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Controller 0 is bound before the children; the order here doesn't matter, since
            // everything exists once the base call returns.
            this.status = base.GetControllerAt(0);
            this.knockOffButton = (GButton) base.GetChildAt(0);
            this.improveBtn = (GButton) base.GetChildAt(1);
        }
    }
}
