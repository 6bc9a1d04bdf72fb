/*
 * Drives the housekeeper NPC through a page change: it slides the NPC's parent to the new page,
 * plays a show-down animation, then hands off to the guide or idle state. DidEnter fetches the
 * machine's shared TabChangeTrigger and sets status to Enter. Update advances Enter to Stay and
 * Stay to Over once _delay has elapsed, and each status change runs that step's action.
 */
using FairyGUI;
using DG.Tweening;

namespace EducationAnimation {
	public class HousekeeperMoveState : AnimateState {

		public const float BgMoveTime 		= 0.83f;	//背景移动总时间
		
		private HousekeeperMoveStatus 	    _npcActiveStatus;
		private float       _currentDelay;
		private float       _delay;
		private TabChangeTrigger _tabChangeTrigger;
		
		public HousekeeperMoveStatus	npcActiveStatus
		{
			
			get {return _npcActiveStatus;}
			set 
			{
				
				// Assigning the current status does nothing, so a step's action runs only on a
				// real change; every change restarts _currentDelay at 0.
				if (_npcActiveStatus == value) return;
				_npcActiveStatus = value;
				
				_currentDelay = 0;
				
				switch (npcActiveStatus)
				{

					case HousekeeperMoveStatus.Stay:
						
						runStayAction();
						break;
						
					case HousekeeperMoveStatus.Enter:

						runEnterAction();
						break;

					case HousekeeperMoveStatus.Over:

						runOverAction();
						break;
				}
				
			}
			
		}
		
		public HousekeeperMoveState(){}
		
		public override bool IsValidNextState(State nextState){
			
			return nextState.type == StateTypeNpcIdle;
		}
		
		public override void DidEnter ( State previousState )
		{
			base.DidEnter( previousState );
			
			_tabChangeTrigger	= 	machine.GetTrigger<TabChangeTrigger> ("tabChange");
			npcActiveStatus 	= 	HousekeeperMoveStatus.Enter;
		}
		
		public override void Update (float dt)
		{
			if (npcActiveStatus == HousekeeperMoveStatus.Enter) {
				_currentDelay += dt;

				if (_currentDelay >= _delay) {

					npcActiveStatus = HousekeeperMoveStatus.Stay;
				}
			}  else if (npcActiveStatus == HousekeeperMoveStatus.Stay) {
			
				
				_currentDelay += dt;
				
				if (_currentDelay >= _delay) {
					
					npcActiveStatus = HousekeeperMoveStatus.Over;
				}
			}
		}

		/// <summary>
		/// 展示 - 进入每个界面的效果
		/// </summary>
		private void runStayAction()
		{
			FairyGUIAction.stopAllActions(sa.graph.parent);
			
			// A positive pageIndex picks the right animation; zero or a negative value, including
			// the -1 set by the postman notification, picks the left one. _delay becomes the time
			// setAnimation returns.
			_delay = sa.setAnimation (_tabChangeTrigger.pageIndex > 0 ? "right_showdown" : "left_showdown", false, 0);

			sa.graph.parent.x = (EducationUI.EducationNode.educationNode.width - sa.graph.parent.actualWidth) / 2;

		}
		
		private void runEnterAction()
		{
			_delay = BgMoveTime + 0.5f;
			
			// Example: with a width of 750 and pageIndex 1, x tweens to -1500 over 0.83 s, and
			// Update waits 1.33 s before switching to Stay.
			sa.graph.parent.DoTweenMoveX (EducationUI.EducationNode.educationNode.width * 2 * _tabChangeTrigger.pageIndex * -1,
			                              BgMoveTime,
			                              true).SetEase(DG.Tweening.Ease.OutQuart);
			
		}
		
		private void runOverAction()
		{

			if(DataHandler<GuideDataHandler>.Instance.IsGuiding){
				machine.Enter (StateTypeNpcGuide);
			}else {
				machine.Enter (StateTypeNpcIdle);
			}

		}
	}
}
