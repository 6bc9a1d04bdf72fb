using FairyGUI;

// FairyGUI UIPackage ID = nnsyhaj0

namespace TrainOrdersUI
{
	public class TrainOrdersUIBinder
	{
		/// <summary>
		/// Registers the train orders package's nodes; the child nodes must be registered before the
		/// nodes that hold them are created, or the casts in ConstructFromXML fail.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(TrainOrdersContentNode.URL, typeof(TrainOrdersContentNode));
			UIObjectFactory.SetPackageItemExtension(TrainOrdersTopNode.URL, typeof(TrainOrdersTopNode));
			UIObjectFactory.SetPackageItemExtension(TrainOrdersCellNode.URL, typeof(TrainOrdersCellNode));
			UIObjectFactory.SetPackageItemExtension(TrainOrdersCooldownNode.URL, typeof(TrainOrdersCooldownNode));
			UIObjectFactory.SetPackageItemExtension(ContributionsContentNode.URL, typeof(ContributionsContentNode));
			UIObjectFactory.SetPackageItemExtension(ContributionsTopCellNode.URL, typeof(ContributionsTopCellNode));
			UIObjectFactory.SetPackageItemExtension(ContributionsElseCellNode.URL, typeof(ContributionsElseCellNode));
			UIObjectFactory.SetPackageItemExtension(ContributionsListTopRewardCellNode.URL, typeof(ContributionsListTopRewardCellNode));
			UIObjectFactory.SetPackageItemExtension(ContributionsTopCellRewardCellNode.URL, typeof(ContributionsTopCellRewardCellNode));
			UIObjectFactory.SetPackageItemExtension(TrainOrdersNode.URL, typeof(TrainOrdersNode));
			UIObjectFactory.SetPackageItemExtension(ContributionsNode.URL, typeof(ContributionsNode));
			UIObjectFactory.SetPackageItemExtension(PreviousOrdersNode.URL, typeof(PreviousOrdersNode));
			UIObjectFactory.SetPackageItemExtension(TrainOrdersFillNode.URL, typeof(TrainOrdersFillNode));
		}
	}
}
