/*
 * Types the offline reward content panel. It binds the first controller and two nested reward
 * views.
 */
namespace OfflineRewardUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class OfflineRewardContentNode : GComponent
	{
		public Controller status;
		public OfflineAdventureRewardNode pveRewardNode;
		public OfflineIdleRewardNode miningRewardNode;
		public const string URL = "ui://3ziko0axg4zin";

		public static OfflineRewardContentNode CreateInstance()
		{
			return (OfflineRewardContentNode)UIPackage.CreateObject("OfflineRewardUI", "OfflineRewardContentNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			// Both casts need OfflineRewardUIBinder to have registered OfflineAdventureRewardNode
			// and OfflineIdleRewardNode, or they throw.
			pveRewardNode = (OfflineAdventureRewardNode)GetChildAt(0);
			miningRewardNode = (OfflineIdleRewardNode)GetChildAt(1);
		}
	}
}
