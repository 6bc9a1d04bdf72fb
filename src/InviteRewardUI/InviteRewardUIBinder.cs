/*
 * Registers InviteRewardNode's URL so the package creates that class.
 */
namespace InviteRewardUI
{
	public class InviteRewardUIBinder
	{
		public static void BindAll()
		{
			FairyGUI.UIObjectFactory.SetPackageItemExtension(InviteRewardNode.URL, typeof(InviteRewardNode));
		}
	}
}
