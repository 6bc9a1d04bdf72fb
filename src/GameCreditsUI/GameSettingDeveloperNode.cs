/*
 * Typed wrapper for a GameCreditsUI component with a graph background at child 0 and an image at
 * child 1. Both are bound after the base class builds them from package XML.
 */
namespace GameCreditsUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class GameSettingDeveloperNode : GComponent
    {
        public GGraph bg;
        public GImage brinefen;
        public const string URL = "ui://uz5jmk78kqmi0";

        public static GameSettingDeveloperNode CreateInstance()
        {
            return (GameSettingDeveloperNode) UIPackage.CreateObject("GameCreditsUI", "GameSettingDeveloperNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = (GGraph) base.GetChildAt(0);
            this.brinefen = (GImage) base.GetChildAt(1);
        }
    }
}
