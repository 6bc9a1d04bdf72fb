/*
 * Shows the player's VIP summary. Reload reads the current VipScoreData and pushes it into the
 * level icon, the progress node and the privilege pager. It runs once at construction and again on
 * every "VipDataReload" notification, which Dispose unregisters.
 */
namespace VIPUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	using GameLib.NotificationCenter;
	using GameLib.View;

	public class VIPCellNode : GComponent
	{
		public GImage bg;
		public GButton closeButton;
		public VIPPrivilegeNode privilegeNode;
		public VIPProgressNode benefitProgressNode;
		public GButton vipNode;
		public const string URL = "ui://rp2ll7lbh7sk0";

		public VIPCellNode()
		{
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			awake();
		}

		public override void Dispose()
		{
			destory();
			base.Dispose();
		}

		private void awake()
		{
			reload();
			NotificationCenter.Default.Register("VipDataReload", this, delegate (NotificationMessage msg)
			{
				reload();
			});
		}

		private void destory()
		{
			NotificationCenter.Default.RemoveRegister("VipDataReload", this, null);
		}

		private void reload()
		{
			VipScoreData vipScoreData = DataHandler<VipDataHandler>.Instance.GetVipScoreData();
			var vipIconNode = vipNode as CommonUI.VipIconNode;
			vipIconNode.reload(vipScoreData.Level);
			benefitProgressNode.reload(vipScoreData);
			// The privilege node is given this cell's icon before its reload, because its paging
			// redraws that icon for the level being browsed.
			privilegeNode.vipNode = vipIconNode;
			privilegeNode.reload(vipScoreData);
		}

		public static VIPCellNode CreateInstance()
		{
			return (VIPCellNode)UIPackage.CreateObject("VIPUI", nameof(VIPCellNode));
		}

		/// <summary>
		/// The child at position 4 is not bound. vipNode is treated as a CommonUI.VipIconNode in
		/// reload.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			bg = (GImage)GetChildAt(0);
			closeButton = (GButton)GetChildAt(1);
			privilegeNode = (VIPPrivilegeNode)GetChildAt(2);
			benefitProgressNode = (VIPProgressNode)GetChildAt(3);
			vipNode = (GButton)GetChildAt(5);
		}
	}
}
