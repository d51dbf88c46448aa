// Stand-in for UnityMainThreadDispatcher (small open-source Unity helper, not rebuilt): a thread-safe queue
// of actions that the dispatcher's Update runs on the main thread (the frame loop).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour
{
    private static UnityMainThreadDispatcher instance;
    private static readonly Queue<Action> queue = new Queue<Action>();

    /// <summary>
    /// The live dispatcher (the first one awoken, normally the one next to GC). Null when none exists yet
    /// or it was destroyed; actions enqueued meanwhile wait in the shared queue for the next dispatcher.
    /// </summary>
    public static UnityMainThreadDispatcher Instance()
    {
        UnityMainThreadDispatcher live = instance;
        return live == null ? null : live;
    }

    /// <summary>Queues the action for the next Update; safe to call from any thread.</summary>
    public void Enqueue(Action action)
    {
        if (action == null)
        {
            return;
        }
        lock (queue)
        {
            queue.Enqueue(action);
        }
    }

    protected virtual void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>Runs the actions queued before this frame; ones queued while running wait for the next.</summary>
    protected virtual void Update()
    {
        if (instance != this)
        {
            if (instance != null)
            {
                return;
            }
            instance = this;
        }
        Action[] actions;
        lock (queue)
        {
            actions = queue.ToArray();
            queue.Clear();
        }
        foreach (Action action in actions)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
