/*
 * Typed wrapper for a GameSettingUI component whose single bound child is the image at index 0. It
 * is exposed as bar after the base class builds the component from package XML.
 */
namespace GameSettingUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class GameSettingProgressImage : GComponent
    {
        public GImage bar;
        public const string URL = "ui://qrhivvygbqbx7";

        public static GameSettingProgressImage CreateInstance()
        {
            return (GameSettingProgressImage) UIPackage.CreateObject("GameSettingUI", "GameSettingProgressImage");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.bar = (GImage) base.GetChildAt(0);
        }
    }
}
