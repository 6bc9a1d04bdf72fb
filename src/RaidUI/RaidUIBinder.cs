/*
 * Maps eight raid package item URLs to their wrapper types, so the FairyGUI factory instantiates
 * those types. The order of the calls does not matter, but the whole method must run before any
 * raid component is created, because RaidStageNode's cast of its refresh bar and every
 * CreateInstance cast depend on these mappings.
 */
namespace RaidUI
{
    using FairyGUI;

    public class RaidUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(RaidNode.URL, typeof(RaidNode));
            UIObjectFactory.SetPackageItemExtension(RaidStageNode.URL, typeof(RaidStageNode));
            UIObjectFactory.SetPackageItemExtension(PurchaseRaidTimesNode.URL, typeof(PurchaseRaidTimesNode));
            UIObjectFactory.SetPackageItemExtension("ui://o99nyc71e3g1d", typeof(RaidChapterCellNode));
            UIObjectFactory.SetPackageItemExtension(RaidRefreshTopNode.URL, typeof(RaidRefreshTopNode));
            UIObjectFactory.SetPackageItemExtension("ui://o99nyc71e3g1f", typeof(RaidStageCellNode));
            UIObjectFactory.SetPackageItemExtension(RaidChapterRewardCellNode.URL, typeof(RaidChapterRewardCellNode));
            UIObjectFactory.SetPackageItemExtension(RaidFightingNode.URL, typeof(RaidFightingNode));
        }
    }
}
