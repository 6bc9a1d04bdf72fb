/*
 * Maps GuideUI package item URLs to their classes, so that UIPackage creates these subclasses and
 * the casts in each CreateInstance succeed. BindAll must run before any of these items is created.
 */
namespace GuideUI
{
	public class GuideUIBinder
	{
		public static void BindAll()
		{
			FairyGUI.UIObjectFactory.SetPackageItemExtension(NpcDialogNotNpcNode.URL, typeof(NpcDialogNotNpcNode));
			// This entry and the GuideNodeLayer entry use literal URL strings instead of a URL
			// constant, so these strings must match the package items by hand.
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://risi38r3qu4x0", typeof(GuideGesturesNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(GuideMaskNode.URL, typeof(GuideMaskNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(NpcDialogBoxNode.URL, typeof(NpcDialogBoxNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(NpcDialogNode.URL, typeof(NpcDialogNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(GesturesMainNode.URL, typeof(GesturesMainNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://risi38r3qu4x5", typeof(GuideNodeLayer));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(GuideTouchNode.URL, typeof(GuideTouchNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(GuideDialogArrowNode.URL, typeof(GuideDialogArrowNode));
		}
	}
}
