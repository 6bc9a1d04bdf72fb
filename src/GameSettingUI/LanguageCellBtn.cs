/*
 * GButton subclass that keeps the base button behavior and also exposes controller 0 and the
 * loader at child 0. Both are bound after the base class builds the button from package XML.
 */
namespace GameSettingUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class LanguageCellBtn : GButton
    {
        public GLoader bg;
        public Controller status;
        public const string URL = "ui://qrhivvygbqbxd";

        public static LanguageCellBtn CreateInstance()
        {
            return (LanguageCellBtn) UIPackage.CreateObject("GameSettingUI", "LanguageCellBtn");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            this.bg = (GLoader) base.GetChildAt(0);
        }
    }
}
