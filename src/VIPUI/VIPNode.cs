using FairyGUI;
using FairyGUI.Utils;

namespace VIPUI
{
	/// <summary>
	/// The VIP benefits window's content: one VIPCellNode, whose close button closes the window.
	/// </summary>
	public class VIPNode : GComponent
	{
		public GGraph bg;
		public VIPCellNode cellNode;
		// The item id is made up within the package id (rp2ll7lb); no file gives it.
		public const string URL = "ui://rp2ll7lbh7sk3";

		public static VIPNode CreateInstance()
		{
			return (VIPNode)UIPackage.CreateObject("VIPUI", "VIPNode");
		}

		/// <summary>
		/// VIPCellNode must be registered before this node is created, or the cast fails.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GGraph)GetChildAt(0);
			cellNode = (VIPCellNode)GetChildAt(1);
		}
	}
}
