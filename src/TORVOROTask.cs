
/// <summary>
/// One mission, parsed from a definition "type|whatNeed|...|howMuch" (the form of
/// DefaultValues.defaultTasks): what to collect or reach and how much of it. The game's
/// TORVOROTaskCheckerInterface decides whether it is unlocked.
/// </summary>
public class TORVOROTask
{
    public int taskID;
    public int taskType;
    public byte taskWhatNeed;
    public short taskHowMuch;
    public bool wasClaimed = false;

    public TORVOROTask(int id, string definition)
    {
        taskID = id;
        string[] parts = definition.Split('|');
        taskType = int.Parse(parts[0]);
        taskWhatNeed = parts.Length > 1 ? byte.Parse(parts[1]) : (byte)0;
        taskHowMuch = short.Parse(parts[parts.Length - 1]);
    }

    /// <summary>
    /// Not claimed yet and unlocked by the game's checker (any task counts as unlocked when the game
    /// has no checker).
    /// </summary>
    public bool isAvailable()
    {
        if (wasClaimed)
        {
            return false;
        }
        TORVOROTaskCheckerInterface checker = TORVORO.instance() == null ? null : TORVORO.instance().taskCheckerInterface();
        return checker == null || checker.checkTaskForUnlock(this, taskWhatNeed);
    }
}
