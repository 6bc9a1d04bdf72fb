/*
 * Passes timer calls through to FairyGUI's Timers.inst. Each call does nothing while
 * CommonConfig.DataHandlerCanUseTimer is false.
 */
using GameHTTP;
using FairyGUI;
using UnityEngine;

public sealed class TimerManager : SingletonData<TimerManager>
{

#region public method
    protected override void OnInit()
    {
    }

    /// <summary>
    /// interval, repeat and callback go to Timers.inst.Add unchanged; the repeat of 0 that
    /// ServerManager passes keeps the timer running until Remove is called.
    /// </summary>
    public void Add(float interval, int repeat, TimerCallback callback)
    {
        if(!CommonConfig.DataHandlerCanUseTimer)
        {
            return;
        }

        Timers.inst.Add(interval,repeat,callback);
    }

    public void AddUpdate(TimerCallback callback)
    {
        if(!CommonConfig.DataHandlerCanUseTimer)
        {
            return;
        }

        Timers.inst.AddUpdate(callback);
    }

    public void Remove(TimerCallback callback)
    {
        if(!CommonConfig.DataHandlerCanUseTimer)
        {
            return;
        }

        Timers.inst.Remove(callback);
    }
#endregion

}
