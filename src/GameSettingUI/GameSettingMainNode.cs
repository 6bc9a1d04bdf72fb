/*
 * Typed wrapper for the settings root, holding a content node at child 0 and a RestoreMaskNode at
 * child 1. Both casts need their URLs registered in GameSettingUIBinder before this is built.
 */
namespace GameSettingUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class GameSettingMainNode : GComponent
    {
        public GameSettingNode contentNode;
        public RestoreMaskNode maskNode;
        public const string URL = "ui://qrhivvyge56j0";

        public static GameSettingMainNode CreateInstance()
        {
            return (GameSettingMainNode) UIPackage.CreateObject("GameSettingUI", "GameSettingMainNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.contentNode = (GameSettingNode) base.GetChildAt(0);
            this.maskNode = (RestoreMaskNode) base.GetChildAt(1);
        }
    }
}
