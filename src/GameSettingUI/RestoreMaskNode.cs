/*
 * Typed wrapper for a GameSettingUI component whose first four children are a graph, an image, a
 * text field and a group. They are bound in index order after the base class builds it from XML.
 */
namespace GameSettingUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class RestoreMaskNode : GComponent
    {
        public GGraph bg;
        public GImage loadingBg;
        public GGroup loadingGrounp;
        public GTextField loadingLabel;
        public const string URL = "ui://qrhivvygqru1i";

        public static RestoreMaskNode CreateInstance()
        {
            return (RestoreMaskNode) UIPackage.CreateObject("GameSettingUI", "RestoreMaskNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = (GGraph) base.GetChildAt(0);
            this.loadingBg = (GImage) base.GetChildAt(1);
            this.loadingLabel = (GTextField) base.GetChildAt(2);
            this.loadingGrounp = (GGroup) base.GetChildAt(3);
        }
    }
}
