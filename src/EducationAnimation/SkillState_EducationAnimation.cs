/*
 * Plays a foreman's skill-activated animation: it hides the foreman's speech popup, plays
 * watch_active1 once, then loops watch_active2. DidEnter sets the status to Enter, and Update
 * switches to Stay after the time setAnimation returned for watch_active1. Update has no timed
 * step for Stay. Any state may follow, since IsValidNextState accepts every state.
 */
using GameLib.NotificationCenter;
using UnityEngine;
using FairyGUI;
using Spine.Unity;

namespace EducationAnimation {
	public enum WatchActiveStatus{
		None,		// 初始化
		Enter,      // 进入状态
		Stay,       // 停留状态
		Exit        // 退出状态
	}

	/// <summary>
	/// 技能激活工头待机状态
	/// </summary>
	public class SkillState : AnimateState{

		private WatchActiveStatus _watchActiveStatus;

		private WatchActiveStatus	watchActiveStatus{
			get {return _watchActiveStatus;}
			set 
			{
				// Reassigning the same status does nothing; each real change restarts
				// _currentDelay.
				if (_watchActiveStatus == value) return;
				_watchActiveStatus = value;

				_currentDelay = 0;
				
				switch (watchActiveStatus)
				{
					case WatchActiveStatus.Enter:							// 首次进入 待机状态
						
						PlayActive1Anime();	

						break;
					case WatchActiveStatus.Stay:

						PlayActive2Anime();

						break;
					case WatchActiveStatus.Exit:

						PlayActive3Anime();	

						break;
				}
			}
		}

		private float		_currentDelay;

		private	float		_delay;

		public ForemanData	foremanData{get;set;}

		public EducationUI.ForemanNode 	foremanNode{get;set;}

		public SkillState(){}

		public override bool IsValidNextState(State nextState){

			return true;
		}

		public override void DidEnter (State previousState)
		{
			base.DidEnter (previousState);

			if (sa == null){
				return;
			}

			foremanNode = com as EducationUI.ForemanNode;

			CommonUI.SayPopupsNode node = foremanNode.sayPopupsNode as CommonUI.SayPopupsNode;
		
			// Hides the speech popup for the whole of this state.
			node.visible = false;

			watchActiveStatus = WatchActiveStatus.Enter;
		}	
	
		public override void Update (float dt)
		{
			if (watchActiveStatus == WatchActiveStatus.Enter) {

				_currentDelay += dt;
			
				if (_currentDelay >= _delay) {
					watchActiveStatus = WatchActiveStatus.Stay;
				}
			}
		}

		public override void WillExit (State nextState, bool disposed)
		{
			
			base.WillExit (nextState, disposed);
		}

		private void PlayActive1Anime(){

			_delay = sa.setAnimation("watch_active1",false,0);
		}

		private void PlayActive2Anime(){

			// This animation loops, so _delay is left unchanged.
			sa.setAnimation("watch_active2",true,0);
		}

		private void PlayActive3Anime(){

			// Sets _delay in the same way as watch_active1, though Update only times the Enter
			// status.
			_delay = sa.setAnimation("watch_active3",false,0);

		}

	}//
}//namespace
