/*
 * GProgressBar subclass that keeps the base bar behavior and also exposes the image at child 0 and
 * a text field at child 2. Both are bound after the base class builds it from XML.
 */
namespace GameSettingUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class GameSettingProgressBarNode : GProgressBar
    {
        public GImage bg;
        public GTextField expLabel;
        public const string URL = "ui://qrhivvygbqbx6";

        public static GameSettingProgressBarNode CreateInstance()
        {
            return (GameSettingProgressBarNode) UIPackage.CreateObject("GameSettingUI", "GameSettingProgressBarNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = (GImage) base.GetChildAt(0);
            this.expLabel = (GTextField) base.GetChildAt(2);
        }
    }
}
