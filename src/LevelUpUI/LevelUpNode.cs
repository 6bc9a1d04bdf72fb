/*
 * Plays a level-up cutscene as a state machine driven by a per-frame timer callback. Awake
 * registers AnimatUpdate with Timers; each tick adds frame time to _cd and, once it reaches
 * _delay, assigns the status setter, which resets _cd and starts the next stage, and that stage
 * usually sets _delay. The timed stages run None, Prepare, Play, DoorShow, NpcAnimat, then
 * Particle, which has no timed exit. From there Spine events routed through AnimatEvent drive the
 * scene, and a "Rabbit" event moves the state to Hold and then to GroundMove, which restores the
 * NPC button and closes the window. Dispose unhooks the event handlers and the timer callback.
 */
using System.Collections.Generic;
using System;
using DG.Tweening;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using GameLib.NotificationCenter;
using Spine;
using Spine.Unity;

namespace LevelUpUI
{
	public class LevelUpNode : FairyGUI.GComponent
	{
		/// <summary>
		/// Picks the star animation "ui{npcLv}" and the skeletons "Npc{npcLv-1}" and "Npc{npcLv}";
		/// for example npcLv 3 gives "ui3", "Npc2" and "Npc3".
		/// </summary>
		public int npcLv;
		public EducationUI.EducationNode eduNode;
		public LevelUpWindow window;

		private SkeletonAnimation _door;
		private SkeletonAnimation _npcBefore;
		private SkeletonAnimation _npcAfter;
		private SkeletonAnimation _costarLeft;
		private SkeletonAnimation _costarRight;
		private SkeletonAnimation _levelStar;
		private SkeletonAnimation _dollarPileBefore;
		private SkeletonAnimation _dollarPileAfter;
		/// <summary>
		/// Seconds the current stage waits before AnimatUpdate advances it, set by the stage's
		/// start method or just before the stage is entered.
		/// </summary>
		private float _delay = 0f;
		/// <summary>
		/// Time spent in the current stage, reset to zero by the status setter.
		/// </summary>
		private float _cd = 0f;
		private string npcBefore;
		private string npcAfter;
		private NpcUpgradeStatus _status;

		/// <summary>
		/// Acts only when the value changes, so assigning the current stage again neither restarts
		/// its animation nor resets _cd. _cd is cleared before the stage method runs so the method
		/// can overwrite _delay.
		/// </summary>
		private NpcUpgradeStatus status
		{
			set{
				if(_status != value ){
					_status = value;
					_cd = 0f;

					switch(_status){
					case NpcUpgradeStatus.Prepare:

						// Prepare plays nothing and only adds a 1.5 second pause before Play.
						_delay = 1.5f;

						break;
					case NpcUpgradeStatus.Play:

						PlayAnimat();

						break;
					case NpcUpgradeStatus.DoorShow:

						DoorShowDownAnimat();

						break;
					case NpcUpgradeStatus.NpcAnimat:

						NpcAnimat();

						break;
					case NpcUpgradeStatus.Particle:

						ParticleAnimat();

						break;
					case NpcUpgradeStatus.GroundMove:

						GroundMoveAnimat();

						break;
					// Hold and None start nothing here; Hold's delay is set by RabbitShowAnimat
					// before it assigns Hold.
					default:

						break;
					}
				}

			}
		}

		public GGraph rabbit1Graph;
		public GGraph rabbit2Graph;
		public GGraph rabbit3Graph;
		public GGraph rabbit4Graph;
		public GGraph rabbit5Graph;
		public GGroup rabbit;
		public GGraph doorGraph;
		public GGraph dimGraph;
		public GGraph npcBeforeGraph;
		public GGraph npcAfterGraph;
		public GGraph costarLeftGraph;
		public GGraph costarRightGraph;
		public GGraph dollarPileGraph1;
		public GGraph dollarPileGraph2;
		public DollarParticleBgNode dollar1;
		public GGraph particleGraph;
		public GGraph levelStarGraph;
		public Transition move;
		public const string URL = "ui://1bqp08kbmq2x0";

		public const string ResourceName = "LevelUpNode";

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();

			// Starts the update loop once the component has been built from its resource.
			this.Awake ();
		}

		public override void Dispose()
		{
			// Runs before base.Dispose so AnimatUpdate and the Spine handlers stop reaching this
			// node once it is torn down.
			OnDestroy ();

			base.Dispose();
		}

		void Awake(){
			// Writes the field directly, bypassing the setter, so no stage starts yet; the first
			// tick moves to Prepare through the setter.
			this._status = NpcUpgradeStatus.None;
			Timers.inst.AddUpdate(AnimatUpdate);
		}

		void AnimatUpdate(object param){
			switch (this._status) {
			case NpcUpgradeStatus.None:

				this.status = NpcUpgradeStatus.Prepare;

				break;
			case NpcUpgradeStatus.Prepare:

				// Each timed case advances to the stage after it once the accumulated frame time
				// reaches the current _delay.
				_cd += Time.deltaTime;

				if (_cd >= _delay) {
					this.status = NpcUpgradeStatus.Play;
				}

				break;
			case NpcUpgradeStatus.Play:

				_cd += Time.deltaTime;

				if (_cd >= _delay) {
					this.status = NpcUpgradeStatus.DoorShow;
				}

				break;
			case NpcUpgradeStatus.DoorShow:

				_cd += Time.deltaTime;

				if (_cd >= _delay) {
					this.status = NpcUpgradeStatus.NpcAnimat;
				}

				break;
			case NpcUpgradeStatus.NpcAnimat:

				_cd += Time.deltaTime;

				if (_cd >= _delay) {
					this.status = NpcUpgradeStatus.Particle;
				}

				break;
			// Particle has no case, so the machine stays there until a "Rabbit" Spine event sets
			// Hold.
			case NpcUpgradeStatus.Hold:

				_cd += Time.deltaTime;

				if (_cd >= _delay) {
					this.status = NpcUpgradeStatus.GroundMove;
				}

				break;
			default:

				break;
			
			}

		}

		void OnDestroy(){
			this.removeNpcBeforeEvent ();
			this.removeDollarPileBeforeEvent ();
			this.removeNpcAfterEvent ();
			Timers.inst.Remove (AnimatUpdate);
		}

		/// <summary>
		/// Detaches AnimatEvent and clears the reference, so a second call does nothing and a
		/// rebuilt skeleton is never subscribed twice.
		/// </summary>
		void removeNpcBeforeEvent(){
			if (this._npcBefore != null) {
				_npcBefore.state.Event -= AnimatEvent;
				_npcBefore = null;
			}
		}

		void removeDollarPileBeforeEvent(){
			if (this._dollarPileBefore != null) {
				_dollarPileBefore.state.Event -= AnimatEvent;
				_dollarPileBefore = null;
			}
		}

		void removeNpcAfterEvent(){
			if (this._npcAfter != null) {
				_npcAfter.state.Event -= AnimatEvent;
				_npcAfter = null;
			}
		}

		void PlayAnimat ()
		{
			eduNode.mantoListPosY = 0f;
			eduNode.MoveToTab ("manto");
			eduNode.groundNode.npcButton.visible = false;
			_levelStar = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_203",2f,
				this.levelStarGraph);
			GObjectConvert.DoTweenFade(dimGraph, 0f, 0f, true);
			dimGraph.visible = true;
			// The second fade targets 0.5 with a time of 0.5*(20/30), about 0.333 seconds.
			GObjectConvert.DoTweenFade(dimGraph, 0.5f, 0.5f*(20f/30f), true);
			string anim = string.Format("ui{0}",npcLv);
			TrackEntry trackEntry = _levelStar.setAnimationForTrack(0, anim, false, 0f);
			// The Play stage lasts exactly as long as the star animation for this level.
			_delay = trackEntry.Animation.Duration;
		}

		void DoorShowDownAnimat(){
			this._door = SkeletonAnimation_Init.getSkeletonAnimationGGraph ("Door", 2f, this.doorGraph);

			TrackEntry trackEntry = _door.setAnimationForTrack (0, "showdown", false, 0f);
			// DoorShow lasts as long as the door's "showdown" animation.
			_delay = trackEntry.Animation.Duration;
		}

		void NpcAnimat(){
			NotificationCenter.Default.Post ("NpcUpgrade");
			// Old handlers are removed before new skeletons replace the references, so rerunning
			// this stage does not stack subscriptions.
			this.removeNpcBeforeEvent ();
			this.npcBefore = string.Format ("Npc{0}",npcLv-1);
			this.npcAfter = string.Format ("Npc{0}",npcLv);
			
			this._npcBefore = SkeletonAnimation_Init.getSkeletonAnimationGGraph (this.npcBefore, 2f, this.npcBeforeGraph);
			this.removeDollarPileBeforeEvent ();
			this._dollarPileBefore = SkeletonAnimation_Init.getSkeletonAnimationGGraph ("Money1", 2f, this.dollarPileGraph1);
			this._dollarPileAfter = SkeletonAnimation_Init.getSkeletonAnimationGGraph ("Money2", 2f, this.dollarPileGraph2);

			this._door.setAnimationForTrack (0, "hold", true, 0f);
			this._npcBefore.setAnimationForTrack (0, "upgrade_start", false, 0f);
			this.npcAfterGraph.visible = false;
			this._npcBefore.state.Event += AnimatEvent;
			this._dollarPileBefore.state.Event += AnimatEvent;

			// The NPC and money events arrive during this fixed 5 second wait, after which the
			// timer moves to Particle.
			_delay = 5f;
		}

		/// <summary>
		/// Places the particle at a bone of _npcBefore, so it relies on NpcAnimat having created
		/// that skeleton.
		/// </summary>
		void InitParticle(string particleName, string boneName){
			GGraph particle = ParticleSystem_Init.getParticleSystemGGraph (particleName, null);
			this.AddChild (particle);
			particle.position = _npcBefore.getBonePosition(particle, boneName);
		}

		void ParticleAnimat(){
			ParticleSystem_Init.getParticleSystem ("Particle103", this.dollar1.particleGraph);
			ParticleSystem_Init.getParticleSystem ("Particle104", this.particleGraph);
		}

		/// <summary>
		/// Event names need at least four dot-separated parts: part 0 selects "ani" or "par", part
		/// 2 names the target and part 3 the animation or bone, while part 1 is ignored. For
		/// example "ani.x.Door.open" plays "open" on the door.
		/// </summary>
		void AnimatEvent(TrackEntry trackEntry, Spine.Event e){
			string[] spit = e.Data.Name.Split ('.');
			string prefix = spit [0];
			string boneName = spit [2];
			string anim = spit [3];

			if (prefix == "ani") {
				if (boneName == "Door") {
					this._door.setAnimationForTrack (0, anim, false, 0f);

					// Fades the dim layer out after 0.5*(32/30), about 0.533 seconds.
					Sequence seq = this.dimGraph.CreateSequence (UpdateType.Normal, false);
					seq.AppendInterval (0.5f*(32f/30f)).Append (this.dimGraph.DoTweenFade (0f, 0.1f, true));
				}

				if (boneName == "Rabbit") {
					this.RabbitShowAnimat ();
				}

				if (boneName == "Money1") {
					this._dollarPileBefore.setAnimationForTrack (0, anim, false, 0f);
				}
				if (boneName == "Money2") {
					this._dollarPileAfter.setAnimationForTrack (0, anim, false, 0f);
				}
				// Matches the upgraded NPC's name, for example "Npc3", and subscribes its skeleton
				// so its events also pass through here.
				if (boneName == this.npcAfter) {
					this.npcAfterGraph.visible = true;
					this.removeNpcAfterEvent ();
					this._npcAfter = SkeletonAnimation_Init.getSkeletonAnimationGGraph (this.npcAfter, 2f, this.npcAfterGraph);
					this._npcAfter.setAnimationForTrack (0, anim, false, 0f);
					this._npcAfter.state.Event += AnimatEvent;
				}

				if (boneName == "Npc4_Lady1") {
					// Both costars use the same skeleton, and the right one is mirrored with an X
					// scale of -1.
					this._costarLeft = SkeletonAnimation_Init.getSkeletonAnimationGGraph (boneName, 2f, this.costarLeftGraph);
					this._costarLeft.setAnimationForTrack (0, anim, false, 0f);

					this._costarRight = SkeletonAnimation_Init.getSkeletonAnimationGGraph (boneName, 2f, this.costarRightGraph);
					_costarRight.setScaleX (-1f);
					this._costarRight.setAnimationForTrack (0, anim, false, 0f);
				}
			}

			if (prefix == "par") {
				// For "par" events, part 2 is the particle name and part 3 the bone to place it
				// at.
				this.InitParticle (boneName, anim);
				this.particleGraph.visible = true;
			}
		}

		void RabbitShowAnimat(){
			// Children 0 to 4 are the five rabbit graphs, in the order ConstructFromXML reads
			// them.
			int[] indexs = new int[5]{0, 1, 2, 3, 4};

			for (int i = 0; i < indexs.Length; i++) {
				var item = (GGraph) this.GetChildAt (indexs [i]);
				var _rabbitSpine = SkeletonAnimation_Init.getSkeletonAnimationGGraph ("Rabbit", 2f, item);

				_rabbitSpine.runSeriesAnimation (new string[2]{ "showdown", "hold" });
			}
				
			// Hold waits 20/30, about 0.667 seconds, before GroundMove ends the scene.
			this._delay = 20f/30f;
			this.status = NpcUpgradeStatus.Hold;
		}

		void GroundMoveAnimat(){
			// Restores the NPC button hidden in PlayAnimat, then reloads NPCs through the static
			// educationNode and closes the window.
			this.ShowNpc ();
			this.CloseWindow ();
		}

		private void CloseWindow(){
			LevelUpWindow _widow = window;
			EducationUI.EducationNode.educationNode.groundNode.ReloadNPC ();
			_widow.CloseBtnEvent ();

		}

		private void ShowNpc(){
			this.eduNode.groundNode.npcButton.visible = true;		
		}

		/// <summary>
		/// Create a new instance of LevelUpNode
		/// </summary>
		public static LevelUpNode CreateInstance()
		{
			return (LevelUpNode)UIPackage.CreateObject("LevelUpUI", "LevelUpNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// These child indexes must match the package layout order, and RabbitShowAnimat
			// depends on indexes 0 to 4 holding the rabbit graphs.
			rabbit1Graph = (GGraph)this.GetChildAt(0);
			rabbit2Graph = (GGraph)this.GetChildAt(1);
			rabbit3Graph = (GGraph)this.GetChildAt(2);
			rabbit4Graph = (GGraph)this.GetChildAt(3);
			rabbit5Graph = (GGraph)this.GetChildAt(4);
			rabbit = (GGroup)this.GetChildAt(5);
			doorGraph = (GGraph)this.GetChildAt(6);
			dimGraph = (GGraph)this.GetChildAt(7);
			npcBeforeGraph = (GGraph)this.GetChildAt(8);
			npcAfterGraph = (GGraph)this.GetChildAt(9);
			costarLeftGraph = (GGraph)this.GetChildAt(10);
			costarRightGraph = (GGraph)this.GetChildAt(11);
			dollarPileGraph1 = (GGraph)this.GetChildAt(12);
			dollarPileGraph2 = (GGraph)this.GetChildAt(13);
			dollar1 = (DollarParticleBgNode)this.GetChildAt(14);
			particleGraph = (GGraph)this.GetChildAt(15);
			levelStarGraph = (GGraph)this.GetChildAt(16);
			move = this.GetTransitionAt(0);
		}
	}
}
