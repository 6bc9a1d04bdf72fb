/*
 * GButton subclass that keeps the base button behavior and also exposes its controller 0 and the
 * loader at child 0. Both are bound after the base class builds them from package XML.
 */
namespace GameSettingUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class GameSettinVoiceBtn : GButton
    {
        public GLoader bg;
        public Controller status;
        public const string URL = "ui://qrhivvygbqbx8";

        public static GameSettinVoiceBtn CreateInstance()
        {
            return (GameSettinVoiceBtn) UIPackage.CreateObject("GameSettingUI", "GameSettinVoiceBtn");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            this.bg = (GLoader) base.GetChildAt(0);
        }
    }
}
