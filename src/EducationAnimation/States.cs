/*
 * Runs the animation states of a foreman character inside a state machine. The base state hands
 * its Spine skeleton and UI component to the next animate state on exit. The idle state loops a
 * hold animation. The interact state shows a speech popup and then returns to idle. Inside the
 * interact state a status field moves from SayHello to Over: on entry it shows the popup, plays an
 * animation and waits, Update counts time until the switch, and a popup click or a matching
 * "MantoHideSayHello" notification forces Over early.
 */
using Spine.Unity;
using Spine;
using EducationUI;
using System;
using FairyGUI;
using DG.Tweening;
using CommonUI;
using ButtonUI;
using System.Collections.Generic;
using UnityEngine;
using ConfigData;
using GameLib.NotificationCenter;

namespace EducationAnimation
{
	/// <summary>
	/// Base for states that drive a SkeletonAnimation and a GComponent; the pair is passed forward
	/// on each transition instead of being looked up again.
	/// </summary>
	public abstract class AnimateState : State
	{
	    public GComponent com{ get; set;}
		public SkeletonAnimation sa{ get; set;}

		public override void DidEnter (State previousState)
		{
		}

		public override void Update (float dt)
		{
		}

		/// <summary>
		/// Hands sa and com on only when the next state is also an AnimateState, then clears them
		/// here. A non-animate next state therefore leaves both unset in every state entered after
		/// it.
		/// </summary>
		public override void WillExit (State nextState, bool disposed)
		{
			AnimateState  aniState = nextState as AnimateState;
			if (aniState != null) {
				aniState.sa = sa;
				aniState.com = com;
			}

			sa = null;
			com = null;
		}
	}

	public class IdleState : AnimateState
	{
	   private float _currentDelay;
		private float _delay;

		/// <summary>
		/// Idle accepts any transition.
		/// </summary>
		public override bool IsValidNextState (State nextState)
		{
			return true;
		}

		public override void DidEnter (State previousState)
		{
			base.DidEnter (previousState);
			// Returns without animating when no skeleton was handed over, such as when idle is the
			// first state entered.
			if (sa == null) {
				return;
			}
			sa.setAnimation ("watch_hold1",true,0);
		}

		public override void WillExit (State nextState, bool disposed)
        {
            base.WillExit (nextState, disposed);
        }

	}


	public class InteractState : AnimateState
    {
		/// <summary>
		/// User-defaults key for the next guide line to show per manto; MantoId 3 gives
		/// "guideLayer3WordIndex".
		/// </summary>
		public const string GuideLayerWordsIndex = "guideLayer{0}WordIndex";
		public const float NpcSayW = 600f;
		/// <summary>
		/// Minimum gap for time-of-day greetings: 30 * 60 = 1800, compared with the difference
		/// between two NTPManger times in getWords.
		/// </summary>
		public const float DelayTime = 30 * 60f;
		public const string PlayPromptWords = "playPromptWords";
		public const string RefreshSkills = "refreshSkills";
		/// <summary>
		/// Rich-text image tag; getWords fills it with the emoji value and a size of 80 by 80.
		/// </summary>
		string emojiString = "<img src='{0}'width='{1}' height='{2}'/>";

		ForemanNode _foremanNode;
		SayPopupsNode _popupsNode;
		float _currentDelay;
		float _waitTime;
        bool isShowPopups;
		Dictionary<string, object> _guideDic;
		Dictionary<string, object> _emojiDic;
		Dictionary<string, object> _promptDic;

		InteractStatus _interactStatus;
		/// <summary>
		/// Assigning a new value resets the delay counter and starts the matching animation.
		/// Assigning the current value does nothing, so a second click during Over does not restart
		/// the hide.
		/// </summary>
		InteractStatus interactStatus {
			get {
				return _interactStatus;
			}
			set {
				if (_interactStatus == value) {
					return;
				}
				_interactStatus = value;
				_currentDelay = 0f;
				switch (interactStatus) {
				case InteractStatus.SayHello:
					sayHelloAnimation ();
					break;
				case InteractStatus.Over:
					sayHelloOverAnimation ();
					break;
				}
			}
		}

		public override bool IsValidNextState (State nextState)
		{
			// Interact may only leave to idle or to the skill state.
			return nextState.type == StateTypeIdle || nextState.type == StateTypeSkill;
		}

		public override void Init (StateConfig config, StateMachine machine)
		{
			base.Init (config, machine);
			// Reads the guide, emoji and prompt sections of the state config, with null passed as
			// the fallback.
			_guideDic = DictionaryConvert.dictionaryValue<string, object> (this.config, "guide", null);
			_emojiDic = DictionaryConvert.dictionaryValue<string, object> (this.config, "emoji", null);
			_promptDic = DictionaryConvert.dictionaryValue<string, object> (this.config, "prompt", null);
		}

		public override void DidEnter (State previousState)
		{
			base.DidEnter (previousState);
			// Expects com to be a ForemanNode. The click handler is added before the cooldown
			// check, so it is registered even when no greeting starts.
			_foremanNode = com as ForemanNode;
			_popupsNode = _foremanNode.sayPopupsNode as SayPopupsNode;
			_popupsNode.onClick.Add (sayPopupsBtnEvent);
			ForemanActivateButton status = _foremanNode.skillButton as ForemanActivateButton;
			// While the skill button shows its "cooldown" page, no greeting starts and no
			// notification is registered.
			if (status.status.selectedPage == "cooldown")
				return;
			interactStatus = InteractStatus.SayHello;
			// Ends the greeting early when the notification's source MantoData has this foreman's
			// MantoId.
			NotificationCenter.Default.Register ("MantoHideSayHello", this, (msg) => {
				MantoData mantoData = msg.Source as MantoData;
					if (mantoData.id == _foremanNode.foremanData.MantoId) {
					sayPopupsBtnEvent ();
				}
			});
		}

		public override void Update (float dt)
		{

			// In SayHello, once _currentDelay passes _waitTime the status becomes Over. In Over
			// the setter has reset the counter, so a second wait runs before the popup hides and
			// idle is entered. If sayHelloAnimation found no text, _waitTime is 0 and the first
			// tick with dt > 0 already moves to Over.
			if (interactStatus == InteractStatus.SayHello) {
				_currentDelay += dt;
				if (_currentDelay > _waitTime) {
					interactStatus = InteractStatus.Over;
				}
			} else if (interactStatus == InteractStatus.Over) {
				_currentDelay += dt;
				if (_currentDelay > _waitTime) {
					_popupsNode.visible = false;
					machine.Enter (StateTypeIdle);
				}
			}
		}

		public override void WillExit (State nextState, bool disposed)
		{
			// A disposed machine skips the hide animation. The click handler is always removed.
			if (!disposed && isShowPopups) {
				hidePopUpsAnimation ();
				_popupsNode.onClick.Remove (sayPopupsBtnEvent);				
			}
			_popupsNode.onClick.Remove (sayPopupsBtnEvent);
			NotificationCenter.Default.RemoveRegister ("MantoHideSayHello", this);
			base.WillExit (nextState, disposed);
		}

		/// <summary>
		/// Cycles through the per-manto guide lines before falling back to getWords. Example:
		/// MantoId 2 with a three-line "layer2" list and a stored index of 1 shows the second line
		/// and stores 2. At index 3 it calls getWords. A MantoId above the guide count always uses
		/// getWords.
		/// </summary>
		void sayHelloAnimation ()
		{
			_popupsNode.visible = true;
			int mantoSize = _foremanNode.foremanData.MantoId;
			string indexKey = string.Format (GuideLayerWordsIndex, mantoSize);
			int lineIndex =  Common.IntegerFromUserDefaults (indexKey);
			string words = string.Empty;
			if (mantoSize <= _guideDic.Count) {
				List<object> wordslist = ObjectConvert.toList (_guideDic ["layer" + mantoSize],null);
				if (lineIndex >= wordslist.Count) {
					words = getWords ();
				} else {
					words = Common.LocalizedStringForKey (ObjectConvert.toString (wordslist [lineIndex]));
					Common.SetIntegerToUserDefaults (lineIndex + 1, indexKey);
				}
			} else {
				words = getWords ();
			}

			// Zero wait when there is no text, so Update ends the greeting at once.
			_waitTime = 0f;
			if (!string.IsNullOrEmpty (words)) {
				_popupsNode.titleLabel.autoSize = AutoSizeType.Both;
				_popupsNode.titleLabel.text = words;

				//当内容过长对文本进行处理
				if (_popupsNode.titleLabel.actualWidth >= NpcSayW) {
					// Switching to height-only sizing at a fixed width and setting the text again
					// makes it lay out wrapped at NpcSayW.
					_popupsNode.titleLabel.autoSize = AutoSizeType.Height;
					_popupsNode.titleLabel.width = NpcSayW;
					_popupsNode.titleLabel.text = words;
				}
				showPopUpsAnimation ();
				// Plays watch_hold2 and then watch_hold1 while the popup shows.
				sa.runSeriesAnimation (new string[]{ "watch_hold2", "watch_hold1" });
				// A found greeting stays up for about 5 seconds before moving to Over.
				_waitTime = 5f;
			}
		}

		/// <summary>
		/// Enters idle immediately, then hides the popup after _waitTime through a DOTween sequence
		/// on the popup, so the hide finishes after this state has been left. _waitTime is read
		/// only after machine.Enter has returned.
		/// </summary>
		void sayHelloOverAnimation ()
		{
			machine.Enter (StateTypeIdle);
			Sequence sequence = _popupsNode.CreateSequence ();
			sequence.AppendInterval (_waitTime).OnComplete(() => {
				_popupsNode.visible = false;
			});
		}



		void showPopUpsAnimation ()
        {
            // isShowPopups lets hidePopUpsAnimation run only once for each show.
            isShowPopups = true;
		  _foremanNode.skillButton.visible = false;
		  _popupsNode.visible = true;
		  _foremanNode.showPopupAnimation.Play ();
		}

		void hidePopUpsAnimation ()
        {
            if (!isShowPopups) {
				return;
			}
            isShowPopups = false;
		  _waitTime = 0.21f;
		  _foremanNode.hidePopupAnimation.Play ();
		  // Brings the skill button back only when CommonConfig.supportAutoLine is false.
		  _foremanNode.skillButton.visible = !CommonConfig.supportAutoLine;
		}

		void sayPopupsBtnEvent ()
		{
			interactStatus = InteractStatus.Over;
			// The setter has already built the hide sequence by this point, so this 0.21 is set
			// after the interval was chosen.
			_waitTime = 0.21f;
		}

		/// <summary>
		/// Returns an empty string until DelayTime has passed since the time stored for this
		/// foreman, or when configId exceeds the emoji entry count. Otherwise it stores the current
		/// time and returns the first match: a level 5–7 prompt if PlayPromptWords is set, a cowboy
		/// prompt if the per-manto flag is set and the level is 4 or below, the "improveCowboy"
		/// text if the refresh flag is set, or else the time-of-day word plus emoji. Each flag is
		/// cleared when it is used.
		/// </summary>
		string getWords ()
        {
		  int configId = _foremanNode.foremanData.ConfigId;
		  int foremanid = _foremanNode.foremanData.Id;
		  int currentTime = NTPManger.Instance.time;
		  // The key joins configId and id with no separator, so configId 1 with id 23 and configId
		  // 12 with id 3 both give "pastTime123".
		  int pastTime = Common.IntegerFromUserDefaults ("pastTime"+configId + foremanid);
		  int time = currentTime - pastTime;
		  // Example: stored 1000 and now 2500 give 1500, which is below 1800, so the result is
		  // empty and the stored time is left unchanged.
		  if (time < DelayTime || configId > _emojiDic.Count) {
				return string.Empty;
			}
		  Common.SetIntegerToUserDefaults (currentTime, "pastTime"+configId + foremanid);
		  string foreman = string.Format ("foreman{0}", configId);
		  List<object> forman_lists = DictionaryConvert.listValue<string,object> (_emojiDic, foreman,null);
		  if (ListConvert.isEmpty (forman_lists)) {
				forman_lists = new List<object>();
			}
		  string words = string.Empty;
		  string emoji = string.Empty;
		  int currentHour = DateTime.Now.Hour;
		  // Uses the device's local hour, not NTP time. The range is inclusive and the first match
		  // wins: startTime 6 with endTime 11 covers 6:00–11:59. With no match, word and emoji
		  // stay empty.
		  foreach (Dictionary<string, object> dic in forman_lists) {
				int starttime = DictionaryConvert.intValue<string,object> (dic, "startTime",0);
				int endtime = DictionaryConvert.intValue<string,object> (dic, "endTime",0);
				if (currentHour >= starttime && currentHour <= endtime) {
					words = DictionaryConvert.stringValue<string,object> (dic, "word",null);
					emoji = DictionaryConvert.stringValue<string,object> (dic, "emoji",null);
					break;
				}
			}

		    if (Common.BoolFromUserDefaults (PlayPromptWords)) {
			    int userLevel = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;
				if (userLevel >= 5 && userLevel <= 7) {
					List<object> promptWords = ObjectConvert.toList(_promptDic["promptWordsLevel" + userLevel],null);
					int randomIndex = IntConvert.toCCRandomIndex (promptWords.Count);
					Common.SetBoolToUserDefaults (false, PlayPromptWords);
					return Common.LocalizedStringForKey (ObjectConvert.toString( promptWords [randomIndex]));
				}
			}

			if (Common.BoolFromUserDefaults (PlayPromptWords + _foremanNode.foremanData.MantoId)) {
				int userLevel = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;
				if (userLevel <= 4) {
					int foremanLevel = _foremanNode.foremanData.Level;
					// A foreman level above 1 uses the Level2 prompt list.
					string promptWords = foremanLevel > 1 ? "promptWordsCowboyLevel2" : "promptWordsCowboyLevel1";
					List<object> promptWords1 = ObjectConvert.toList(_promptDic[promptWords],null);
					int randomIndex = IntConvert.toCCRandomIndex (promptWords1.Count);
					Common.SetBoolToUserDefaults (false, PlayPromptWords + _foremanNode.foremanData.MantoId);
					return Common.LocalizedStringForKey (ObjectConvert.toString( promptWords1 [randomIndex]));
				}
			}

			if (Common.BoolFromUserDefaults (RefreshSkills + _foremanNode.foremanData.MantoId)) {
				int userLevel = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;
				if (userLevel <= 4) {
					Common.SetBoolToUserDefaults (false, RefreshSkills + _foremanNode.foremanData.MantoId);
					return Common.LocalizedStringForKey (ObjectConvert.toString( _promptDic ["improveCowboy"]));
				}
			}
		  // Localized word followed by the emoji image tag.
		  return Common.LocalizedStringForKey (words) + string.Format (emojiString, emoji, 80, 80);
	    }
	}
}
