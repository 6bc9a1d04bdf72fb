/*
 * Maps the credits package URL to GameSettingDeveloperNode; this must run before that component is
 * created.
 */
namespace GameCreditsUI
{
    using FairyGUI;

    public class GameCreditsUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://uz5jmk78kqmi0", typeof(GameSettingDeveloperNode));
        }
    }
}
