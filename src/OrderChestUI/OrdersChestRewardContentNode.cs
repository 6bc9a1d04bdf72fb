namespace OrderChestUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	/// <summary>
	/// Types the chest reward content panel. It binds a close button at child 2 and a reward list
	/// at child 3, and leaves children 0 and 1 unbound.
	/// </summary>
	public class OrdersChestRewardContentNode : GComponent
	{
		public GButton closeButton;
		public GList rewardList;
		public const string URL = "ui://vb7g5idmls905";

		public static OrdersChestRewardContentNode CreateInstance()
		{
			return (OrdersChestRewardContentNode)UIPackage.CreateObject("OrderChestUI", "OrdersChestRewardContentNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			closeButton = (GButton)GetChildAt(2);
			rewardList = (GList)GetChildAt(3);
		}
	}
}
