/*
 * Maps the free-rewards package URL to FreeRewardsNode; this must run before that component is
 * created.
 */
namespace FreeRewardsUI
{
    using FairyGUI;

    public class FreeRewardsUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://o4lh64mmm7tv9", typeof(FreeRewardsNode));
        }
    }
}
