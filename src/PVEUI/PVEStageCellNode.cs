/*
 * A stage button in the horizontal stage list. reload picks the past, now or lock page, or a boss
 * variant when the stage has a boss, by comparing the player's StageId with the stage's. Setting
 * aniStatus to Play starts a Spine unlock effect, and OnUpdate counts down its length. Reaching
 * Over posts moveStageNotification and clears IsClearance. A click posts moveStageNotification and
 * showBattleNotification.
 */
using FairyGUI;
using UnityEngine;
using GameLib.NotificationCenter;

namespace PVEUI
{
	public class PVEStageCellNode:GButton
	{
		/// <summary>
		/// Row in the parent list. That list puts two hidden rows in front, so index - 2 is the
		/// stage position sent with moveStageNotification.
		/// </summary>
		public int index;
		public Controller status;
		public Controller typeStatus;
		public Transition selectedAni;
		public Transition processingAni;
		public GLoader bg;
		public GTextField checkpointLabel;
		public GGraph saGraph;
		public GGraph guideTouchNode;
		public GTextField stageName;
		public const string URL = "ui://m8hjm7w9hhzam";

		public PveStageListData stageData;

		private float _delay;
		private float _currentDelay;
		private CheckPionAniStatus _aniStatus;

		/// <summary>
		/// Assigning the current value again does nothing. Each real change resets the elapsed
		/// time, and only Play and Over trigger side effects.
		/// </summary>
		public CheckPionAniStatus aniStatus
		{
			get{ return _aniStatus; }
			set{ 
				if (_aniStatus == value) {
					return;
				}
				this._currentDelay = 0;
				_aniStatus = value; 

				if (_aniStatus == CheckPionAniStatus.Play) {
					playUnlockAni ();
				} else if(_aniStatus == CheckPionAniStatus.Over) {
					NotificationCenter.Default.Post ("moveStageNotification", stageData, index - 2);
					DataHandler<PveDataHandler>.Instance.IsClearance = false;
				}
			}
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();

			base.onClick.Add (thisOnClickEvent);
		}

		/// <summary>
		/// Elapsed time must strictly exceed the animation length. Example: with _delay at 1.5 s
		/// and 60 fps, about 90 frames pass before Over.
		/// </summary>
		protected override void OnUpdate()
		{
			base.OnUpdate ();

			if (_aniStatus == CheckPionAniStatus.Play) {
				_currentDelay = _currentDelay + UnityEngine.Time.deltaTime;
				if (_currentDelay > _delay) {
					aniStatus = CheckPionAniStatus.Over;
				}
			}
		}

		/// <summary>
		/// Example: with player StageId 5, stage 7 shows lock or bossLock, stage 5 shows now or
		/// bossNow, and stage 3 shows past. Both labels show the same localized name.
		/// </summary>
		public void reload(PveStageListData stageData)
		{
			this.stageData = stageData;
			this.checkpointLabel.text =  Common.LocalizedStringForKey(stageData.Name);

			PveData pveData = DataHandler<PveDataHandler>.Instance.PveUserData;
			string typeStatus = "past";
			if (pveData.StageId < stageData.StageId) {
				typeStatus = stageData.HadBoss?"bossLock":"lock";
			} else if (pveData.StageId == stageData.StageId) {
				typeStatus = stageData.HadBoss?"bossNow":"now";
			}

			this.stageName.text = Common.LocalizedStringForKey(stageData.Name);
			this.typeStatus.selectedPage = typeStatus;
		}

		void thisOnClickEvent()
		{
			NotificationCenter.Default.Post ("moveStageNotification", stageData, index - 2);
			NotificationCenter.Default.Post ("showBattleNotification", null, stageData);
		}

		/// <summary>
		/// Stores the animation duration that OnUpdate waits for.
		/// </summary>
		void playUnlockAni()
		{
			Spine.Unity.SkeletonAnimation sa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph ("eft_ui_261", 2, saGraph);
			this._delay = sa.runRemoveActionByAnimation ("ui1");
		}

		public new static PVEStageCellNode CreateInstance()
		{
			return (PVEStageCellNode)UIPackage.CreateObject("PVEUI","PVEStageCellNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			status = base.GetControllerAt(0);
			typeStatus = base.GetControllerAt(1);
			selectedAni = base.GetTransitionAt (0);
			processingAni = base.GetTransitionAt (1);
			bg = (GLoader)base.GetChildAt(0);
			checkpointLabel = (GTextField)base.GetChildAt(2);
			saGraph = (GGraph)base.GetChildAt(5);
			guideTouchNode = (GGraph)base.GetChildAt(6);
			stageName = (GTextField)base.GetChildAt(7);
		}
	}
}
