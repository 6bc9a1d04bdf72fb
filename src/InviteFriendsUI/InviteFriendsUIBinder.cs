/*
 * Registers the InviteFriendsUI item classes with UIObjectFactory. It must run before these items
 * are created, including as children of InviteNode.
 */
namespace InviteFriendsUI
{
	public class InviteFriendsUIBinder
	{
		public static void BindAll()
		{
			FairyGUI.UIObjectFactory.SetPackageItemExtension(InviteNode.URL, typeof(InviteNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension(InviteClaimBtn.URL, typeof(InviteClaimBtn));
			// These four entries use literal URLs, so each string must match its package item
			// exactly.
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://s3qlub9ubce47", typeof(InviteTopNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://s3qlub9ubce48", typeof(InviteDownNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://s3qlub9ubce49", typeof(InviteCellNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://s3qlub9ubce4b", typeof(InviteImportNode));
		}
	}
}
