/*
 * Turns AppLovin rewarded-video event strings into the shared ad state. Approval, rejection and
 * timeout set playStatus. Load results go to the base success and failure handlers. When the ad is
 * hidden, the code reports whether a reward was approved and schedules the next request.
 * Requesting does nothing here, and ShowVideoAd returns true without checking anything.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

/// <summary>
/// AppLovin广告资源数据
/// </summary>
public class AdAppLovinModelData : AdModelData
{
    public AdAppLovinModelData()
    {
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public override void OnDestroy()
    {
        // Removes RequestVideoAd from the FairyGUI timer list so that a scheduled request cannot
        // call into this object after it is destroyed.
        Timers.inst.Remove(RequestVideoAd);
    }
    
    /// <summary>
    /// 初始化
    /// </summary>
    public override void InitData()
    {
        base.InitData();
    }

    public override void HandlerEvent(string ev)
    {
        // Each marker is matched with Contains and the branches are tested in this order, so an
        // event string carrying several markers takes only the first branch that matches.
        if (ev.Contains("REWARDAPPROVED"))
        {
            playStatus = AdsPlayStatus.Rewarded;
        }
        else if (ev.Contains("REWARDREJECTED"))
        {
            playStatus = AdsPlayStatus.Rejected;
        }
        else if (ev.Contains("REWARDTIMEOUT"))
        {
            playStatus = AdsPlayStatus.Rejected;
        }
        else if (ev.Contains("USERCLOSEDEARLY"))
        {
            UserClosedEarly();
        }
        else if (ev.Contains("LOADEDREWARDED"))
        {
            RequestVideoAdResultSuccess(null);
        }
        else if (ev.Contains("LOADREWARDEDFAILED"))
        {
            RequestVideoAdResultFailed(null);
        }
        else if (ev.Contains("HIDDENREWARDED"))
        {
            // The reward flag depends on an earlier REWARDAPPROVED having set playStatus. After a
            // rejection, a timeout or no reward event at all, the flag is false. A new request is
            // then scheduled with no delay so that another ad gets loaded.
            PlayAdWithRewarded(playStatus == AdsPlayStatus.Rewarded);
            ScheduleRequestVideoAd(0f);
        }
    }

    /// <summary>
    /// 请求视频广告
    /// </summary>
    /// <param name="param"></param>
    public override void RequestVideoAd(object param)
    {
    }

    /// <summary>
    /// 显示视频广告：在有广告资源的情况下准备显示，AppLovin不需要缓冲，默认是返回true等待播放回调结果
    /// </summary>
    /// <returns></returns>
    public override bool ShowVideoAd()
    {
        return true;
    }
}
