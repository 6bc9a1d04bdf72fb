using FairyGUI;

// FairyGUI UIPackage ID = rp2ll7lb

namespace VIPUI
{
	public class VIPUIBinder
	{
		/// <summary>
		/// Registers the VIP package's nodes; the child nodes must be registered before the nodes
		/// that hold them are created, or the casts in ConstructFromXML fail.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(VIPCellNode.URL, typeof(VIPCellNode));
			UIObjectFactory.SetPackageItemExtension(VIPPrivilegeNode.URL, typeof(VIPPrivilegeNode));
			UIObjectFactory.SetPackageItemExtension(VIPProgressNode.URL, typeof(VIPProgressNode));
			UIObjectFactory.SetPackageItemExtension(VIPNode.URL, typeof(VIPNode));
			UIObjectFactory.SetPackageItemExtension(VIPDescCellNode.URL, typeof(VIPDescCellNode));
			UIObjectFactory.SetPackageItemExtension(VIPItemsNode.URL, typeof(VIPItemsNode));
			UIObjectFactory.SetPackageItemExtension(VIPScoreProgressBar.URL, typeof(VIPScoreProgressBar));
			UIObjectFactory.SetPackageItemExtension(VIPDescLabelNode.URL, typeof(VIPDescLabelNode));
		}
	}
}
