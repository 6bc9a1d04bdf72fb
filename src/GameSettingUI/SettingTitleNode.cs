/*
 * GLabel subclass that keeps the base label behavior and exposes its child 0 image as bg.
 * GameSettingUserInfoNode holds two instances of it.
 */
namespace GameSettingUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class SettingTitleNode : GLabel
    {
        public GImage bg;
        public const string URL = "ui://qrhivvygbqbx5";

        public static SettingTitleNode CreateInstance()
        {
            return (SettingTitleNode) UIPackage.CreateObject("GameSettingUI", "SettingTitleNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = (GImage) base.GetChildAt(0);
        }
    }
}
