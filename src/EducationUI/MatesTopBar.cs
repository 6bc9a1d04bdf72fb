/*
 * Builds the top bar of the mates screen and keeps red-point markers on its list and request tabs
 * in step with friend data. ConstructFromXML binds the controller and children by index. The base
 * construction runs before awake, so awake can read matesTab, register two notifications that
 * re-run refresTabNode, and create a Spine animation over unlockGraph. Dispose calls onDestroy
 * before base teardown so those hooks are undone. After playUnlockTabAni starts the animation, an
 * "UnlockComplete" event from it unlocks the alliance cell in EducationNode's mates list and posts
 * a guide notification.
 */
namespace EducationUI
{
	/// <summary>
	/// Generated from FairyGUI Editor.
	/// 
	/// URL: ui://i5c3g3lsng5n5b
	/// </summary>
	public class MatesTopBar : FairyGUI.GComponent
	{
		public FairyGUI.Controller status;
		public SubBarTitleNode barTitle;
		public MatesTab matesTab;
		public FairyGUI.GGraph unlockGraph;
		public const string URL = "ui://i5c3g3lsng5n5b";
		/// <summary>
		/// Filled in awake from matesTab's two buttons via an `as` cast; refresTabNode writes their
		/// redPoint flags.
		/// </summary>
		private ButtonUI.SkillTab _listTab;
		private ButtonUI.SkillTab _requestTab;
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			this.awake();
		}
		public override void Dispose()
		{
			this.onDestroy();
			base.Dispose();
		}
		public static MatesTopBar CreateInstance()
		{
			return (MatesTopBar)FairyGUI.UIPackage.CreateObject("EducationUI", "MatesTopBar");
		}
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.status = base.GetControllerAt(0);
			this.barTitle = (SubBarTitleNode)base.GetChildAt(1);
			this.matesTab = (MatesTab)base.GetChildAt(2);
			this.unlockGraph = (FairyGUI.GGraph)base.GetChildAt(3);
		}
		private void awake()
		{
			this._listTab = this.matesTab.listButton as ButtonUI.SkillTab;
			this._requestTab = this.matesTab.requestButton as ButtonUI.SkillTab;
			// Both notifications lead to the same refresh, and each is registered with this as
			// owner so onDestroy can remove it by owner and name.
			GameLib.NotificationCenter.NotificationCenter.Default.Register("RequestDataReload", this, msg =>
			{
				this.refresTabNode();
			});
			GameLib.NotificationCenter.NotificationCenter.Default.Register("FriendshipPointLogReload", this, msg =>
			{
				this.refresTabNode();
			});
			// The skeleton is attached over unlockGraph; the handler subscribed next receives
			// every Spine event it raises.
			this._unlockSystemSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_233", 2.0f, this.unlockGraph);
			this._unlockSystemSa.state.Event += UnlockSystemEvent;
			// Runs once here so the red points match current data before any notification arrives.
			this.refresTabNode();
		}
		private void onDestroy()
		{
			// The field is cleared at the end of this block, so a second onDestroy call skips the
			// teardown.
			if (this._unlockSystemSa != null)
			{
				this._unlockSystemSa.state.Event -= UnlockSystemEvent;
				FairyGUI.FairyGUIChild.removeFromParent(this._unlockSystemSa.graph, false);
				this._unlockSystemSa = null;
			}
			GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("FriendshipPointLogReload", this, null);
			GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("RequestDataReload", this, null);
		}
		private void refresTabNode()
		{
			var friendHandler = DataHandler<FriendDataHandler>.Instance;
			// The request tab's point shows only when at least one request is held: a Count of 0
			// hides it, 1 or more shows it.
			this._listTab.redPoint.visible = friendHandler.haveFriendShipPoint();
			this._requestTab.redPoint.visible = friendHandler.RequestDatas.Count > 0;
		}
		private Spine.Unity.SkeletonAnimation _unlockSystemSa;
		public void playUnlockTabAni()
		{
			// Starts "ui1" on track 0; events fired during playback reach UnlockSystemEvent.
			this._unlockSystemSa.setAnimationForTrack(0, "ui1", false, 0);
		}
		private void UnlockSystemEvent(Spine.TrackEntry trackEntry, Spine.Event e)
		{
			// Events with any other name are ignored.
			if (e.Data.Name == "UnlockComplete")
			{
				EducationNode node = EducationNode.educationNode;
				// Relies on the mates list holding the alliance create/search cell at index 1.
				EducationAllianceUI.AllianceCreateAndSearchCellNode alliance = node.matesNode.list.GetChildAt(1) as EducationAllianceUI.AllianceCreateAndSearchCellNode;
				alliance.status.selectedPage = "unlock";
				// Starting at 2 skips children 0 and 1; with 5 children, indexes 2, 3 and 4 are
				// made visible.
				for (int i = 2; i < node.matesNode.list.GetChildren().Length; i++)
				{
					node.matesNode.list.GetChildAt(i).visible = true;
				}
				// Posted after the list is updated, so guide listeners see the unlocked layout.
				GameLib.NotificationCenter.NotificationCenter.Default.Post("GuideStepInFuseUnlockAniEndNotification", null, null, false);
			}
		}
	}
}
