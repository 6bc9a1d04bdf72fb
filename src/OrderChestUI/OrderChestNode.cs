namespace OrderChestUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	/// <summary>
	/// Types the order chest window, binding only children 6 and 7 as its reward list and close
	/// button.
	/// </summary>
	public class OrderChestNode : GComponent
	{
		public GList rewardList;
		public GButton closeButton;
		public const string URL = "ui://vb7g5idmku026";

		public static OrderChestNode CreateInstance()
		{
			return (OrderChestNode)UIPackage.CreateObject("OrderChestUI", "OrderChestNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children 0 to 5 are not bound, so these indices must track their position in the
			// package.
			rewardList = (GList)GetChildAt(6);
			closeButton = (GButton)GetChildAt(7);
		}
	}
}
