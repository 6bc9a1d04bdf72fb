/*
 * Typed wrapper for a ForemanUI component with one controller and two buttons. They are fetched by
 * index once the base class has built the component from XML.
 */
namespace ForemanUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class ForemanButtons : GComponent
    {
        public GButton assignButton;
        public GButton improveButton;
        public Controller status;
        public const string URL = "ui://i08k0kn7w1ot1f";

        public static ForemanButtons CreateInstance()
        {
            return (ForemanButtons) UIPackage.CreateObject("ForemanUI", "ForemanButtons");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            // Assign sits at child 0 and improve at child 1. Both are GButton, so swapping them in
            // the package swaps the handlers silently instead of failing a cast.
            this.assignButton = (GButton) base.GetChildAt(0);
            this.improveButton = (GButton) base.GetChildAt(1);
        }
    }
}
