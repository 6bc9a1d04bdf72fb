namespace OrderChestUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	/// <summary>
	/// Types the chest reward item. It binds a graph at child 0, a nested content panel at child 1
	/// and the first transition.
	/// </summary>
	public class OrdersChestRewardNode : GComponent
	{
		public GGraph chestGraph;
		public OrdersChestRewardContentNode contentNode;
		public Transition showContentTra;
		public const string URL = "ui://vb7g5idmpb3k3";

		public static OrdersChestRewardNode CreateInstance()
		{
			return (OrdersChestRewardNode)UIPackage.CreateObject("OrderChestUI", "OrdersChestRewardNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			chestGraph = (GGraph)GetChildAt(0);
			// The cast needs OrdersChestRewardContentNode to be registered by OrderChestUIBinder
			// first.
			contentNode = (OrdersChestRewardContentNode)GetChildAt(1);
			showContentTra = GetTransitionAt(0);
		}
	}
}
