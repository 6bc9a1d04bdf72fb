/*
 * GButton subclass whose fields cover its first seven children and controller 0. They are bound in
 * index order after the base class builds the button from package XML.
 */
namespace GameSettingUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class GameSettingFacebookBtn : GButton
    {
        public GButton bg;
        public GTextField boundLabel;
        public GTextField connectLabel;
        public GTextField countLabel;
        public GImage fbIcon;
        public GImage iconNode;
        public GGroup rewardGroup;
        public Controller status;
        public const string URL = "ui://qrhivvygbqbx9";

        public static GameSettingFacebookBtn CreateInstance()
        {
            return (GameSettingFacebookBtn) UIPackage.CreateObject("GameSettingUI", "GameSettingFacebookBtn");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            // Indices 0 to 6 are bound consecutively. Inserting or reordering children in the
            // package shifts these indices, so the casts either throw or bind the wrong field.
            this.bg = (GButton) base.GetChildAt(0);
            this.fbIcon = (GImage) base.GetChildAt(1);
            this.connectLabel = (GTextField) base.GetChildAt(2);
            this.boundLabel = (GTextField) base.GetChildAt(3);
            this.iconNode = (GImage) base.GetChildAt(4);
            this.countLabel = (GTextField) base.GetChildAt(5);
            this.rewardGroup = (GGroup) base.GetChildAt(6);
        }
    }
}
