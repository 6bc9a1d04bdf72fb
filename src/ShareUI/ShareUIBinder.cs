/*
 * Registers five share package items with their wrapper types; BindAll must run before any of them
 * is created, or the casts in CreateInstance and in parents that embed them throw.
 */
namespace ShareUI
{
    using FairyGUI;

    public class ShareUIBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(CriminalNode.URL, typeof(CriminalNode));
            UIObjectFactory.SetPackageItemExtension("ui://1n3opahkq1wb3", typeof(PostersWordsNode));
            UIObjectFactory.SetPackageItemExtension("ui://1n3opahkq1wb6", typeof(CobwoyShareNode));
            UIObjectFactory.SetPackageItemExtension(CriminalFBShareButton.URL, typeof(CriminalFBShareButton));
            UIObjectFactory.SetPackageItemExtension("ui://1n3opahkt1iqo", typeof(ShareCriminalNode));
        }
    }
}
