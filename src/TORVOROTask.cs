
/// <summary>
/// One mission: what to collect or reach (taskWhatNeed) and how much of it (taskHowMuch). The
/// game's TORVOROTaskCheckerInterface decides whether it is unlocked.
/// </summary>
public class TORVOROTask
{
    public byte taskWhatNeed;
    public short taskHowMuch;

    /// <summary>
    /// Unlocked by the game's checker (any task counts as unlocked when the game has no checker).
    /// </summary>
    public bool isAvailable()
    {
        TORVOROTaskCheckerInterface checker = TORVORO.instance() == null ? null : TORVORO.instance().taskCheckerInterface();
        return checker == null || checker.checkTaskForUnlock(this, taskWhatNeed);
    }
}
