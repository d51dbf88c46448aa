using System.Collections;

/// <summary>
/// Game-side rules for tasks (missions): TORVORO.taskCheckerInterface() returns the game's checker,
/// and TORVOROTask asks it whether a task is unlocked or done.
/// </summary>
public interface TORVOROTaskCheckerInterface
{
    bool checkTaskForCollectAndAchieve(TORVOROTask task, byte taskWhatNeed, short taskHowMuch);
    bool checkTaskForRewards(TORVOROTask task, byte taskWhatNeed);
    bool checkTaskForUnlock(TORVOROTask task, byte taskWhatNeed);
    ArrayList getTaskListFor(ArrayList fullTaskList, int type);
}
