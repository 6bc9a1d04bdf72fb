/*
 * Runs a timed reward box that rides along a Spine track while the screen is idle. A per-frame
 * update hides the box during guides and Animation control, counts delays, asks the reward handler
 * for a reward, and keeps the box on the track's "cage" bone. The timeRewardStatus setter is the
 * only way the state changes, and each change runs ReloadStatus, which resets the delay counter
 * and sets the next delay or animation. CheckStart with a reward leads to Start, then Loop;
 * without one it goes to Retry, which waits 10 s before checking again. A click claims the reward
 * (Click), and the hidden-window notification moves to End, which falls straight through to
 * Standby and then back to CheckStart.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using GameLib.NotificationCenter;
using DG.Tweening;
using GuideUI;
using CommonUI;
using ButtonUI;
using Spine;
using GameService;
using Spine.Unity;
using SimpleJSON;

namespace EducationUI
{
public partial class EducationNode
{
    public enum TimeRewardStatus
    { 
        None,
        CheckStart,     //used to check next status
        Start,          //time node fly in
        Loop,           //aim to target node
        Standby,        //time node fly out and standby current info
        Retry,          //player has no time reward
        Click,          //time reward be clicked
        End,
    }

    private TimeRewardStatus _timeRewardStatus;
    /// <summary>
    /// Assigning the value already held does nothing, so ReloadStatus runs only on a real change; a
    /// state's timer cannot be restarted by assigning the same state again.
    /// </summary>
    public TimeRewardStatus timeRewardStatus
    {
        set 
        {
            if (_timeRewardStatus == value) return;
            _timeRewardStatus = value;
            ReloadStatus();
        }
        get { return _timeRewardStatus; }
    }

    /// <summary>
    /// Seconds spent in the current state; compared each frame with _timeRewardDelay, and both are
    /// set by ReloadStatus on entry.
    /// </summary>
    private float _timeRewardCurrentDelay;
    private float _timeRewardDelay;
    private bool _isTimeRewardUnlock;

    private Spine.Unity.SkeletonAnimation _locusSa;
    private Spine.Unity.SkeletonAnimation _boxSa;
    private Spine.Unity.SkeletonAnimation _boxEffectSa;
    private Spine.Bone _cageBone;
    private TimeRewardData _timeRewardData;

    /// <summary>
    /// The update is registered before _locusSa exists, which works because the update returns
    /// while _locusSa is null and ReloadStatus for CheckStart only sets delays. The track graph is
    /// built at scale 1 and then stretched horizontally by FullScreenSaScale.
    /// </summary>
    private void AwakeTimeReward()
    {
        reloadTimeRewardView();
        timeRewardStatus = TimeRewardStatus.CheckStart;
        Timers.inst.AddUpdate(TimeRewardOnUpdate);
        timeRewardSaNode.SetScale(1, 1);
        _locusSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_294", 1, timeRewardSaNode);
        timeRewardSaNode.SetScale(GlobalController.Instance.FullScreenSaScale, 1); 
        _boxSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_295", 1, timeRewardNode.saNode);
        _boxEffectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_246", 2, timeRewardNode.effectSaNode);
        timeRewardNode.effectSaNode.visible = false;
        timeRewardNode.onClick.Add(TimeRewardEvent);
    }

    private void reloadTimeRewardView()
    {
        _isTimeRewardUnlock = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("timeReward");
    }

    /// <summary>
    /// The visibility check runs every frame, even while the system is locked: the box is hidden
    /// when a guide runs or control is Animation, and it is shown again once neither holds.
    /// </summary>
    private void TimeRewardOnUpdate(System.Object param = null)
    {
        if (timeRewardNode.visible)
        {
            if (DataHandler<GuideDataHandler>.Instance.IsGuiding || GlobalController.Instance.controlType == GlobalControlType.Animation)
            {
                timeRewardNode.visible = false;
                return;
            }
        }
        else
        {
            if (!DataHandler<GuideDataHandler>.Instance.IsGuiding && GlobalController.Instance.controlType != GlobalControlType.Animation)
            {
                timeRewardNode.visible = true;
            }
        }
        if (_isTimeRewardUnlock == false) return;
        if (_locusSa == null) 
        {
            return;
        }
        // The bone is looked up once, on the first frame that has a track, and reused.
        if (_cageBone == null)
        {
            _cageBone = _locusSa.getBoneByName("cage");
        }
        if (_timeRewardStatus == TimeRewardStatus.CheckStart)
        {
            // A new reward is requested only when none is held; a reward that is already held
            // carries over through the state changes until End clears it.
            if (_timeRewardData == null)
            {
                _timeRewardData = DataHandler<TimeRewardDataHandler>.Instance.DoPlayReward();
            }
            // With a reward, the state waits out the CheckStart delay before Start. Without one it
            // goes to Retry at once. For example, with a handler delay of 0 ReloadStatus set 1 s,
            // so Start begins about one second after entry.
            if (_timeRewardData != null) 
            {
                _timeRewardCurrentDelay += Time.deltaTime;
                if (_timeRewardCurrentDelay >= _timeRewardDelay)
                {
                    timeRewardStatus = TimeRewardStatus.Start;
                }
            }
            else 
            {
                timeRewardStatus = TimeRewardStatus.Retry;
            }
        }
        else if (_timeRewardStatus == TimeRewardStatus.Start)
        {
            // While the "ui1" clip plays the box follows the bone; _timeRewardDelay here is the
            // clip length that setAnimation returned, so Loop begins when that clip ends.
            Vector3 cage = _locusSa.getBonePosition(_locusSa.graph, _cageBone);
            timeRewardNode.xy = cage;
            _timeRewardCurrentDelay += Time.deltaTime;
            if (_timeRewardCurrentDelay >= _timeRewardDelay)
            {
                timeRewardStatus = TimeRewardStatus.Loop;
            }
        }
        else if (timeRewardStatus == TimeRewardStatus.Loop)
        {
            Vector3 cage = _locusSa.getBonePosition(_locusSa.graph, _cageBone);
            timeRewardNode.xy = cage;
        }
        else if (_timeRewardStatus == TimeRewardStatus.Standby)
        {
            _timeRewardCurrentDelay += Time.deltaTime;
            if (_timeRewardCurrentDelay >= _timeRewardDelay)
            {
                // Zeroing the handler's delay makes the next CheckStart wait the 1 s default
                // instead of the claimed reward's time again.
                DataHandler<TimeRewardDataHandler>.Instance.TimeRewardDelay = 0;
                timeRewardStatus = TimeRewardStatus.CheckStart;
            }
        }
        else if (_timeRewardStatus == TimeRewardStatus.Retry)
        {
            _timeRewardCurrentDelay += Time.deltaTime;
            if (_timeRewardCurrentDelay >= _timeRewardDelay)
            {
                timeRewardStatus = TimeRewardStatus.CheckStart;
            }
        }
    }


    private void ReloadStatus()
    {
        if (_timeRewardStatus == TimeRewardStatus.CheckStart)
        {
            _timeRewardCurrentDelay = 0;
            // A handler delay of 0 is treated as 1 s, so CheckStart never polls DoPlayReward on
            // the very first frame; a handler delay of 30 waits 30 s.
            _timeRewardDelay = DataHandler<TimeRewardDataHandler>.Instance.TimeRewardDelay == 0 ? 1 : DataHandler<TimeRewardDataHandler>.Instance.TimeRewardDelay;
        }
        else if (_timeRewardStatus == TimeRewardStatus.Start)
        {
            _timeRewardCurrentDelay = 0;
            // The track plays "ui1" once and its length becomes the Start delay, while the box
            // animation loops.
            _timeRewardDelay = _locusSa.setAnimation("ui1", false, 0, 0);
            _boxSa.setAnimation("ui1", true, 0, 0);
        }
        else if (_timeRewardStatus == TimeRewardStatus.Loop)
        {
            _timeRewardCurrentDelay = 0;
            _locusSa.setAnimation("ui2", true, 0, 0);
        }
        else if (_timeRewardStatus == TimeRewardStatus.Standby)
        {
            // With a reward still held, Standby waits 5 s. End clears the reward before entering
            // Standby, so after a claim the wait is the handler delay, which TimeRewardEvent set
            // to the reward's Time. For example, Time 60 gives a 60 s Standby, then a 1 s
            // CheckStart.
            _timeRewardCurrentDelay = 0;
            if (_timeRewardData != null)
            {
                _timeRewardDelay = 5;
            }
            else
            {
                _timeRewardDelay = DataHandler<TimeRewardDataHandler>.Instance.TimeRewardDelay;
            }
        }
        else if (_timeRewardStatus == TimeRewardStatus.Retry)
        {
            _timeRewardCurrentDelay = 0;
            _timeRewardDelay = 10;
        }
        else if (_timeRewardStatus == TimeRewardStatus.End)
        {
            // End plays "ui3", parks the box 100 units left of the bone and clears the reward; the
            // nested assignment re-enters ReloadStatus, so End never stays the current state.
            _locusSa.setAnimation("ui3", false, 0, 0);
            Vector3 cage = _locusSa.getBonePosition(_locusSa.graph, _cageBone);
            timeRewardNode.x = cage.x - 100;
            timeRewardNode.y = cage.y;
            _timeRewardData = null;
            timeRewardStatus = TimeRewardStatus.Standby;
        }
        else if (_timeRewardStatus == TimeRewardStatus.Click)
        {
            // Click has no branch in the update, so the state stays Click until
            // TimeRewardHiddenNotification calls TimeRewardResultsEnd.
            _boxSa.setAnimation("ui2", false, 0, 0);
            _boxEffectSa.setAnimation("ui4", false, 0, 0);
            timeRewardNode.effectSaNode.visible = true;
        }
    }

    /// <summary>
    /// Called from OnDestroy; the update was added with Timers.AddUpdate in AwakeTimeReward.
    /// </summary>
    private void RemoveTimeReward()
    {
        Timers.inst.Remove(TimeRewardOnUpdate);
    }

    /// <summary>
    /// Clicks while no reward is held are ignored. A claim sends the reward id to the handler,
    /// switches to Click, and stores the reward's Time as the next handler delay, which Standby
    /// later waits out.
    /// </summary>
    private void TimeRewardEvent()
    {
        if (_timeRewardData != null)
        {
            DataHandler<TimeRewardDataHandler>.Instance.WebRewardGetReward(_timeRewardData.RewardId);
            timeRewardStatus = TimeRewardStatus.Click;
            DataHandler<TimeRewardDataHandler>.Instance.TimeRewardDelay = _timeRewardData.Time;
        }
    }

    /// <summary>
    /// Handles TimeRewardGetRewardNotification: UserInfo is read as an int, with 0 as the fallback,
    /// and passed to the result window.
    /// </summary>
    private void TimeRewardResults(NotificationMessage msg)
    {
        int times = ObjectConvert.toInt(msg.UserInfo, 0);
        TimeRewardWindow window = new TimeRewardWindow(times);
        SingletonData<PopupManager>.Instance.ShowWindow(window);
    }

    /// <summary>
    /// Handles TimeRewardHiddenNotification; entering End leads straight to Standby.
    /// </summary>
    private void TimeRewardResultsEnd()
    {
        timeRewardStatus = TimeRewardStatus.End;
    }
}
}
