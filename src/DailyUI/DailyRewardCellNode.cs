/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

namespace DailyUI
{
    using UnityEngine;
    using FairyGUI;
    using FairyGUI.Utils;
    using GameLib.NotificationCenter;
    
    public class DailyRewardCellNode : GComponent
    {
        /// <summary>
        /// Its pages are "sevenReward" and "none", chosen in reload from the day rank.
        /// </summary>
        public Controller rewardStatus;
        /// <summary>
        /// Its pages "notCheckedIn", "none" and "checkedIn" place this day against the check-in
        /// sequence; playAni switches it to "checkedIn" once the animation ends.
        /// </summary>
        public Controller status;
        public GLoader bg;
        public DailyRewardResourceNode resourceNode;
        public GTextField dayLabel;
        public Transition selectedAni;
        public const string URL = "ui://ziuctg17jmw27";
        
        /// <summary>
        /// One-based day number that reload sets from the zero-based index and that playAni turns
        /// back into an index.
        /// </summary>
        private int _dayRank;
        /// <summary>
        /// Called when the selection animation finishes; reload attaches it.
        /// </summary>
        private DailyRewardReloadEvent _dailyRewardReloadEvent;

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            // Awake runs after the base call, so the children and fields bound while the component
            // is built already exist.
            Awake();
        }

        public override void Dispose()
        {
            _dailyRewardReloadEvent = null;

            // Drops the handler registered in Awake, so a disposed cell no longer receives the
            // notification.
            NotificationCenter.Default.RemoveRegister("PlayRewardAniNotification", this, null);
            base.Dispose();
        }

        private void Awake()
        {
            NotificationCenter.Default.Register("PlayRewardAniNotification", this, (NotificationMessage msg) =>
            {
                this.playAni();
            });
        }

        public void reload(int index, DailyRewardReloadEvent reloadEvent)
        {
            // Removing before adding stops the same delegate from being attached twice when a cell
            // is reloaded again, so it fires once per animation.
            this._dailyRewardReloadEvent -= reloadEvent;
            this._dailyRewardReloadEvent += reloadEvent;

            this._dayRank = index + 1;
            // Every seventh day gets the special page: index 6 gives rank 7 and 7 % 7 == 0, and
            // index 13 gives rank 14 in the same way.
            this.rewardStatus.selectedPage = this._dayRank % 7 == 0 ? "sevenReward" : "none";
            this.dayLabel.text = string.Format(Common.LocalizedStringForKey("DAY {0}"), _dayRank);

            var checkinRewardData = DataHandler<CheckInRewardDataHandler>.Instance.getCheckInRewardData();
            var CheckedInIndex = checkinRewardData.SequenceIndex;
            var isCheckedIn = checkinRewardData.CheckIn;

            var status = string.Empty;
            // Every index lands in one of the three branches, so the empty starting value is never
            // applied. With SequenceIndex 3, index 3 not yet checked in gives "notCheckedIn",
            // index 3 checked in or index 5 gives "none", and index 1 gives "checkedIn".
            if (CheckedInIndex == index && !isCheckedIn)
            {
                status = "notCheckedIn";
            }
            else if (CheckedInIndex < index
                || (CheckedInIndex == index && isCheckedIn))
            {
                status = "none";
            }
            else if (index < CheckedInIndex)
            {
                status = "checkedIn";
            }
            this.status.selectedPage = status;

            int rewardId = DataHandler<CheckInRewardDataHandler>.Instance.getRewardId(index);
            var firstReward = ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(rewardId);
            // Only the first reward configured for this day's reward id is displayed.
            this.resourceNode.reload(firstReward);
        }

        public void playAni()
        {
            var checkInHandler = DataHandler<CheckInRewardDataHandler>.Instance;
            var checkinRewardData = checkInHandler.getCheckInRewardData();
            // The last checked-in day is taken as one before SequenceIndex. At 0 it wraps to the
            // final day, so with 7 total days the cell at index 6 animates; with SequenceIndex 4
            // the cell at index 3 animates.
            var CheckedInIndex = checkinRewardData.SequenceIndex - 1;
            var lastCheckedInIndex = CheckedInIndex < 0 ? (checkInHandler.checkInRewardTotalDays() - 1) : CheckedInIndex;
            var dayIndex = this._dayRank - 1;
            if (dayIndex == lastCheckedInIndex)
            {
                // Each cell receives the broadcast, but only the matching cell plays. It marks
                // itself checked in, then calls the reload callback if one is attached.
                this.selectedAni.Play(() =>
                {
                    this.status.selectedPage = "checkedIn";
                    if (this._dailyRewardReloadEvent != null)
                    {
                        this._dailyRewardReloadEvent();
                    }
                });
            }
        }

        public static DailyRewardCellNode CreateInstance()
        {
            return (DailyRewardCellNode)UIPackage.CreateObject("DailyUI", "DailyRewardCellNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            rewardStatus = GetControllerAt(0);
            status = GetControllerAt(1);
            bg = (GLoader)GetChildAt(0);
            // Children 1 to 4 are not bound to fields; indexes must match the child order in the
            // layout.
            resourceNode = (DailyRewardResourceNode)GetChildAt(5);
            dayLabel = (GTextField)GetChildAt(6);
            selectedAni = GetTransitionAt(0);
        }
    }
}
