using FairyGUI;

// FairyGUI UIPackage ID = k1i6p7z2

namespace TrialUI
{
	public class TrialUIBinder
	{
		/// <summary>
		/// Registers the trial package's nodes; the child nodes must be registered before the nodes
		/// that hold them are created, or the casts in ConstructFromXML fail.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(TrialCellNode.URL, typeof(TrialCellNode));
			UIObjectFactory.SetPackageItemExtension(TrialNode.URL, typeof(TrialNode));
			UIObjectFactory.SetPackageItemExtension(TrialLevelInfoNode.URL, typeof(TrialLevelInfoNode));
			UIObjectFactory.SetPackageItemExtension(TrialFightingNode.URL, typeof(TrialFightingNode));
			UIObjectFactory.SetPackageItemExtension(TreasureBtn.URL, typeof(TreasureBtn));
		}
	}
}
