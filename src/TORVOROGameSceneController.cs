using UnityEngine;

/// <summary>
/// Base of the scene controllers. Each subclass has its own Awake (CtrlID, static instance,
/// onAwake). startGame, pauseGame and resumeGame wrap the subclass hooks: pausing freezes time
/// before pause() runs (a hook may set it back), resuming restores normal time before resume().
/// </summary>
public abstract class TORVOROGameSceneController : MonoBehaviour
{
    protected string CtrlID;

    protected abstract void onAwake();
    public abstract void hideAllUI();

    protected virtual void enableAllUIForCreate()
    {
    }

    protected virtual void start()
    {
    }

    protected virtual void pause()
    {
    }

    protected virtual void resume()
    {
    }

    protected virtual void restart()
    {
    }

    protected virtual void end()
    {
    }

    public void startGame()
    {
        TORVOROBaseAbstract.d("Scene " + GetType().Name + " starts");
        start();
    }

    public void pauseGame()
    {
        Time.timeScale = 0;
        pause();
    }

    public void resumeGame()
    {
        Time.timeScale = 1;
        resume();
    }
}
