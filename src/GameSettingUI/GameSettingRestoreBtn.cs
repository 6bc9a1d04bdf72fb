/*
 * GButton subclass exposing its child 0 image as bg, bound after the base class builds it from
 * XML. GameSettingUserInfoNode uses this type for two of its buttons.
 */
namespace GameSettingUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class GameSettingRestoreBtn : GButton
    {
        public GImage bg;
        public const string URL = "ui://qrhivvygqru1h";

        public static GameSettingRestoreBtn CreateInstance()
        {
            return (GameSettingRestoreBtn) UIPackage.CreateObject("GameSettingUI", "GameSettingRestoreBtn");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = (GImage) base.GetChildAt(0);
        }
    }
}
