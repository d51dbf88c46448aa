using UnityEngine;

/// <summary>
/// Panel with an optional countdown. The owner calls updateTimer every frame; the countdown runs on
/// unscaled time, so it also runs while the game is paused.
/// </summary>
public class RapidPanel : TORVOROGuiPanelInterface
{
    private bool isTimerRunning = false;
    private float timerSecondsLeft = 0;

    protected void startTimer(float ms)
    {
        timerSecondsLeft = ms / 1000f;
        isTimerRunning = true;
    }

    protected void stopTimer()
    {
        isTimerRunning = false;
    }

    /// <summary>
    /// Reports the seconds left, and ends the countdown once with onTimerEnd when it reaches 0.
    /// </summary>
    protected void updateTimer()
    {
        if (!isTimerRunning)
        {
            return;
        }
        timerSecondsLeft -= Time.unscaledDeltaTime;
        if (timerSecondsLeft <= 0)
        {
            timerSecondsLeft = 0;
            isTimerRunning = false;
            onTimerEnd();
            return;
        }
        onTimerUpdate(timerSecondsLeft);
    }

    protected virtual void onTimerUpdate(float secondsLeft)
    {
    }

    protected virtual void onTimerEnd()
    {
    }
}
