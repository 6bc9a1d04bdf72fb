using FairyGUI;

// FairyGUI UIPackage ID = a7hat09k

namespace VisitUI
{
	public class VisitUIBinder
	{
		/// <summary>
		/// Registers the visit package's nodes; the child nodes must be registered before the nodes
		/// that hold them are created, or the casts in ConstructFromXML fail.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(PlayerInfoCellNode.URL, typeof(PlayerInfoCellNode));
			UIObjectFactory.SetPackageItemExtension(VisitMantoCellNode.URL, typeof(VisitMantoCellNode));
			UIObjectFactory.SetPackageItemExtension(VisitContentNode.URL, typeof(VisitContentNode));
			UIObjectFactory.SetPackageItemExtension(VisitNode.URL, typeof(VisitNode));
			UIObjectFactory.SetPackageItemExtension(VisitEquipHeroNode.URL, typeof(VisitEquipHeroNode));
			UIObjectFactory.SetPackageItemExtension(HeroCellNode.URL, typeof(HeroCellNode));
			UIObjectFactory.SetPackageItemExtension(HeroInfoNode.URL, typeof(HeroInfoNode));
		}
	}
}
