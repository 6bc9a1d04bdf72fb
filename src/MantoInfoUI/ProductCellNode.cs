/*
 * Types one product cell. It binds the first controller and three children once the base class has
 * built them.
 */
namespace MantoInfoUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class ProductCellNode : GComponent
	{
		public Controller status;
		public GLoader icon;
		public GTextField countLabel;
		public GTextField limitCount;
		public const string URL = "ui://htyy3i0mpps14";

		public static ProductCellNode CreateInstance()
		{
			return (ProductCellNode)UIPackage.CreateObject("MantoInfoUI", "ProductCellNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			// Children 0 and 3 are skipped. icon is a GLoader, so its picture can be set by URL at
			// runtime.
			icon = (GLoader)GetChildAt(1);
			countLabel = (GTextField)GetChildAt(2);
			limitCount = (GTextField)GetChildAt(4);
		}
	}
}
