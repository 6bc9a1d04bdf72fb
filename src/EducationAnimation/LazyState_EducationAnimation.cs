/*
 * Keeps a newly installed foreman sleeping until its skill button becomes available, then hands
 * over to the idle state. DidEnter subscribes to the button's status controller and resets the
 * status to None, and the next Update moves it to Sleeping, which loops the sleep animations. When
 * the controller selects the "available" page the status becomes Awake. With a _delay of 0, the
 * next Update with a positive dt moves to Over, which enters the idle state, and WillExit
 * unsubscribes from the controller.
 */
using System.Collections.Generic;
using GameLib.NotificationCenter;
using UnityEngine;
using FairyGUI;
using Spine.Unity;

namespace EducationAnimation {

	/// <summary>
	/// 新安装工头待机状态
	/// </summary>
	public class LazyState : AnimateState
	{
		public static string[] LazyAnimations = { "watch_sleeping1", "watch_sleeping2" };

		private float _currentDelay;
		private float		_delay;
		
		private EducationUI.ForemanNode	_foremanNode;
		private ButtonUI.ForemanActivateButton	_skillBtn;
		
		private LazyStatus _lazyStatus;

		private LazyStatus	lazyStatus
		{
			get { return _lazyStatus; }
			set 
			{
				if (_lazyStatus == value) return;
				_lazyStatus = value;
				_currentDelay = 0;
				switch (lazyStatus)
				{
					case LazyStatus.Sleeping:			// 睡觉中
						
						sa.runSeriesAnimation (LazyAnimations, 0, loop:true);
						break;
					case LazyStatus.Awake:
						_delay = 0;
						break;
					case LazyStatus.Over:
						machine.Enter (StateTypeIdle);
						break;
				}
			}
		}

		public override bool IsValidNextState(State nextState){
			return (nextState.type == StateTypeIdle ||
			        nextState.type == StateTypeSkill);
		}

		public override void DidEnter (State previousState)
		{
			base.DidEnter (previousState);

			if (sa == null){
				return;
			}
			_foremanNode	= com as EducationUI.ForemanNode;
			_skillBtn		= _foremanNode.skillButton as ButtonUI.ForemanActivateButton;
			_skillBtn.status.onChanged.Add(skillBtnStatusChanged);
			lazyStatus = LazyStatus.None;
		}	

		public override void Update (float dt)
		{
			if (lazyStatus == LazyStatus.None){
				lazyStatus = LazyStatus.Sleeping;
				
			} else if (lazyStatus == LazyStatus.Awake){
				
				_currentDelay += dt;
				// The comparison is strict, so with _delay at 0 a frame with a dt of zero stays
				// Awake.
				if (_currentDelay > _delay)
				{
					lazyStatus = LazyStatus.Over;
				}
			}
		}

		public override void WillExit (State nextState, bool disposed)
		{
			_skillBtn.status.onChanged.Remove (skillBtnStatusChanged);
			base.WillExit (nextState, disposed);
		}

		private void skillBtnStatusChanged(EventContext context)
		{
			Controller controller = context.sender as Controller;
			
			// Other pages are ignored, so this handler can only wake the foreman and never puts it
			// back to sleep.
			if (controller.selectedPage == "available"){
				lazyStatus = LazyStatus.Awake;
			}
		}

	}//class
}//namespace

namespace EducationAnimation {
	public enum LazyStatus{
		None,
		Sleeping,
		Awake,
		Over
	}
}
