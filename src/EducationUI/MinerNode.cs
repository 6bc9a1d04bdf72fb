/*
 * Shows a foreman's miner as a Spine animation and plays a hit effect with a sound when the
 * animation fires an attack event. Setting foremanData picks the grade, which rebuilds the miner
 * skeleton, and animeStatus chooses among the appearance, idle and mining animations. While the
 * node is on stage, a per-frame update waits out the appearance animation and then calls reload.
 * reload picks mining or idle from the foreman's Effecting flag and posts MinerNodeReload. Each
 * node's mining loop starts after a delay that grows with its index.
 */
using System;
using FairyGUI;
using DG.Tweening;
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using UI;
using Spine;
using Antlr.Runtime.Collections;
using GameLib.NotificationCenter;

namespace EducationUI
{
	public class MinerNode:GComponent
	{
		public const string MinerNodeReload = "MinerNodeReloadNotification";
		
		private SkeletonAnimation _minerSa;
		private SkeletonAnimation _eftImapctSa;
		private int _foremanGrade;
		private const int interval = 4;
		private MinerStatus _animeStatus;
		private ForemanData _foremanData;
		/// <summary>
		/// The skeleton is rebuilt only when the grade really changes, and grade 0 leaves no
		/// skeleton, so the graph is hidden. The event handler attached here is detached in
		/// destoryMinerSa.
		/// </summary>
		protected int foremanGrade{
			set{
				if (_foremanGrade == value){
					return;
				}
				
				_foremanGrade = value;
				
				destoryMinerSa();

				if (_foremanGrade != 0)
				{
					_minerSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph ("Miner" + _foremanGrade, 2f, minerGraph);
					_minerSa.state.Event += AnimatEvent;
				}
				
				reloadMinerVisible();
			}
		}
		
		private MinerStatus animeStatus{
			get {return _animeStatus;}
			set{
				_animeStatus = value;
				// Resets the appearance timer so updateAnimation measures from this change.
				_currentDelay = 0;
				
				reloadMinerVisible();
				
				// Cancels a pending staggered attack start left from an earlier mining state
				// before the new state runs.
				Timers.inst.Remove(setAtkAnimation);
				
				switch (animeStatus)
				{
				case MinerStatus.Appearance:
					runAppearanceAction();
					
					break;
				case MinerStatus.Idel:
					runIdelAction();
					
					break;
				case MinerStatus.Mining:
					runMiningAction();
					
					break;
				}
			}
		}
		
		public int index;
		public ForemanData foremanData{
			set{
				_foremanData = value;
				
				// A null foreman sets grade 0, which drops the skeleton.
				if (_foremanData != null)
				{
					this.foremanGrade = _foremanData.Config.DefaultGrade;
				}
				else
				{
					this.foremanGrade = 0;
				}
			}
		}
		
		public override void ConstructFromResource ()
		{
			base.ConstructFromResource ();
			
			Awake();
		}
		
		public override void Dispose ()
		{
			OnDestroy();
			base.Dispose ();
		}
		
		private void Awake()
		{
			this.onAddedToStage.Add (AddedToStage);
			this.onRemovedFromStage.Add (RemovedFromStage);
			
			_eftImapctSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph ("eft_impact_201", 2f, impactGraph);
		}
		
		private void OnDestroy()
		{
			this.onAddedToStage.Remove (AddedToStage);
			this.onRemovedFromStage.Remove (RemovedFromStage);
			
			destoryMinerSa();
			
			this.impactGraph.SetNativeObject (null);
			
			Timers.inst.Remove(updateAnimation);
			Timers.inst.Remove(setAtkAnimation);
		}
		
		private void AddedToStage ()
		{			
			updateAnimation ();
			
			// Runs once at once, then every frame while on stage; RemovedFromStage stops it.
			Timers.inst.AddUpdate(updateAnimation);
		}
		
		private void RemovedFromStage ()
		{
			Timers.inst.Remove(updateAnimation);
		}
		
		private void destoryMinerSa()
		{
			if (_minerSa != null)
			{
				_minerSa.state.Event -= AnimatEvent;
				_minerSa = null;
			}
			
			// The graph's native object is cleared even when no skeleton was held.
			this.minerGraph.SetNativeObject (null);
		}
		
		private void updateAnimation (object param = null)
		{
			if (animeStatus != MinerStatus.Appearance)
			{
				return;
			}
			
			// Sums frame time; e.g. with a 1.2 s delay, the first frame where the sum passes 1.2
			// ends the appearance, and reload picks the next state.
			_currentDelay += Time.deltaTime;
			
			if (_currentDelay > _delay)
			{
				reload();
			}
		}
		
		private void runIdelAction()
		{
			if(_minerSa == null)
				return;
			
			_minerSa.setAnimationForTrack(0, "hold1", true, 0f);
		}
		
		private void setAtkAnimation (object param = null)
		{
			if(_minerSa == null)
				return;
			
			string ani = string.Empty;
			
			if (_foremanGrade == 1)
			{
				ani = ((_foremanGrade <= 1) ? "atk1" : "atk2");
			}
			else 
			{
				ani = "atk3";
			}
			
			_minerSa.setAnimationForTrack(0, ani, true, 0f);
		}
		
		private void runMiningAction()
		{			
			Timers.inst.Remove(setAtkAnimation);
			
			if(_minerSa == null)
				return;
			
			// Staggers the attack loop by index times 0.5 s, e.g. index 3 starts after 1.5 s; the
			// timer fires once.
			Timers.inst.Add(index * 0.5f, 1, setAtkAnimation);
		}

		private float _delay;
		private float _currentDelay;
		private void runAppearanceAction()
		{
			if(_minerSa == null)
				return;
			
			// The value returned by setAnimation becomes the delay updateAnimation waits before
			// calling reload.
			_delay = _minerSa.setAnimation("showdown", false, 0, 0f);
		}
		
		private void showAtkEffectAnimation ()
		{	
			GameSoundManager.playSFX(CommonDefine.DigSFX, 1f);
			
			_eftImapctSa.setAnimationForTrack(0, "impact1", false, 0f);
		}
		
		private void AnimatEvent (Spine.TrackEntry trackEntry, Spine.Event e)
		{
			var eventData = e.Data;
			
			// Only events whose dot-separated name has "ani" as the first part and "atk" as the
			// fourth trigger the effect.
			string[] eventName = eventData.Name.Split('.');
			if(eventName[0] != "ani")
				return;
			
			if(eventName[3] != "atk")
				return;
			
			showAtkEffectAnimation();
		}
		
		private void reloadMinerVisible()
		{
			// Visible only when a skeleton exists and a state other than None has been set.
			this.minerGraph.visible = (_minerSa != null && animeStatus != MinerStatus.None);
		}

		public void reload()
		{
			bool hasEffect = false;
			
			if (_foremanData != null)
			{
				hasEffect = _foremanData.Effecting;
			}
			
			
			// Setting animeStatus cancels any pending attack start and runs the chosen animation.
			animeStatus = (hasEffect ? MinerStatus.Mining : MinerStatus.Idel);
			
			NotificationCenter.Default.Post (MinerNodeReload);
		}
		
		public void playAppearAnimation()
		{	
			animeStatus = MinerStatus.Appearance;
		}
		
		public static new MinerNode CreateInstance ()
		{
			return (MinerNode)UIPackage.CreateObject("EducationUI", "MinerNode");
		}
		
		public Controller status;
		
		public Controller minerType;
		
		public GGraph minerGraph;
		
		public GGraph impactGraph;
		
		public GGraph smokeGraph;
		
		public const string URL = "ui://i5c3g3lsc19058";
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			status = base.GetControllerAt(0);
			minerType = base.GetControllerAt(1);
			minerGraph = (GGraph)base.GetChildAt(0);
			impactGraph = (GGraph)base.GetChildAt(1);
			smokeGraph = (GGraph)base.GetChildAt(2);
		}
	}
}
