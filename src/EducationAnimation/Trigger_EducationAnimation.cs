/*
 * Holds the triggers and housekeeper states that drive the education screen's NPC and foreman
 * animations. ForemanSkillTrigger turns server notifications about skill use and cooldown speed-up
 * into a trigger for the owning foreman, and ScrollUpTrigger follows a component's on-screen
 * position. HousekeeperGuideState holds a pose while a guide runs, then enters the NPC idle state.
 * HousekeeperIdleState cycles three hold animations and interrupts them for click greetings,
 * level-up and effects, and shows auto-speech from a timer. Through the Over status it returns to
 * the hold cycle, and it registers its timers, notifications and handlers in DidEnter and removes
 * them in WillExit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using GameHTTP;
using GameLib.NotificationCenter;
using Spine.Unity;

namespace EducationAnimation {
	/// <summary>
	/// Has no behaviour of its own: Start, Stop and Update are all empty.
	/// </summary>
	public class CooldownSkillTrigger : Trigger{

		public CooldownSkillTrigger (){}

		public override void Start ()
		{
			
		}

		public override void Stop ()
		{
			
		}

		public override void Update (float dt)
		{
		}

	}//

	public class ForemanSkillTrigger : Trigger{

		/// <summary>
		/// True only for the duration of the OnTrigger call in checkTrigger, so handlers can read
		/// it then to tell a skill trigger apart.
		/// </summary>
		public bool		isTriggerSkill;

		public ForemanSkillTrigger (){
		}

		public override void Start ()
		{

			NotificationCenter.Default.Register ("ForemanTriggerSkillResult",this,(NotificationMessage msg) => {
				
				// userData is read as a list of foreman ids. The loop stops at the first id that
				// matches this machine's foreman, so one message fires the trigger at most once.
				WebSocketRequest request = msg.Source as WebSocketRequest;
				List<int> list = ObjectConvert.toList<int> (request.userData);
				foreach (var item in list) {

					bool result = checkTrigger (ObjectConvert.toInt (item));

					if(result){
						break;
					}
				}
			});

			NotificationCenter.Default.Register ("SpeedUpSkillCooldownResult",this,(NotificationMessage msg) => {
				
				WebSocketRequest request = msg.Source as WebSocketRequest;
				// The speed-up result carries a single foremanId in its request parameters.
				int foremanId = DictionaryConvert.intValue (request.Params, "foremanId");

				checkTrigger (foremanId);
			});
			
		}

		/// <summary>
		/// Compares the id with the foreman data of the HumanData machine that owns this trigger.
		/// On a match it fires OnTrigger with isTriggerSkill set, then clears the flag and returns
		/// true.
		/// </summary>
		private bool checkTrigger(int foremanId){
			
			HumanData humanData = machine as HumanData;

			ForemanData foremanData = humanData.userInfo as ForemanData;

			if(foremanId == foremanData.Id){
				this.isTriggerSkill = true;
				OnTrigger ();
				this.isTriggerSkill = false;
				return true;
			}

			return false;
		}

		public override void Stop ()

		{
			NotificationCenter.Default.RemoveRegister ("ForemanTriggerSkillResult",this);
			NotificationCenter.Default.RemoveRegister ("SpeedUpSkillCooldownResult",this);

		}

		public override void Update (float dt)
		{
		}

	}//

	public class ScrollUpTrigger : Trigger
	{
		/// <summary>
		/// Must be assigned before Start, which reads its position at once; Stop sets it to null.
		/// </summary>
		public GComponent		component;

		private Vector2			previousPos;

		public ScrollUpTrigger (){}

		public override void Start ()
		{
			
			// The position of the component's origin in GRoot coordinates, so scrolling of any
			// ancestor shows up as a change.
			previousPos = component.TransformPoint (Vector2.zero,GRoot.inst);
		}
		
		public override void Stop ()
		{
			component = null;
		}

		public override void Update (float dt)
		{
			
			Vector2 currentPos = component.TransformPoint (Vector2.zero,GRoot.inst);
			
			previousPos = currentPos;
			
		}
		
	}//

}//namespace

namespace EducationAnimation {
	public class HousekeeperGuideState : AnimateState{
		
		public object		data;

		public HousekeeperGuideState (){}
		
		public override bool IsValidNextState(State nextState){

			return true;
		}
		
		public override void DidEnter (State previousState)
		{
			base.DidEnter (previousState);

			if (sa == null) {
				
				return;
			}
			
			sa.setAnimationForTrack (0, "hold1", true);
			
		}
		
		public override void Update (float dt)
		{
			
			// Stays in this state while a guide is running. After that, Update tries every frame
			// to enter the NPC idle state, and does so once the machine allows it.
			if (DataHandler<GuideDataHandler>.Instance.IsGuiding) {
				
				return;
			} 
			
			if (machine.CanEnterState(StateTypeNpcIdle)){
				
				machine.Enter (StateTypeNpcIdle);
			}
			
		}
		
		public override void WillExit (State nextState, bool disposed)
		{
			
			base.WillExit (nextState, disposed);
			
		}
	}//class
}//namespace

namespace EducationAnimation
{
	public class HousekeeperIdleState : AnimateState
	{
		public const string hold1       = "hold1";
		public const string hold2       = "hold2";
		public const string hold3       = "hold3";
		public const string congrat     = "congrat";
		public const string greeting    = "greeting";
		public const string guide       = "guide";
		public const string guide2      = "guide2";

		private HousekeeperIdleStatus _status;

		private List<string>	_speekList;
		private List<object>	_npcSpeakObject;

		/// <summary>
		/// Seconds between auto-speech calls; the timer added in DidEnter repeats with no limit.
		/// </summary>
		private float   _autoSayDelay = 14;

		private float   _currentDelay;
		private float   _currentAutoSayDelay;
		private float   _delay;
		/// <summary>
		/// A one-based key into ClickSayDic, incremented before each lookup.
		/// </summary>
		private int		_npcClickSayIndex;
		private string  _customizeWords;

		private CommonUI.SayPopupsNode   _sayPopupsNode;
		private SkeletonAnimation       _costarRight;
		private SkeletonAnimation       _costarLeft;

		private EducationUI.NpcButton    _npcButton;

		private HousekeeperIdleStatus status
		{
			get{ return _status; }
			set
			{
				// Assigning the current status is ignored, so clicking while already in ClickSay
				// does not restart the greeting. Any real change restarts _currentDelay and runs
				// the matching action.
				if ( _status == value ) 
					return;
				_status = value;
				_currentDelay = 0; 

				switch ( status )
				{
				case HousekeeperIdleStatus.Idle1:
					runIdle1Action();
					break;
				case HousekeeperIdleStatus.Idle2:
					runIdle2Action();
					break;
				case HousekeeperIdleStatus.Idle3:
					runIdle3Action();
					break;
				case HousekeeperIdleStatus.ClickSay:       
					runClickSayAction();
					break;
				case HousekeeperIdleStatus.AutoSay:       
					runAutoSayAction();
					break;
				case HousekeeperIdleStatus.LevelUp:       
					runLevelUpAction();
					break;
				case HousekeeperIdleStatus.WaitingReplace:       
					runWaitingReplaceAction();
					break;
				case HousekeeperIdleStatus.Over:
					runOverAction();
					break;
				}
			}
		}

		public override bool IsValidNextState ( State nextState )
		{
			return true;
		}

		public override void DidEnter ( State previousState )
		{
			base.DidEnter( previousState );
			
			// Stops actions left running on the NPC graph before the idle animations begin.
			FairyGUIAction.stopAllActions( sa.graph );
			sa.state.Event += animatEvent;

			// The NPC button is the skeleton graph's parent and owns the speech popup and the show
			// and hide transitions used below.
			_npcButton = sa.graph.parent as EducationUI.NpcButton;
			_sayPopupsNode = _npcButton.sayPopupsNode as CommonUI.SayPopupsNode;
			
			_npcButton.onClick.Add(npcClickEvent);
			
			_npcClickSayIndex = 1;
			// None lets the first Update start the hold1 loop through Idle1.
			status = HousekeeperIdleStatus.None;
			
			NotificationCenter.Default.Register("HousekeeperLevelUp", this, (NotificationMessage msg) => {
				status = HousekeeperIdleStatus.LevelUp;
			});
			
			NotificationCenter.Default.Register("HousekeeperCustomizeWords", this, (NotificationMessage msg) => {
			});
			
			NotificationCenter.Default.Register("HousekeeperEffectAnimation", this, (NotificationMessage msg) => {
				string effect = ObjectConvert.toString( msg.UserInfo );
				setEffectAnimation( effect );
			});

			NotificationCenter.Default.Post( "GuideStepInAlliancePageNotification" );
			EducationUI.EducationNode.educationNode.groundNode.setBtnClickEvent();

			if (EducationUI.EducationNode.educationNode.page.selectedPage == "manto")
			{
				// On the manto page, reward flags stored in user defaults queue an email-reward
				// popup, and an unset nextDayRewardTips flag queues the next-day tips popup.
				if (Common.BoolFromUserDefaults("CupRewardNode") || Common.BoolFromUserDefaults("LeagueRewardNode") || Common.BoolFromUserDefaults("MoonCarReward"))
				{
					SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.EmailRewardNode);
					SingletonData<PopupManager>.Instance.TriggerPopupOption(true);
				}
				if (!Common.BoolFromUserDefaults("nextDayRewardTips"))
				{
					SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.NextDayRewardTips);
					SingletonData<PopupManager>.Instance.TriggerPopupOption(true);
				}
			}



			// Builds _speekList from the first npcSpeak entry whose level range includes the user
			// level, with both bounds inclusive. Example: level 12, with entries for 1-10 and
			// 11-20, takes the words of the second entry. If no entry matches, the list stays
			// empty.
			_npcSpeakObject 	= DictionaryConvert.listValue (config,"npcSpeak");
			_speekList			= new List<string>();

			int userLevel = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;

			foreach (var item in _npcSpeakObject) {
				Dictionary<string,object> itemDic = ObjectConvert.toDictionary (item);

				int minLevel = DictionaryConvert.intValue (itemDic,"minLevel");
				int maxLevel = DictionaryConvert.intValue (itemDic,"maxLevel");

				if(userLevel >= minLevel && userLevel <= maxLevel){

					List<object> words = DictionaryConvert.listValue (itemDic,"words");

					foreach (var word in words) {
						_speekList.Add (ObjectConvert.toString (word));
					}

					break;
				}
			}

			// Every 14 seconds runAutoSayAction runs directly rather than through status, so it
			// does not change status.
			Timers.inst.Add (_autoSayDelay,-1,runAutoSayAction);
		}
		
		public override void Update ( float dt )
		{
			// Cycles None to Idle1, Idle1 to Idle2, Idle2 to Idle3 and Idle3 back to Idle1, each
			// step after _delay. The click, auto-say, level-up and customize statuses move to Over
			// after _delay.
			if ( status == HousekeeperIdleStatus.None )
			{
				status = HousekeeperIdleStatus.Idle1;
			}
			else if ( status == HousekeeperIdleStatus.Idle1 )
			{			
				_currentDelay += dt;
				if ( _currentDelay >= _delay )
				{
					status = HousekeeperIdleStatus.Idle2;
				}
			}
			else if ( status == HousekeeperIdleStatus.Idle2 )
			{			
				_currentDelay += dt;
				if ( _currentDelay >= _delay )
				{
					status = HousekeeperIdleStatus.Idle3;
				}
			}
			else if ( status == HousekeeperIdleStatus.Idle3 )//Idle3
			{			
				_currentDelay += dt;
				if ( _currentDelay >= _delay )
				{
					status = HousekeeperIdleStatus.Idle1;
				}
			}
			else if ( status == HousekeeperIdleStatus.AutoSay ){

				_currentDelay += dt;

				if ( _currentDelay >= _delay ){

					status = HousekeeperIdleStatus.Over;
				}

			} else if (status == HousekeeperIdleStatus.ClickSay){

				_currentDelay += dt;
				if ( _currentDelay >= _delay ){
					status = HousekeeperIdleStatus.Over;
				}

			} else if (status == HousekeeperIdleStatus.LevelUp){
				_currentDelay += dt;
				if ( _currentDelay >= _delay ){
					status = HousekeeperIdleStatus.Over;
				}

			} else if (status == HousekeeperIdleStatus.Customize) {
				_currentDelay += dt;
				if ( _currentDelay >= _delay ){
					status = HousekeeperIdleStatus.Over;
				}

			}
		}
		
		public override void WillExit (State nextState, bool disposed)
		{
			// Handlers, timers and registrations are removed even when disposed. The visibility
			// changes are skipped in that case, and also for any display object that is already
			// disposed.
			sa.state.Event -= animatEvent;
			_npcButton.onClick.Remove(npcClickEvent);
			
			if (!disposed) {

				if(_npcButton.displayObject != null 
					&& !_npcButton.displayObject.isDisposed){
					_npcButton.sayPopupsNode.visible = false;
				}


				if (_costarLeft != null 
				    && _costarLeft.graph.displayObject != null 
					&& !_costarLeft.graph.displayObject.isDisposed) {
					_costarLeft.graph.visible = false;
				}

				if (_costarRight != null 
				    && _costarRight.graph.displayObject != null 
					&& !_costarRight.graph.displayObject.isDisposed) {
					_costarRight.graph.visible = false;
				}
			}

			// Both timers are removed by method, so a pending auto-speech or popup hide does not
			// run after exit.
			Timers.inst.Remove (runAutoSayAction);
			Timers.inst.Remove (runWaitingReplaceAction);

			NotificationCenter.Default.RemoveRegister("HousekeeperLevelUp", this);
			NotificationCenter.Default.RemoveRegister("HousekeeperCustomizeWords", this);
			NotificationCenter.Default.RemoveRegister("HousekeeperEffectAnimation", this);
			NotificationCenter.Default.RemoveRegister("BattlePrepareAddForemanNotification", this);
			NotificationCenter.Default.RemoveRegister("BattlePrepareRemoveForemanNotification", this);
			
			base.WillExit( nextState, disposed );
		}
		
		private void runIdle1Action()
		{ 
			_delay = sa.setAnimation( hold1 ,true);
		}
		
		private void runIdle2Action()
		{ 
			_delay = sa.setAnimation( hold2 ,false);
		}
		
		/// <summary>
		/// Only the skeleton named Npc4 adds the two costars created by ladyOnit, shows them and
		/// gives them hold3 through runRemoveActionByAnimation.
		/// </summary>
		private void runIdle3Action()
		{ 			
			_delay = sa.setAnimation( hold3, false);
			if (sa.name == "Npc4") {
				ladyOnit();
				_costarLeft.graph.visible = true;
				_costarRight.graph.visible = true;
				_costarLeft.runRemoveActionByAnimation(hold3, 0, false);
				_costarRight.runRemoveActionByAnimation(hold3, 0, false);
			}
		}
		
		private void runLevelUpAction()
		{
			
			_delay = sa.setAnimation( congrat ,false);
		}
		
		private void runClickSayAction()
		{
			
			_delay = sa.setAnimation( greeting ,false);

			// Because the index starts at 1, the first click shows entry 2, and past Count it
			// wraps back to 1. Example with three entries: successive clicks show 2, 3, 1, 2.
			_npcClickSayIndex++;

			if(_npcClickSayIndex > HousekeeperIdleStateCommon.ClickSayDic.Count){
				_npcClickSayIndex = 1;
			}

			string words = string.Empty;

			// A missing key leaves the previous text in place, and the popup is still shown.
			if (HousekeeperIdleStateCommon.ClickSayDic.TryGetValue (_npcClickSayIndex,out words)) {

				// Measures the text on one line first. At 600 or wider, the label is fixed to 600
				// with height autosize and the text is reassigned so it wraps again.
				_sayPopupsNode.titleLabel.autoSize = AutoSizeType.Both;
				_sayPopupsNode.titleLabel.text = Common.LocalizedStringForKey(words,true);

				if(_sayPopupsNode.titleLabel.actualWidth >= 600f){
					_sayPopupsNode.titleLabel.autoSize = AutoSizeType.Height;
					_sayPopupsNode.titleLabel.width = 600f;
					_sayPopupsNode.titleLabel.text = _sayPopupsNode.titleLabel.text; 
				}

			}
			showPopupAnimation();
		}
		
		private void runAutoSayAction(object param = null)
		{
			_delay = 4;
			// With an empty list nothing is shown and no hide timer is added.
			if(_speekList.Count == 0){
				return;
			}

			IntConvert.toCCRandomIndex(_speekList.Count);

			string words = _speekList[ IntConvert.toCCRandomIndex(_speekList.Count) ];

			_sayPopupsNode.titleLabel.text = Common.LocalizedStringForKey(words,true);

			_sayPopupsNode.titleLabel.autoSize = AutoSizeType.Both;
			if(_sayPopupsNode.titleLabel.actualWidth >= 600f){
				_sayPopupsNode.titleLabel.autoSize = AutoSizeType.Height;
				_sayPopupsNode.titleLabel.width = 600f;
				_sayPopupsNode.titleLabel.text = _sayPopupsNode.titleLabel.text; 
			}
			showPopupAnimation();

			// Runs once, after 4 seconds, to hide the popup.
			Timers.inst.Add (4f,1,runWaitingReplaceAction); 
		}

		private void runWaitingReplaceAction(object param = null)
		{
			_npcButton.hidePopupAnimation.Play ();
			Timers.inst.Remove (runWaitingReplaceAction);
		}
		
		private void runOverAction()
		{
			// Setting Idle1 here runs runIdle1Action inside this setter call, so Over never
			// remains as the status. The popup is hidden and both transitions are stopped once the
			// hide animation completes.
			status = HousekeeperIdleStatus.Idle1;
			_npcButton.hidePopupAnimation.Play (() => {
				_npcButton.sayPopupsNode.visible = false;
				_npcButton.hidePopupAnimation.Stop ();
				_npcButton.showPopupAnimation.Stop ();
			});


			_currentAutoSayDelay = 0;
		}
		
		private void npcClickEvent()
		{
			// A click during the show or hide transition only stops that transition; otherwise it
			// starts a greeting.
			if(_npcButton.showPopupAnimation.playing){

				_npcButton.showPopupAnimation.Stop ();
				return;
			} else if (_npcButton.hidePopupAnimation.playing){

				_npcButton.hidePopupAnimation.Stop();
				return;
			}

			status = HousekeeperIdleStatus.ClickSay;
		}
		
		private void animatEvent(Spine.TrackEntry trackEntry, Spine.Event e)
		{
			string[] informations		= e.Data.Name.Split('.');
			
			// Event names are split on dots. A name whose first part is ani must have at least
			// four parts, since the fourth is read once the first matches, and a fourth part of
			// ui1 spawns the eft_ui_243 effect at the NPC position.
			if (informations [0] == "ani" && informations [3] == "ui1"){
				
				SkeletonAnimation skeletonAnimation = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_243", 2f);
				_npcButton.AddChild(skeletonAnimation.graph);
				skeletonAnimation.graph.xy = _npcButton.npcGraph.xy;
				skeletonAnimation.runRemoveActionByAnimation("ui1", 0);
			}
		}

		private void showPopupAnimation(){

			// If the show transition is already playing, it is left alone and visibility is not
			// touched.
			if (_npcButton.showPopupAnimation.playing) {
				return;
			}
			_npcButton.showPopupAnimation.Play ();
			_npcButton.sayPopupsNode.visible = true;
		}
		
		private void setEffectAnimation( string effectName )
		{
			
			// The effect name comes from the HousekeeperEffectAnimation notification; the effect
			// is placed at the NPC graph position and given the ui1 animation.
			SkeletonAnimation skeletonAnimation = SkeletonAnimation_Init.getSkeletonAnimationGGraph(effectName, 2f);
			_npcButton.AddChild(skeletonAnimation.graph);
			skeletonAnimation.graph.xy = _npcButton.npcGraph.xy;
			skeletonAnimation.runRemoveActionByAnimation("ui1", 0);
		}

		private void ladyOnit()
		{
			_costarLeft = SkeletonAnimation_Init.getSkeletonAnimationGGraph("Npc4_Lady1", 2f);
			_costarRight = SkeletonAnimation_Init.getSkeletonAnimationGGraph("Npc4_Lady1", 2f);
			_npcButton.AddChild(_costarLeft.graph);
			_npcButton.AddChild(_costarRight.graph);
			_costarRight.graph.xy = _npcButton.npcGraph.xy;
			// A negative x scale mirrors the right costar; both costars start at the NPC graph
			// position.
			GameObjectSetter.setScaleX (_costarRight, -1f);
			_costarLeft.graph.xy = _npcButton.npcGraph.xy;
		}
	}//class
}
