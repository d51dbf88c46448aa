/*
 * A task checker whose collect and reward checks always return false and whose unlock check always
 * returns true, each logging its name as a warning. getTaskListFor returns a new list holding only
 * the tasks that report themselves available.
 */
using System.Collections;

public class MissionCheckerScript : TORVOROTaskCheckerInterface
{
	bool TORVOROTaskCheckerInterface.checkTaskForCollectAndAchieve(TORVOROTask task, byte taskWhatNeed, short taskHowMuch)
	{
		TORVOROBaseAbstract.w("checkTaskForCollectAndAchieve");
		return false;
	}

	bool TORVOROTaskCheckerInterface.checkTaskForRewards(TORVOROTask task, byte taskWhatNeed)
	{
		TORVOROBaseAbstract.w("checkTaskForRewards");
		return false;
	}

	bool TORVOROTaskCheckerInterface.checkTaskForUnlock(TORVOROTask task, byte taskWhatNeed)
	{
		TORVOROBaseAbstract.w("checkTaskForUnlock");
		return true;
	}

	ArrayList TORVOROTaskCheckerInterface.getTaskListFor(ArrayList fullTaskList, int type)
	{
		ArrayList availableTasks = new ArrayList();
		for (int i = 0; i < fullTaskList.Count; i++)
		{
			// Every entry must be a TORVOROTask, or this cast throws.
			TORVOROTask task = (TORVOROTask)fullTaskList[i];
			if (task.isAvailable())
			{
				availableTasks.Add(task);
			}
		}
		return availableTasks;
	}
}
