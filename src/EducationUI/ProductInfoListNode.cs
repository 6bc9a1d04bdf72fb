/*
 * Typed FairyGUI binding for a list of four labels, held in children 0 through 3.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class ProductInfoListNode : GComponent
	{
		public GLabel healthProductInfo;

		public GLabel damageProductInfo;

		public GLabel icetimeProductInfo;

		public GLabel numProductInfo;

		public const string URL = "ui://i5c3g3lssuxoadinr";

		public ProductInfoListNode()
		{
		}

		public static ProductInfoListNode CreateInstance()
		{
			return (ProductInfoListNode)UIPackage.CreateObject("EducationUI", "ProductInfoListNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			healthProductInfo = (GLabel)GetChildAt(0);
			damageProductInfo = (GLabel)GetChildAt(1);
			icetimeProductInfo = (GLabel)GetChildAt(2);
			// All four share one type, so reordering them in the editor swaps the fields silently
			// rather than throwing.
			numProductInfo = (GLabel)GetChildAt(3);
		}
	}
}
