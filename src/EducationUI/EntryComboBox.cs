/*
 * A collapsible drop-down of system entry buttons. Clicking controlBtn expands or collapses the
 * EntryContentNode by tweening its height, and BoxState (hidden, playShow, show, playHide) records
 * whether a tween is running. Notifications from other systems open the list when something new
 * appears, replay unlock animations, or call autoHideBox. autoHideBox collapses the list once no
 * entry reports pending work through the shared bools dictionary, which reloads clear and which
 * the entry buttons receive through IEntryButton.Reload. While the list is open, OnUpdate counts
 * seconds and collapses it after _delay.
 */
namespace EducationUI{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Assertions;
    using DG.Tweening;
    using FairyGUI;
    using GameLib.NotificationCenter;

    public class EntryComboBox : GComponent {
        public const string URL = "ui://i5c3g3lsmavatadio6";

        public const int up     = 0;
        public const int down   = 1;

        private BoxState    _state;
        /// <summary>
        /// Every state change resets currentDelay, so the auto-collapse countdown in OnUpdate
        /// restarts from zero whenever a tween starts or finishes.
        /// </summary>
        public BoxState state
        {
            get{return _state;}
            set 
            {
                currentDelay = 0;
                _state = value;
            }
        }

        /// <summary>
        /// Seconds the list may stay open before OnUpdate collapses it on its own.
        /// </summary>
        private float _delay = 10;
        public float    currentDelay;

        /// <summary>
        /// Newly unlocked systems collected by unlockSystem. playUnlockAni empties it after
        /// animating them.
        /// </summary>
        private Dictionary<string, object> _unlockSystemDic;

        public Controller   status;
        /// <summary>
        /// Per-entry flags, cleared by reload and by EntryContentNode.reloadView. autoHideBox
        /// counts the true values to decide whether anything still needs attention.
        /// </summary>
        public Dictionary<string, bool> bools;

        public EntryContentNode  entryListNode;
        public GLoader controlBtn;

        public GImage   redPoint;
        public GLabel   newBubble;
		public Transition t0;

        #region life cycle
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
			// Awake runs after base construction, where FairyGUI calls ConstructFromXML, so
			// controlBtn, entryListNode and status are already bound.
			Awake();
        }

        public override void Dispose()
		{
			OnDestroy();
			base.Dispose();
        }

        /// <summary>
        /// Starts hidden so that reload collapses the node to height 0. Each Register here needs a
        /// matching RemoveRegister in OnDestroy.
        /// </summary>
        private void Awake()
        {
            state = BoxState.hidden;

            bools   = new Dictionary<string, bool>();
            reload();
            controlBtn.onClick.Add(controlBtnEvent);

            NotificationCenter.Default.Register("MantoActivateResult", this, delegate(NotificationMessage msg) {
                playUnlockAni();
            });

            NotificationCenter.Default.Register("ResourceDataReload", this, delegate(NotificationMessage msg) {
                ResourceData data = msg.UserInfo as ResourceData;
                if (data == null)
                {
                    return;
                }
                // Only a ResourceData payload whose Id equals 3 replays the unlock animation; a
                // null or non-ResourceData payload is ignored.
                if (data.Id == 3)
                {
                    playUnlockAni();
                }
            });

            NotificationCenter.Default.Register("ChallengeHasNewRewardResult", this, delegate(NotificationMessage msg) {
                // The list is opened only when the challenge system is unlocked, so the entry that
                // holds the new reward is actually present.
                if (DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("challenge"))
                {
                    dropEntryList(null);
                }
            });

            NotificationCenter.Default.Register("HasNewPackageResult", this, delegate(NotificationMessage msg) {
                if (DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("cowboy"))
                {
                    dropEntryList(null);
                }
            });

            NotificationCenter.Default.Register("CowboyPieceDataReload", this, delegate(NotificationMessage msg) {
                if (DataHandler<CowboyPieceDataHandler>.Instance.hadCanComposePiece() && DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("cowboy"))
                {
                    dropEntryList(null);
                }
            });

            NotificationCenter.Default.Register("CowboyPackageUseResult", this, delegate(NotificationMessage msg){
                // Claim, use and compose results all go through autoHideBox, which collapses the
                // list when nothing pending remains.
                autoHideBox();
            });

            NotificationCenter.Default.Register("DailyQuestsGetReward", this, delegate(NotificationMessage msg){
                autoHideBox();
            });

            NotificationCenter.Default.Register("CowboyPieceComposeResult", this, delegate(NotificationMessage msg){
                autoHideBox();
            });

            NotificationCenter.Default.Register("ChallengeGetRewardResult", this, delegate(NotificationMessage msg){
                autoHideBox();
            });

            NotificationCenter.Default.Register("BagClickNotification", this, delegate (NotificationMessage msg) {
                autoHideBox();
            });
        }

        /// <summary>
        /// Unregisters all ten notifications from Awake, so no callback reaches this component
        /// after it is disposed.
        /// </summary>
        private void OnDestroy()
        {
			NotificationCenter.Default.RemoveRegister("ResourceDataReload", this);
            NotificationCenter.Default.RemoveRegister("MantoActivateResult", this);
            NotificationCenter.Default.RemoveRegister("ChallengeHasNewRewardResult", this);
            NotificationCenter.Default.RemoveRegister("HasNewPackageResult", this);
            NotificationCenter.Default.RemoveRegister("CowboyPackageUseResult", this);
            NotificationCenter.Default.RemoveRegister("DailyQuestsGetReward", this);
            NotificationCenter.Default.RemoveRegister("CowboyPieceComposeResult", this);
            NotificationCenter.Default.RemoveRegister("ChallengeGetRewardResult", this);
            NotificationCenter.Default.RemoveRegister("BagClickNotification", this);
            NotificationCenter.Default.RemoveRegister("CowboyPieceDataReload", this);
        }
        #endregion
        /// <summary>
        /// Rebuilds the entries. reloadView sets the node's height to the fitted list height, so in
        /// the hidden state it is forced back to 0 to keep the list collapsed.
        /// </summary>
        public void reload()
        {
            bools.Clear();
            entryListNode.reload(this);
            if (state == BoxState.show)
            {
            }
            else if (state == BoxState.hidden)
            {
                entryListNode.height = 0;
            }
        }

        public bool canShowBtn()
        {
            return entryListNode.btnList.Count > 0;
        }

        /// <summary>
        /// Toggles the list. In playShow or playHide neither branch runs, so clicks during a tween
        /// are ignored.
        /// </summary>
        public void controlBtnEvent ()
        {
            currentDelay = 0;
            if (state == BoxState.show)
            {
                boxHide(delegate {
                    // State must become hidden before ReloadDropBtn runs, because ReloadDropBtn
                    // returns early in every other state.
                    state = BoxState.hidden;
                    ReloadDropBtn();
                });
            }
            else if (state == BoxState.hidden)
            {
                boxShow(delegate {
                    state = BoxState.show;
                    redPoint.visible = false;
                    NotificationCenter.Default.Post("GuideStepInEntryComboxBoxShowNotification");
                });
            }
        }

        /// <summary>
        /// Example: with _delay 10, after 10 seconds open the list collapses unless a guide is
        /// running. The counter resets either way, so the guide check repeats every 10 seconds.
        /// </summary>
        protected override void OnUpdate()
        {
            base.OnUpdate();
            if(state == BoxState.show)
            {
                currentDelay += Time.deltaTime;
                if (currentDelay >= _delay)
                {
                    if (!DataHandler<GuideDataHandler>.Instance.IsGuiding)
                    {
                        controlBtnEvent();
                    }
                    currentDelay = 0;
                }
            }
        }

        /// <summary>
        /// Opens the list and then runs callback. boxShow sets status to 1 and boxHide sets it to
        /// 0, so index 1 means the list is open or opening. If it is opening, the callback is
        /// delayed by one full show tween; if it is already open, the callback runs at once.
        /// </summary>
        public void dropEntryList(TweenCallback callback)
        {
            if (status.selectedIndex != 1)
            {
                boxShow(delegate {
                    state = BoxState.show;
                    redPoint.visible = false;
                    if(callback != null)
                    {
                        callback.Invoke();
                    }
                });
            }
            else if (state == BoxState.playHide || state == BoxState.playShow)
            {
                if(callback != null)
                {
                    var sequence = FairyGUIAction.CreateSequence(this);
                    // 0.33333333 seconds equals the two half-length steps of boxShow, so the
                    // callback fires about when the opening tween ends.
                    sequence.AppendInterval(0.33333333f);
                    sequence.AppendCallback(callback);
                } 
            }
            else
            {
                if(callback != null)
                {
                    callback.Invoke();
                }
            }
        }

        /// <summary>
        /// Keeps the dictionary only if it names one of these six systems. The first one is stored
        /// as is; later ones are merged into it. The accumulated set goes to the content node,
        /// which renders those entries at scale 0 until playUnlockBtn pops them in.
        /// </summary>
        public void unlockSystem(Dictionary<string, object> dic)
        {
            if (dic.ContainsKey("cowboy")   || dic.ContainsKey("bag") || dic.ContainsKey("dailyQuestsEntry") || dic.ContainsKey("raidEntry") || dic.ContainsKey("inviteEntry") || dic.ContainsKey("faqEntry"))
            {
                if (DictionaryConvert.isEmpty(_unlockSystemDic))
                {
                    _unlockSystemDic = dic;
                }
                else
                {
                    DictionaryConvert.addEntriesFromDictionary(_unlockSystemDic, dic);
                }
                entryListNode.reloadUnlock(_unlockSystemDic);
            }
        }

        /// <summary>
        /// Stops running actions on this component, such as a delayed callback sequence from
        /// dropEntryList. If the list is fully open the buttons pop in at once; otherwise the list
        /// opens first. Clearing the dictionary afterwards lets the next unlock start empty.
        /// </summary>
        private void playUnlockAni()
        {
            if (DictionaryConvert.isEmpty(_unlockSystemDic))
            {
                return;
            }
            this.stopAllActions();
            if(status.selectedIndex == 1 && state == BoxState.show)
            {
                entryListNode.playUnlockBtn();
                _unlockSystemDic.Clear();
            }
            else
            {
                boxShow(delegate {
                    state = BoxState.show;
                    redPoint.visible = false;
                    entryListNode.playUnlockBtn();
                    _unlockSystemDic.Clear();
                });
            }

        }

        /// <summary>
        /// Sets the controller and state before tweening, so OnUpdate and dropEntryList already see
        /// the opening. The height overshoots by 10 and settles, each step taking 1/6 second; for
        /// example, nodeHeight 200 goes to 210, then back to 200.
        /// </summary>
        private void boxShow(TweenCallback callback)
        {
            status.selectedIndex = 1;
            state = BoxState.playShow;
            var sequence = FairyGUIAction.CreateSequence(entryListNode);
            sequence.Append(entryListNode.DoTweenResize(new Vector2(entryListNode.width, entryListNode.nodeHeight + 10), 0.33333333f / 2.0f)).Append(entryListNode.DoTweenResize(new Vector2(entryListNode.width, entryListNode.nodeHeight), 0.33333333f / 2.0f)).OnComplete(callback);
        }

        /// <summary>
        /// Collapses the node to height 0 in 1/6 second. The controller switches to 0 immediately,
        /// before the tween ends.
        /// </summary>
        private void boxHide(TweenCallback callback)
        {
            status.selectedIndex = 0;
            state = BoxState.playHide;
            entryListNode.DoTweenResize(new Vector2(entryListNode.width, 0), 0.33333333f / 2.0f).OnComplete(callback);
        }

        /// <summary>
        /// Checks pending-work sources in a fixed order, each counted only if its system is
        /// unlocked. The first match shows the red point and returns; if none match, redPoint is
        /// left as it was.
        /// </summary>
        public void ReloadDropBtn()
        {
            if (state != BoxState.hidden)
            {
                return;
            }
            bool hadValue = false;
            var newDecorationList = Common.ObjectFromUserDefaults("newDecorationList") as List<System.Object>;
            hadValue = ObjectConvert.isNull(newDecorationList)? false:true;
            if(hadValue && DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("bag"))
            {
                redPoint.visible = true;
                return;
            }
            hadValue = DataHandler<CowboyPackageDataHandler>.Instance.HasCowboyPackage();
            if(hadValue && DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("cowboy"))
            {
                redPoint.visible = true;
                return;
            }
            hadValue = DataHandler<CowboyPieceDataHandler>.Instance.hadCanComposePiece();
            if(hadValue && DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("cowboy"))
            {
                redPoint.visible = true;
                return;
            }
            hadValue = DataHandler<ChallengeDataHandler>.Instance.CheckHasReward();
            if(hadValue && DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("challenge"))
            {
                redPoint.visible = true;
                return;
            }
            hadValue = DataHandler<DailyQuestsDataHandler>.Instance.HadCanClaim();
            if(hadValue && DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("dailyQuestsEntry"))
            {
                redPoint.visible = true;
                return;
            }
            hadValue = DataHandler<RaidDataHandler>.Instance.CheckIsRefreshRaidCount();
            if(hadValue && DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("raidEntry"))
            {
                redPoint.visible = true;
                return;
            }
        }

        public void SetNewBubbleVisible(bool visible)
        {
            newBubble.visible = visible;
        }

        /// <summary>
        /// Counts flags set to true. If any are set, the node is reloaded, which clears and refills
        /// the flags, and then they are counted again. If the new count is 0, or if none were set
        /// to begin with, an open list collapses. Example: one flag true, the claim completes, the
        /// recount gives 0, and the list closes.
        /// </summary>
        public void autoHideBox()
        {
            int total = 0;
            foreach (var result in bools.Values)
            {
                if (result)
                {
                    total++;
                }
            }
            if (total > 0)
            {
                entryListNode.reload(this);
                total = 0;
                foreach (var result in bools.Values)
                {
                    if (result)
                    {
                        total++;
                    }
                }
                if (total == 0 && state == BoxState.show)
                {
                    controlBtnEvent();
                }
            }
            else if (state == BoxState.show)
            {
                controlBtnEvent();
            }
            // This final reload runs on every path, so the entries reflect the latest data even
            // when the list stays open.
            entryListNode.reload(this);
        }

        public static new EntryComboBox CreateInstance()
        {
            return (EntryComboBox)UIPackage.CreateObject("EducationUI", "EntryComboBox");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Bound by position in the package layout; child 0 is not bound here.
            this.status = this.GetControllerAt(0);
            this.entryListNode = (EntryContentNode)this.GetChildAt(1);
            this.controlBtn = (GLoader)this.GetChildAt(2);
            this.redPoint = (GImage)this.GetChildAt(3);
            this.newBubble = (GLabel)this.GetChildAt(4);
            this.t0 = this.GetTransitionAt(0);
        }
    }
}
