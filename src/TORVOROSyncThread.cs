using System;
using UnityEngine;

/// <summary>
/// A main-thread timer driven by TORVORO.Update: it counts unscaled frame time, so it also runs
/// while the game is paused (Time.timeScale 0). Timers die with the scene (TORVORO.clearTimers).
/// </summary>
public class TORVOROSyncThread
{
    public long ID;

    private float remainingMs;
    private readonly int createdFrame;
    private RunOnThreadFinish action;
    private bool finished = false;

    public TORVOROSyncThread(int delayMs, RunOnThreadFinish action)
    {
        this.remainingMs = delayMs;
        this.action = action;
        this.createdFrame = Time.frameCount;
    }

    /// <summary>
    /// Registers a timer that runs action after delayMs; keep the result to cancel it with destroy.
    /// </summary>
    public static TORVOROSyncThread onPostStart(int delayMs, RunOnThreadFinish action)
    {
        TORVOROSyncThread timer = new TORVOROSyncThread(delayMs, action);
        if (TORVORO.instance() == null)
        {
            TORVOROBaseAbstract.w("TORVOROSyncThread: no TORVORO instance to run the timer");
            return timer;
        }
        TORVORO.instance().addTimer(timer);
        return timer;
    }

    /// <summary>
    /// One tick: true once the timer has fired or was destroyed, so TORVORO drops it. The frame
    /// that created the timer does not count.
    /// </summary>
    public bool updateTimer()
    {
        if (finished)
        {
            return true;
        }
        if (Time.frameCount == createdFrame)
        {
            return false;
        }
        remainingMs -= Time.unscaledDeltaTime * 1000f;
        if (remainingMs > 0)
        {
            return false;
        }
        finished = true;
        RunOnThreadFinish toRun = action;
        action = null;
        try
        {
            if (toRun != null)
            {
                toRun();
            }
        }
        catch (Exception e)
        {
            TORVOROBaseAbstract.exc(e, "TORVOROSyncThread action failed");
        }
        return true;
    }

    /// <summary>
    /// Cancels the timer: its action never runs.
    /// </summary>
    public void destroy()
    {
        finished = true;
        action = null;
        if (TORVORO.instance() != null)
        {
            TORVORO.instance().removeTimer(this);
        }
    }
}
