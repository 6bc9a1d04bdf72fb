/*
 * GLabel subclass for the settings user panel. After the base class builds the children from
 * package XML, ConstructFromXML binds twenty-one of them by index, many to custom wrapper types
 * from this package. Those casts succeed only when GameSettingUIBinder.BindAll has registered each
 * wrapper before this label was created.
 */
namespace GameSettingUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class GameSettingUserInfoNode : GLabel
    {
        public GButton avatarNode;
        public GImage bg2;
        public GButton renameBtn;
        public GTextField playLabel;
        public GGroup playIdGroup;
        public GGraph nameTempNode;
        public GTextField userIdLabel;
        public GTextField userLabel;
        public GTextField userNameLabel;
        public GTextField soundEffectLabel;
        public GameSettinVoiceBtn soundEffectBtn;
        public GTextField musicLabel;
        public GameSettinVoiceBtn musicBtn;
        public GTextField languageLabel;
        public GameSettingBtn languageBtn;
        public GameSettingFacebookBtn fbBtn;
        public GameSettingUserLevelNode userLevelNode;
        public GameSettingRestoreBtn rateBtn;
        public GameSettingRestoreBtn creditsBtn;
        public SettingTitleNode titleNode1;
        public SettingTitleNode titleNode2;
        public const string URL = "ui://qrhivvygbqbxb";

        public static GameSettingUserInfoNode CreateInstance()
        {
            return (GameSettingUserInfoNode) UIPackage.CreateObject("GameSettingUI", "GameSettingUserInfoNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Bindings follow the package's child order, not the order the fields are declared in;
            // the title nodes sit at indices 0 and 9.
            this.titleNode1 = (SettingTitleNode) base.GetChildAt(0);
            this.bg2 = (GImage) base.GetChildAt(1);
            this.avatarNode = (GButton) base.GetChildAt(2);
            this.nameTempNode = (GGraph) base.GetChildAt(3);
            this.userNameLabel = (GTextField) base.GetChildAt(4);
            this.userLevelNode = (GameSettingUserLevelNode) base.GetChildAt(5);
            this.playLabel = (GTextField) base.GetChildAt(6);
            this.userIdLabel = (GTextField) base.GetChildAt(7);
            this.playIdGroup = (GGroup) base.GetChildAt(8);
            this.titleNode2 = (SettingTitleNode) base.GetChildAt(9);
            // Labels and their controls alternate: 10 and 11, 12 and 13, 14 and 15. soundEffectBtn
            // and musicBtn share the GameSettinVoiceBtn type, so swapping them in the package is
            // not caught by the casts.
            this.soundEffectLabel = (GTextField) base.GetChildAt(10);
            this.soundEffectBtn = (GameSettinVoiceBtn) base.GetChildAt(11);
            this.musicLabel = (GTextField) base.GetChildAt(12);
            this.musicBtn = (GameSettinVoiceBtn) base.GetChildAt(13);
            this.languageLabel = (GTextField) base.GetChildAt(14);
            this.languageBtn = (GameSettingBtn) base.GetChildAt(15);
            // Hex indices 0x10 to 0x13 are 16 to 19, so with rateBtn at 20 every child from 0 to
            // 20 is bound. creditsBtn at 18 and rateBtn at 20 also share a type.
            this.userLabel = (GTextField) base.GetChildAt(0x10);
            this.fbBtn = (GameSettingFacebookBtn) base.GetChildAt(0x11);
            this.creditsBtn = (GameSettingRestoreBtn) base.GetChildAt(0x12);
            this.renameBtn = (GButton) base.GetChildAt(0x13);
            this.rateBtn = (GameSettingRestoreBtn) base.GetChildAt(20);
        }
    }
}
