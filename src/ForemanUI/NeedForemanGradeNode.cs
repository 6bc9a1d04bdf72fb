/*
 * Typed wrapper for a ForemanUI component exposing a star list and a tips text field. Both are
 * bound by child index after the base class builds the component from XML.
 */
namespace ForemanUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class NeedForemanGradeNode : GComponent
    {
        public GList starList;
        public GTextField tipsLabel;
        public const string URL = "ui://i08k0kn7msq815";

        public static NeedForemanGradeNode CreateInstance()
        {
            return (NeedForemanGradeNode) UIPackage.CreateObject("ForemanUI", "NeedForemanGradeNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Children 0 and 2 are left unbound.
            this.starList = (GList) base.GetChildAt(1);
            this.tipsLabel = (GTextField) base.GetChildAt(3);
        }
    }
}
