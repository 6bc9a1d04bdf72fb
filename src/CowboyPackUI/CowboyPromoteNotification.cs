/*
 * String names for two cowboy promote notifications.
 */
namespace CowboyPackUI
{
    public class CowboyPromoteNotification
    {
        public const string CowboyUpdateEatEggCount = "CowboyUpdateEatEggCount";
        public const string Reload = "CowboyPromoteReload";
    }
}
