/*
 * Typed wrapper for the user level display, holding a GameSettingProgressBarNode, an image and a
 * text field at child indices 0 to 2. They are bound after the base class builds them from XML.
 */
namespace GameSettingUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class GameSettingUserLevelNode : GComponent
    {
        public GameSettingProgressBarNode expBarNode;
        public GImage bg;
        public GTextField levelLabel;
        public const string URL = "ui://qrhivvygbqbxc";

        public static GameSettingUserLevelNode CreateInstance()
        {
            return (GameSettingUserLevelNode) UIPackage.CreateObject("GameSettingUI", "GameSettingUserLevelNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // This cast needs GameSettingProgressBarNode registered before creation.
            this.expBarNode = (GameSettingProgressBarNode) base.GetChildAt(0);
            this.bg = (GImage) base.GetChildAt(1);
            this.levelLabel = (GTextField) base.GetChildAt(2);
        }
    }
}
