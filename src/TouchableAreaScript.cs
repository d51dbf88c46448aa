using UnityEngine;

/// <summary>
/// Mine defuse minigame of MineGUI: the player taps the area touchesToDefuse times before the time
/// runs out. Reports a win, a timeout or a cancel to the panel once per round.
/// </summary>
public class TouchableAreaScript : MonoBehaviour
{
    public UIProgressBar timeBar;
    public UILabel lTime;
    public UILabel lTouchesLeft;

    public int touchesToDefuse = 10;
    public float timeInSeconds = 5f;
    public int maxTimeInSeconds = 5;

    private MineGUI parentUI;
    private int touchesLeft = 0;
    private bool isRunning = false;

    public void setParentUI(MineGUI parent)
    {
        parentUI = parent;
    }

    /// <summary>
    /// Starts a new round with the time set by the panel.
    /// </summary>
    public void restart()
    {
        if (maxTimeInSeconds <= 0)
        {
            maxTimeInSeconds = 1;
        }
        if (timeInSeconds > maxTimeInSeconds)
        {
            timeInSeconds = maxTimeInSeconds;
        }
        touchesLeft = touchesToDefuse;
        isRunning = true;
        refreshViews();
    }

    /// <summary>
    /// Tap on the area.
    /// </summary>
    public void onTouchedArea()
    {
        if (!isRunning)
        {
            return;
        }
        touchesLeft--;
        refreshViews();
        if (touchesLeft <= 0)
        {
            isRunning = false;
            if (parentUI != null)
            {
                parentUI.onShowWin();
            }
        }
    }

    public void onClickedCancel()
    {
        if (!isRunning)
        {
            return;
        }
        isRunning = false;
        if (parentUI != null)
        {
            parentUI.onShowUserCancel();
        }
    }

    private void refreshViews()
    {
        timeBar.value = timeInSeconds / maxTimeInSeconds;
        lTime.text = "" + System.Math.Max(0, (int)(timeInSeconds + 0.99f));
        lTouchesLeft.text = "" + touchesLeft;
    }

    private void Update()
    {
        if (!isRunning)
        {
            return;
        }
        // The panel pauses the game, so the countdown runs on real time.
        timeInSeconds -= Time.unscaledDeltaTime;
        if (timeInSeconds <= 0f)
        {
            timeInSeconds = 0f;
            isRunning = false;
            refreshViews();
            if (parentUI != null)
            {
                parentUI.onShowEnd();
            }
            return;
        }
        refreshViews();
    }
}
