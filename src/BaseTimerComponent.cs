using System.Collections;
using UnityEngine;

/// <summary>
/// Base of tiles that shake for a while, may fall, and then do their action (a mine blows up).
/// The pending timers are destroyed when the tile component dies.
/// </summary>
public abstract class BaseTimerComponent : BaseFieldComponent
{
    protected bool isActivated = false;
    protected bool isFalling = false;

    protected TORVOROSyncThread shakeThread = null;
    protected TORVOROSyncThread fallingThread = null;

    protected override void onCreateAs(MineralType minType, ArrayList prevData)
    {
        stopTimers();
        isActivated = false;
        isFalling = false;
        createFirst();
    }

    /// <summary>
    /// Shakes for a random time between minMs and maxMs. Then createFalling says how long the
    /// tile falls (0 = it does not fall) and finishAction gets that value.
    /// </summary>
    protected void startShakingStone(int minMs, int maxMs)
    {
        isActivated = true;
        createShaking();
        int shakeTime = UnityEngine.Random.Range(minMs, maxMs + 1);
        shakeThread = TORVOROSyncThread.onPostStart(shakeTime, () =>
        {
            shakeThread = null;
            if (this == null)
            {
                return;
            }
            onShakingEnd();
        });
    }

    private void onShakingEnd()
    {
        int value = createFalling();
        if (value <= 0)
        {
            finishAction(value);
            return;
        }

        isFalling = true;
        fallingThread = TORVOROSyncThread.onPostStart(value, () =>
        {
            fallingThread = null;
            if (this == null)
            {
                return;
            }
            isFalling = false;
            finishAction(value);
        });
    }

    private void stopTimers()
    {
        if (shakeThread != null)
        {
            shakeThread.destroy();
            shakeThread = null;
        }
        if (fallingThread != null)
        {
            fallingThread.destroy();
            fallingThread = null;
        }
    }

    protected override void onDie()
    {
        stopTimers();
    }

    protected abstract void createFirst();

    protected abstract void createShaking();

    protected abstract int createFalling();

    protected abstract void finishAction(int value);
}
