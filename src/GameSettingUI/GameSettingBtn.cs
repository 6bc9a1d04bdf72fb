/*
 * GButton subclass exposing the image at child 0 as bg, bound after the base class builds the
 * button from package XML. CreateInstance needs GameSettingUIBinder.BindAll to have run first.
 */
namespace GameSettingUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class GameSettingBtn : GButton
    {
        public GImage bg;
        public const string URL = "ui://qrhivvygbqbxa";

        public static GameSettingBtn CreateInstance()
        {
            return (GameSettingBtn) UIPackage.CreateObject("GameSettingUI", "GameSettingBtn");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = (GImage) base.GetChildAt(0);
        }
    }
}
