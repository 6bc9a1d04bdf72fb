/*
 * Registers the DailyUI package's items with FairyGUI, so that creating them yields these custom
 * classes instead of plain components.
 */
namespace DailyUI
{
    using FairyGUI;

    public class DailyUIBinder
    {
        /// <summary>
        /// Must run before any of these items are created, or the CreateInstance casts fail. The
        /// jmw21 and p53lg entries match the URL constants of DailyRewardsMainNode and
        /// DailyRewardsNode.
        /// </summary>
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://ziuctg17dd3ld", typeof(DailyRewardResourceNode));
            UIObjectFactory.SetPackageItemExtension("ui://ziuctg17jmw21", typeof(DailyRewardsMainNode));
            UIObjectFactory.SetPackageItemExtension("ui://ziuctg17jmw27", typeof(DailyRewardCellNode));
            UIObjectFactory.SetPackageItemExtension("ui://ziuctg17p53lg", typeof(DailyRewardsNode));
        }
    }
}
