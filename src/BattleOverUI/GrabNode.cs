/*
 * One reward cell in the grab list, running a timed state machine over three Spine effects.
 * playAni waits nodeIndex × 0.15 seconds and then sets Show. A per-frame Update registered in
 * Awake then advances Show to Standby after the ui1 length, NotSelected to NotSelectedOver after 2
 * seconds, and NotSelectedOver to Normal after its own effect. Each change through animeStatus
 * restarts the shared timer and shows or hides the prepare, animate and content parts. Dispose
 * removes both timer callbacks.
 */
using System.Collections.Generic;
using FairyGUI;
using Spine.Unity;
using CommonUI;
using UnityEngine;
using DG.Tweening;

namespace BattleOverUI
{
    public class GrabNode : GComponent
    {
        public const string URL = "ui://0b5tx5ogqbwf1u";

        public Controller status;
        public Controller type;
        public GImage bg;
        public GGraph stayGraph;
        public GComponent resourceNode;
        public GTextField countLabel;
        public GGraph prepareGraph;
        public GGraph animateGraph;
        public GGraph stanByGraph;
        public GGraph selectedGraph;

        #region Variables

        #region Private Variables
        private ObjectConfig _reward1;
        /// <summary>
        /// Position in the list, used to stagger the show; reload sets it.
        /// </summary>
        public int nodeIndex;
        /// <summary>
        /// Wait for the current state, taken from the value setAnimation returns. Standby and
        /// NotSelected leave the previous value in place.
        /// </summary>
        private float _delay;
        /// <summary>
        /// Seconds spent in the current state. Every status change resets it, and Update advances
        /// it.
        /// </summary>
        private float _currentDelay;
        /// <summary>
        /// Read by the result panel to decide which cells move to NotSelected.
        /// </summary>
        public bool selected;
        private SkeletonAnimation _sa1;
        private SkeletonAnimation _sa2;
        private SkeletonAnimation _sa3;

		private GrabNodeAnimeStatus _animeStatus;
		#endregion

		#region Properties
		public ObjectConfig reward1
        {
            get { return _reward1; }
            set { _reward1 = value; }
        }
        /// <summary>
        /// A repeated value returns early, so the timer is not reset. Show and the two Over states
        /// record their effect length in _delay, and SelectedOver also loops the stay effect.
        /// Normal shows the content and hides both effect graphs.
        /// </summary>
        public GrabNodeAnimeStatus animeStatus
		{
			get
			{
				return _animeStatus;
			}
			set
			{
				if (_animeStatus == value)
				{
					return;
				}
				_animeStatus = value;
                _currentDelay = 0f;
                if (_animeStatus == GrabNodeAnimeStatus.Show)
                {
                    prepareGraph.visible = true;
                    _delay = _sa1.setAnimation("ui1");
                }
                else if (_animeStatus == GrabNodeAnimeStatus.Standby)
                {
                    _sa1.setAnimationForTrack(0, "ui2", true);

                }
                else if (_animeStatus == GrabNodeAnimeStatus.NotSelected)
                {
                    _sa1.setAnimationForTrack(0, "ui3", true);
                    this.bg.visible = false;
                }
                else if (_animeStatus == GrabNodeAnimeStatus.NotSelectedOver)
                {
                    _delay = _sa2.setAnimation("ui2");
                    nodeShowState(true);
                    prepareGraph.visible = false;
                }
                else if (_animeStatus == GrabNodeAnimeStatus.SelectedOver)
                {
                    _delay = _sa2.setAnimation("ui1");
                    _sa3.setAnimationForTrack(0, "ui1", true);
                    nodeShowState(true);
                    prepareGraph.visible = false;
                }
                else if (_animeStatus == GrabNodeAnimeStatus.Normal)
                {
                    nodeShowState(true);
                    prepareGraph.visible = false;
                    this.animateGraph.visible = false;
                }
            }
		}

        /// <summary>
        /// Per-frame timer. In SelectedOver it only hides the animate graph once the wait passes,
        /// and the state does not change. For example, with a Show length of 0.8 seconds at 60
        /// frames per second, Standby begins on about the 48th frame.
        /// </summary>
        private void Update(object param)
        {
            if (animeStatus == GrabNodeAnimeStatus.Show)
            {
                _currentDelay += Time.deltaTime;
                if (_currentDelay >= _delay)
                {
                    animeStatus = GrabNodeAnimeStatus.Standby;
                }
            }
            else if (animeStatus == GrabNodeAnimeStatus.SelectedOver)
            {
                _currentDelay += Time.deltaTime;
                if (_currentDelay >= _delay)
                {
                    this.animateGraph.visible = false;
                }
            }
            else if (animeStatus == GrabNodeAnimeStatus.NotSelected)
            {
                _currentDelay += Time.deltaTime;
                // NotSelected waits a fixed 2 seconds instead of _delay.
                if (_currentDelay >= 2)
                {
                    prepareGraph.visible = false;
                    animeStatus = GrabNodeAnimeStatus.NotSelectedOver;
                }
            }
            else if (animeStatus == GrabNodeAnimeStatus.NotSelectedOver)
            {
                _currentDelay += Time.deltaTime;
                if (_currentDelay >= _delay)
                {
                    animeStatus = GrabNodeAnimeStatus.Normal;
                }
            }
        }
		#endregion

		#endregion


		#region Override Methods
		public static GrabNode CreateInstance()
		{
		    return (GrabNode)UIPackage.CreateObject("BattleOverUI", "GrabNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Children 1 and 4 get no field. The rest are bound by index, so the package layout
			// order must match.
			status = GetControllerAt(0);
			type = GetControllerAt(1);
			bg = (GImage)GetChildAt(0);
			stayGraph = (GGraph)GetChildAt(2);
			resourceNode = (GComponent)GetChildAt(3);
			countLabel = (GTextField)GetChildAt(5);
			prepareGraph = (GGraph)GetChildAt(6);
			animateGraph = (GGraph)GetChildAt(7);
			stanByGraph = (GGraph)GetChildAt(8);
			selectedGraph = (GGraph)GetChildAt(9);
		}

		public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            Awake();
        }

        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }


        #endregion

        #region Private Methods
        private void Awake()
        {
            // Effects attach to their graphs before the content is hidden, so the cell starts
            // invisible. Update is registered here, and OnDestroy removes it on disposal.
            _sa1 = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_282", 2, this.prepareGraph);
            _sa2 = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_283", 2, this.animateGraph);
            _sa3 = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_284", 2, this.stayGraph);
            this.nodeShowState(false);
            Timers.inst.AddUpdate(Update);
        }

		private void OnDestroy()
		{
			Timers.inst.Remove(Update);
            Timers.inst.Remove(showAni);
		}
		#endregion



		#region Public Methods
		/// <summary>
		/// A non-null type jumps straight to Normal, showing the content without the staged
		/// effects. The reward config is looked up by the object key, and the count is formatted
		/// through the localized X{0} key.
		/// </summary>
		public void reload(ObjectKeyCount objectKeyCount, string type = null, int winCount = 0, int index = 0)
		{
            nodeIndex = index;
            status.selectedPage = "none";
            if (type != null)
            {
                animeStatus = GrabNodeAnimeStatus.Normal;
            }
            objectDataReload(objectKeyCount);
            reward1 = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(objectKeyCount.Key);
            this.countLabel.text = string.Format(Common.LocalizedStringForKey("X{0}", true), ObjectConvert.toMPString(objectKeyCount.Count));
        }

        private void objectDataReload(ObjectKeyCount objectKeyCount)
        {
            CommonRewardCellNode cellNode = resourceNode as CommonRewardCellNode;
            cellNode.reload(objectKeyCount, true);
        }

        /// <summary>
        /// Schedules showAni to run once; for example, index 3 waits 0.45 seconds.
        /// </summary>
        public void playAni()
        {
            float delays = nodeIndex * 0.15f;
            Timers.inst.Add(delays, 1, showAni);
        }

        private void showAni(object obj = null)
        {
            animeStatus = GrabNodeAnimeStatus.Show;
        }

        /// <summary>
        /// Toggles the reward, background, count and prepare graph together.
        /// </summary>
        private void nodeShowState(bool isShow)
        {
            resourceNode.visible = isShow;
            bg.visible = isShow;
            countLabel.visible = isShow;
            prepareGraph.visible = isShow;
        }
        #endregion
    }
}
