using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Background work and delayed calls for MonoBehaviours (also usable as extension methods).
/// Completions always come back on the main thread through UnityMainThreadDispatcher. The owner
/// is the host: when it has been destroyed by the time the callback is due, the callback is
/// dropped; a null owner never drops it.
/// </summary>
public static class TORVOROThread
{
    private static readonly List<Action> waitingForDispatcher = new List<Action>();

    /// <summary>
    /// Runs work on a new background thread, then after on the main thread once work returns (also
    /// when it threw, which is logged). Whatever work wrote is visible to after.
    /// </summary>
    public static void onStart(this MonoBehaviour owner, RunOnThread work, RunOnThreadFinish after)
    {
        bool hasOwner = !ReferenceEquals(owner, null);
        Thread thread = new Thread(() =>
        {
            try
            {
                if (work != null)
                {
                    work();
                }
            }
            catch (Exception e)
            {
                TORVOROBaseAbstract.exc(e, "TORVOROThread work failed");
            }
            runOnMainThread(() =>
            {
                if (after != null && isOwnerAlive(hasOwner, owner))
                {
                    after();
                }
            });
        });
        thread.IsBackground = true;
        thread.Start();
    }

    /// <summary>
    /// Runs action on the main thread after delayMs real milliseconds, whatever Time.timeScale is.
    /// A delay of 0 runs it on the next frame.
    /// </summary>
    public static void onPostStart(this MonoBehaviour owner, int delayMs, RunOnThread action)
    {
        bool hasOwner = !ReferenceEquals(owner, null);
        Action fire = () =>
        {
            if (action != null && isOwnerAlive(hasOwner, owner))
            {
                action();
            }
        };
        if (delayMs <= 0)
        {
            runOnMainThread(fire);
            return;
        }
        Task.Delay(delayMs).ContinueWith(t => runOnMainThread(fire));
    }

    /// <summary>
    /// Blocks the calling (worker) thread for ms milliseconds.
    /// </summary>
    public static void wait(int ms)
    {
        if (ms > 0)
        {
            Thread.Sleep(ms);
        }
    }

    /// <summary>
    /// Queues the action for the main thread. Actions queued while no dispatcher lives are kept and
    /// handed over with the next call that finds one.
    /// </summary>
    public static void runOnMainThread(Action action)
    {
        UnityMainThreadDispatcher dispatcher = UnityMainThreadDispatcher.Instance();
        lock (waitingForDispatcher)
        {
            if (dispatcher == null)
            {
                waitingForDispatcher.Add(action);
                return;
            }
            foreach (Action waiting in waitingForDispatcher)
            {
                dispatcher.Enqueue(waiting);
            }
            waitingForDispatcher.Clear();
        }
        dispatcher.Enqueue(action);
    }

    private static bool isOwnerAlive(bool hasOwner, MonoBehaviour owner)
    {
        return !hasOwner || owner != null;
    }
}
