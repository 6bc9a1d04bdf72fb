/*
 * Maps both CheckInfoUI classes to their package URLs, so BindAll must run before either class is
 * created.
 */
using FairyGUI;

namespace CheckInfoUI
{
	public class CheckInfoUIBinder
	{
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension("ui://gqlcu86wqklx0", typeof(CheckInfoNode));
			UIObjectFactory.SetPackageItemExtension(CheckInfoPopupNode.URL, typeof(CheckInfoPopupNode));
		}
	}
}
