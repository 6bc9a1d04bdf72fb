/*
 * Binds the storage UI package. BindAll maps each package item URL to a C# class through
 * FairyGUI's object factory. When FairyGUI later builds one of those items, it creates the mapped
 * class and calls ConstructFromXML, which stores the children in typed fields by index. So BindAll
 * must run before any item is created, and every index must match the child order saved in the
 * package.
 */
using FairyGUI;

namespace StorageUI
{
	public class ReserveItem : GComponent
	{
		public GImage background;
		public GTextField titleLabel;
		public GTextField srcCountLabel;
		public GImage arrowIcon;
		public GTextField destCountLabel;
		public const string URL = "ui://i7gvazffid4vm";

		public static ReserveItem CreateInstance()
		{
			// The cast works only once BindAll has registered URL for ReserveItem. Without that,
			// CreateObject builds a plain GComponent and the cast throws.
			return (ReserveItem)UIPackage.CreateObject("StorageUI", "ReserveItem");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Runs after base.ConstructFromXML has created the children. Indices 0 to 4 follow the
			// item's display order, so inserting or moving a child in the package shifts them and
			// breaks these casts.
			background = (GImage)GetChildAt(0);
			titleLabel = (GTextField)GetChildAt(1);
			srcCountLabel = (GTextField)GetChildAt(2);
			arrowIcon = (GImage)GetChildAt(3);
			destCountLabel = (GTextField)GetChildAt(4);
		}
	}
}

namespace StorageUI
{
	public class StorageUIBinder
	{
		public StorageUIBinder()
		{
		}

		public static void BindAll()
		{
			// Some entries pass a literal URL and others pass the class's URL constant. A literal
			// must match the item's URL in the package exactly, or that item is built as a plain
			// FairyGUI object.
			UIObjectFactory.SetPackageItemExtension("ui://i7gvazffid4vg", typeof(IncreaseReservesMainNode));
			UIObjectFactory.SetPackageItemExtension(UpgradeButton.URL, typeof(UpgradeButton));
			UIObjectFactory.SetPackageItemExtension(ReserveItem.URL, typeof(ReserveItem));
			UIObjectFactory.SetPackageItemExtension("ui://i7gvazffid4vn", typeof(MaterialCostListNode));
			UIObjectFactory.SetPackageItemExtension("ui://i7gvazffjc0av", typeof(MaterialCellNode));
			UIObjectFactory.SetPackageItemExtension("ui://i7gvazffnb7o3", typeof(StorageNode));
			UIObjectFactory.SetPackageItemExtension("ui://i7gvazffnb7o5", typeof(DetailNode));
			UIObjectFactory.SetPackageItemExtension("ui://i7gvazffnb7o6", typeof(StorageCellNode));
			UIObjectFactory.SetPackageItemExtension(ToFirendButton.URL, typeof(ToFirendButton));
		}
	}
}

namespace StorageUI
{
	public class ToFirendButton : GButton
	{
		public GImage bg;
		public GTextField label;
		public const string URL = "ui://i7gvazffs85y12";

		public static ToFirendButton CreateInstance()
		{
			return (ToFirendButton)UIPackage.CreateObject("StorageUI", "ToFirendButton");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
			// Child 1 is left unbound, so label is the third child rather than the second.
			label = (GTextField)GetChildAt(2);
		}
	}
}

namespace StorageUI
{
	public class UpgradeButton : GButton
	{
		public Controller status;
		public GImage background;
		public GTextField normalTitle;
		public GTextField DollarTitle;
		public GImage dollarIcon;
		public GTextField countLabel;
		public const string URL = "ui://i7gvazffid4vh";

		public static UpgradeButton CreateInstance()
		{
			return (UpgradeButton)UIPackage.CreateObject("StorageUI", "UpgradeButton");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Controllers and children are indexed separately, so status at controller 0 and
			// background at child 0 do not conflict.
			status = GetControllerAt(0);
			background = (GImage)GetChildAt(0);
			normalTitle = (GTextField)GetChildAt(1);
			DollarTitle = (GTextField)GetChildAt(2);
			dollarIcon = (GImage)GetChildAt(3);
			countLabel = (GTextField)GetChildAt(4);
		}
	}
}
