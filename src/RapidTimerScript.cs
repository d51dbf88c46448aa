using System;
using UnityEngine;

/// <summary>
/// Countdown shown as hh:mm:ss on the UILabel it sits on. It counts unscaled time while active and
/// calls the end action once when it reaches 0.
/// </summary>
public class RapidTimerScript : MonoBehaviour
{
    private long secondsLeft = 0;
    private float sinceLastSecond = 0;
    private bool isRunning = false;
    private Action endAction;

    public void startTimerFrom(long seconds, Action onEnd)
    {
        secondsLeft = seconds > 0 ? seconds : 0;
        sinceLastSecond = 0;
        endAction = onEnd;
        isRunning = true;
        showTime();
    }

    /// <summary>
    /// Stops the countdown without its end action and clears the label.
    /// </summary>
    public void finishTimer()
    {
        isRunning = false;
        endAction = null;
        UILabel label = GetComponent<UILabel>();
        if (label != null)
        {
            label.text = string.Empty;
        }
    }

    private void showTime()
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null)
        {
            label.text = string.Format("{0:00}:{1:00}:{2:00}", secondsLeft / 3600, (secondsLeft / 60) % 60, secondsLeft % 60);
        }
    }

    void Update()
    {
        if (!isRunning)
        {
            return;
        }
        sinceLastSecond += Time.unscaledDeltaTime;
        while (sinceLastSecond >= 1f && secondsLeft > 0)
        {
            sinceLastSecond -= 1f;
            secondsLeft--;
        }
        showTime();
        if (secondsLeft > 0)
        {
            return;
        }
        isRunning = false;
        Action onEnd = endAction;
        endAction = null;
        if (onEnd != null)
        {
            onEnd();
        }
    }
}
