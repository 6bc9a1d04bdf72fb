/*
 * Registers every GameSettingUI package item URL with its wrapper class so FairyGUI instantiates
 * those classes. This includes children nested inside other settings components, such as the user
 * info node's voice buttons and title nodes.
 */
namespace GameSettingUI
{
    using FairyGUI;

    public class GameSettingUIBinder
    {
        /// <summary>
        /// Call this before any GameSettingUI object is created, or the nested casts in
        /// GameSettingMainNode and GameSettingUserInfoNode throw because their children were built
        /// as plain FairyGUI objects. Each URL string must equal the registered class's URL
        /// constant.
        /// </summary>
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://qrhivvygbqbx5", typeof(SettingTitleNode));
            UIObjectFactory.SetPackageItemExtension("ui://qrhivvygbqbx6", typeof(GameSettingProgressBarNode));
            UIObjectFactory.SetPackageItemExtension("ui://qrhivvygbqbx7", typeof(GameSettingProgressImage));
            UIObjectFactory.SetPackageItemExtension("ui://qrhivvygbqbx8", typeof(GameSettinVoiceBtn));
            UIObjectFactory.SetPackageItemExtension("ui://qrhivvygbqbx9", typeof(GameSettingFacebookBtn));
            UIObjectFactory.SetPackageItemExtension("ui://qrhivvygbqbxa", typeof(GameSettingBtn));
            UIObjectFactory.SetPackageItemExtension("ui://qrhivvygbqbxb", typeof(GameSettingUserInfoNode));
            UIObjectFactory.SetPackageItemExtension("ui://qrhivvygbqbxc", typeof(GameSettingUserLevelNode));
            UIObjectFactory.SetPackageItemExtension("ui://qrhivvygbqbxd", typeof(LanguageCellBtn));
            UIObjectFactory.SetPackageItemExtension("ui://qrhivvygbqbxe", typeof(GameSettingNode));
            UIObjectFactory.SetPackageItemExtension("ui://qrhivvyge56j0", typeof(GameSettingMainNode));
            UIObjectFactory.SetPackageItemExtension("ui://qrhivvygpekpq", typeof(RenameNode));
            UIObjectFactory.SetPackageItemExtension("ui://qrhivvygqru1h", typeof(GameSettingRestoreBtn));
            UIObjectFactory.SetPackageItemExtension("ui://qrhivvygqru1i", typeof(RestoreMaskNode));
        }
    }
}
