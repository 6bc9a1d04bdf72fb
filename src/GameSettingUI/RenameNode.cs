/*
 * Typed wrapper for the rename component. It binds an error text, a cost icon and cost label, a
 * text input and two buttons by child index after the base class builds it from package XML.
 */
namespace GameSettingUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class RenameNode : GComponent
    {
        public GTextField illegalTipsLabel;
        public GLoader costIcon;
        public GTextField costLabel;
        public GTextInput inputLabel;
        public GButton closeButton;
        public GButton confirmBtn;
        public const string URL = "ui://qrhivvygpekpq";

        public static RenameNode CreateInstance()
        {
            return (RenameNode) UIPackage.CreateObject("GameSettingUI", "RenameNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Children 0, 1, 3 and 4 stay unbound; the bound ones sit at index 2 and at indices 5
            // to 9.
            this.illegalTipsLabel = (GTextField) base.GetChildAt(2);
            this.costIcon = (GLoader) base.GetChildAt(5);
            this.costLabel = (GTextField) base.GetChildAt(6);
            this.inputLabel = (GTextInput) base.GetChildAt(7);
            this.closeButton = (GButton) base.GetChildAt(8);
            this.confirmBtn = (GButton) base.GetChildAt(9);
        }
    }
}
