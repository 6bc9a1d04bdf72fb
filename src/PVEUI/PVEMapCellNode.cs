/*
 * A chapter tile in the map list. reload shows either a coming-soon placeholder for null data, or
 * the chapter's locked or unlocked background, its name and its last-stage reward.
 * playUnlockEffect saves the chapter's flag and plays a Spine effect. ConstructFromXML binds the
 * children by position during the base ConstructFromResource call, so awake can then attach the
 * hidden effect to saGraph.
 */
using FairyGUI;

namespace PVEUI
{
	public class PVEMapCellNode:GButton
	{
		public PveConfig pveData;

		public Controller status;
		public GLoader bg;
		public GGraph saGraph;
		public GGraph mask;
		public GTextField mapNameLabel;
		public GComponent rewardNode;
		public GGroup rewardGroup;
		public GTextField commingSoonLabel;
		public GGraph guideNode;
		public const string URL = "ui://m8hjm7w9wms119";

		private Spine.Unity.SkeletonAnimation _effectSa;

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();

			awake ();
		}
	
		/// <summary>
		/// Builds the effect once per cell and keeps it hidden until playUnlockEffect runs. It
		/// depends on saGraph having already been bound.
		/// </summary>
		void awake()
		{
			_effectSa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph ("eft_ui_260", 2f, saGraph);
			_effectSa.graph.visible = false;
		}

		public void reload(PveConfig data)
		{
			this.pveData = data;
			if (pveData == null) {
				bg.icon = PVEUI.AdventureCommon.MapComingSoon;
				rewardGroup.visible = false;
				commingSoonLabel.visible = true;
			} else {
				commingSoonLabel.visible = false;
				rewardGroup.visible = true;
				string mapUrl = PVEUI.AdventureCommon.MapLockUrl;
				string select = "lock";
				if (DataHandler<PveDataHandler>.Instance.checkChapterIsUnlock (pveData.ChapterId)) {
					mapUrl = PVEUI.AdventureCommon.MapUnlockUrl;
					select = "unlock";
				}
				status.selectedPage = select;
				bg.icon = string.Format (mapUrl, pveData.ChapterId);
				mapNameLabel.text = Common.LocalizedStringForKey (pveData.ChapterName);

				// reward
				ObjectKeyCount objKeyCount = DataHandler<PveDataHandler>.Instance.getChapterLastStageReward (pveData.ChapterId);
				if (objKeyCount != null) {
					(rewardNode as CommonUI.CommonRewardInfoNode).bgStatus.selectedPage = "noBg";
					(rewardNode as CommonUI.CommonRewardInfoNode).reload (objKeyCount, false);
				}
			}
		}

		/// <summary>
		/// Sets this chapter's flag to true before playing, so a later newMapUnlock reports false
		/// for it. It then plays the animation "ui" plus the chapter id and returns that
		/// animation's duration, which the caller uses as a delay. pveData must be non-null.
		/// </summary>
		public float playUnlockEffect()
		{
			Common.SetBoolToUserDefaults (true, string.Format (PVEUI.AdventureCommon.ChapterMapKey, pveData.ChapterId));

			_effectSa.graph.visible = true;
			return _effectSa.runRemoveActionByAnimation ("ui" + pveData.ChapterId);
		}

		public new static PVEMapCellNode CreateInstance()
		{
			return (PVEMapCellNode)UIPackage.CreateObject("PVEUI","PVEMapCellNode");
		}

		/// <summary>
		/// Children are fetched by index, and indices 1, 5 and 6 are skipped. Reordering children
		/// in the UI package breaks these casts.
		/// </summary>
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			status = base.GetControllerAt(0);
			bg = (GLoader)base.GetChildAt(0);
			saGraph = (GGraph)base.GetChildAt(2);
			mask = (GGraph)base.GetChildAt(3);
			mapNameLabel = (GTextField)base.GetChildAt(4);
			rewardNode = (GComponent)base.GetChildAt(7);
			rewardGroup = (GGroup)base.GetChildAt(8);
			commingSoonLabel = (GTextField)base.GetChildAt(9);
			guideNode = (GGraph)base.GetChildAt(10);
		}
	}
}
