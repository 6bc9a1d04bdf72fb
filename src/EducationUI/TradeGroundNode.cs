/*
 * A FairyGUI component for a trade area that holds an order node and a fuse node, plus countdown
 * widgets for each. ConstructFromXML binds the children by index, and ConstructFromResource then
 * calls Awake, which builds the Spine animations. The building level selects one controller page
 * and copies it to both child nodes. The unlock state shows either the fuse node with its NPC or
 * the lock node. The NPC runs a small state machine: a one-shot showdown whose completion switches
 * it to the looping hold1 pose.
 */
using FairyGUI;
using Spine;
using Spine.Unity;
using UnityEngine;


namespace EducationUI {
	public class TradeGroundNode : GComponent {
		public Controller levelStatus;
		public TradeOrderNode tradeOrderNode;
		public TradeFuseNode fuseNode;
		public BuildingLockNode tradeFuseLockNode;
		public GProgressBar orderCdProgressBar;
		public GImage orderClockIcon;
		public GTextField orderCountdownLabel;
		public GGroup orderProgressGroup;
		public GProgressBar npcOrderCdProgressBar;
		public GImage npcClockIcon;
		public GTextField npcOrderCountdownLabel;
		public GGroup npcOrderProgressGroup;
		public GGraph fuseUnlockGraph;
		public GGraph fuseNpcGraph;
		public Transition orderAniamtion;
		public Transition fuseAnimation;
		public const string URL = "ui://i5c3g3lslp6u3p";


		private NPCSaAnimationStatus _npcSaAnimationStatus;
		private int _buildingLevel;
		private SkeletonAnimation _npcSa;
		private SkeletonAnimation _unlockSa;
		private bool _disableScreenTouch;


		/// <summary>
		/// Write-only. Setting the current status again does nothing, so a looping pose is not
		/// restarted. The handler is removed before it is added so this entry holds at most one
		/// subscription.
		/// </summary>
		public NPCSaAnimationStatus npcSaAnimationStatus {
			set {
				if (_npcSaAnimationStatus == value)
					return;

				_npcSaAnimationStatus = value;

				if (_npcSaAnimationStatus == NPCSaAnimationStatus.Showdown) {
					TrackEntry trackEntry = _npcSa.setAnimationForTrack(0, "showdown1", false);

					trackEntry.Complete -= npcShowEndEvent;
					trackEntry.Complete += npcShowEndEvent;
				}
				else if (_npcSaAnimationStatus == NPCSaAnimationStatus.Hold1) {
					_npcSa.setAnimationForTrack(0, "hold1", true);
				}
				else if (_npcSaAnimationStatus == NPCSaAnimationStatus.Hold2) {
					_npcSa.setAnimationForTrack(0, "hold2", true);
				}
			}
		}

		public int buildingLevel {
			get { return _buildingLevel; }
			set {
				if (_buildingLevel == value)
					return;

				_buildingLevel = value;

				// The level number becomes the page name, for example level 3 selects page "3".
				// The child controllers are then given the same page name.
				this.levelStatus.selectedPage = ObjectConvert.toString(_buildingLevel);
				this.tradeOrderNode.levelStatus.selectedPage = levelStatus.selectedPage;
				this.fuseNode.levelStatus.selectedPage = levelStatus.selectedPage;
			}
		}

		/// <summary>
		/// Each real change moves a shared counter on EducationNode, up when true and down when
		/// false. The equality guard means this node adds at most one to that counter, and each
		/// decrement pairs with an earlier increment.
		/// </summary>
		protected bool disableScreenTouch {
			get { return _disableScreenTouch; }
			set {
				if (_disableScreenTouch == value)
					return;

				_disableScreenTouch = value;

				if (_disableScreenTouch)
					EducationNode.educationNode.increaseDisableTouch();
				else
					EducationNode.educationNode.decreaseDisableTouch();
			}
		}


		public override void ConstructFromResource() {
			base.ConstructFromResource();

			Awake();
		}

		public override void Dispose() {
			OnDestroy();
			base.Dispose();
		}

		void Awake() {
			// Both animations are created at scale 2.0 inside graphs that ConstructFromXML binds
			// during the base construction.
			_npcSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("Fuse_Npc", 2.0f, fuseNpcGraph);
			_unlockSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_247", 2.0f, fuseUnlockGraph);


			// Fuse visibility starts from the current unlock state, so a locked system shows only
			// the lock node.
			bool isUnlocked = DataHandler<ComplexDataHandler>.Instance.isSystemUnlocked();
			SetFuseStatus(isUnlocked);
		}

		void OnDestroy() {
		}


		/// <summary>
		/// Brings the order icon to normal brightness and dims the fuse button by 0.2;
		/// playFuseAniamtion does the reverse.
		/// </summary>
		public void playOrderAnimation() {
			orderAniamtion.Play();

			this.tradeOrderNode.order.adjustIconBrightness(0);
			this.fuseNode.fuseButton.adjustIconBrightness(-0.2f);
		}

		public void playFuseAniamtion() {
			fuseAnimation.Play();
			this.tradeOrderNode.order.adjustIconBrightness(-0.2f);
			this.fuseNode.fuseButton.adjustIconBrightness(0);
		}

		public void SetFuseStatus(bool isUnlocked) {
			this.fuseNpcGraph.visible = isUnlocked;
			this.fuseNode.visible = isUnlocked;
			this.tradeFuseLockNode.visible = !isUnlocked;
		}

		/// <summary>
		/// Plays the unlock effect once and returns its Spine duration in seconds.
		/// </summary>
		public float playFuseUnlockAni() {
			TrackEntry trackEntry = _unlockSa.setAnimationForTrack(0, "ui1", false);
			return trackEntry.Animation.Duration;
		}

		public void playFuseNpcShowAni() {
			fuseNpcGraph.visible = true;
			npcSaAnimationStatus = NPCSaAnimationStatus.Showdown;
		}

		/// <summary>
		/// Runs when showdown finishes, so the NPC settles into the hold1 loop.
		/// </summary>
		void npcShowEndEvent(TrackEntry trackEntry) {
			playFuseNpcAni(false);
		}

		/// <summary>
		/// isRemind selects the hold2 loop; otherwise hold1 plays.
		/// </summary>
		public void playFuseNpcAni(bool isRemind) {
			if (isRemind)
				npcSaAnimationStatus = NPCSaAnimationStatus.Hold2;
			else
				npcSaAnimationStatus = NPCSaAnimationStatus.Hold1;
		}


		public static TradeGroundNode CreateInstance() {
			return (TradeGroundNode)UIPackage.CreateObject("EducationUI", "TradeGroundNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
			base.ConstructFromXML(xml);

			// Fields are bound by child and transition index, so the casts depend on the order of
			// children in the package layout.
			levelStatus = GetControllerAt(0);
			tradeOrderNode = (TradeOrderNode)GetChildAt(0);
			fuseNode = (TradeFuseNode)GetChildAt(1);
			tradeFuseLockNode = (BuildingLockNode)GetChildAt(2);
			orderCdProgressBar = (GProgressBar)GetChildAt(3);
			orderClockIcon = (GImage)GetChildAt(4);
			orderCountdownLabel = (GTextField)GetChildAt(5);
			orderProgressGroup = (GGroup)GetChildAt(6);
			npcOrderCdProgressBar = (GProgressBar)GetChildAt(7);
			npcClockIcon = (GImage)GetChildAt(8);
			npcOrderCountdownLabel = (GTextField)GetChildAt(9);
			npcOrderProgressGroup = (GGroup)GetChildAt(10);
			fuseUnlockGraph = (GGraph)GetChildAt(11);
			fuseNpcGraph = (GGraph)GetChildAt(12);
			orderAniamtion = GetTransitionAt(0);
			fuseAnimation = GetTransitionAt(1);
		}
	}
}
