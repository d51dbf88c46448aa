/*
 * Parses a list of goals written as type,need pairs separated by '|' into GoalData objects, each
 * with a fixed experience of 534.
 */
using System;
using System.Collections;

public class GoalData
{
    public int ID;
    public GameIds type;
    public long needValue;
    public long experience;
    private GoalData(int ID, int type, long needValue)
    {
        this.ID = ID;
        this.type = (GameIds)type;
        this.needValue = needValue;
        this.experience = 534;
    }
    public static GoalData[] create(string availableGoalsString)
    {
        string[] splitted = availableGoalsString.Split('|');
        ArrayList allGoalsList = new ArrayList();

        for (int i = 0; i < splitted.Length; i++)
        {
            string[] goalFields = splitted[i].Split(',');
            // Entries with fewer than two fields are skipped, but the ID still comes from the
            // entry's position, so "101,5||102,7" yields goals with IDs 0 and 2.
            if (goalFields == null || goalFields.Length <= 1) continue;

            GoalData data = new GoalData(i, int.Parse(goalFields[0].Trim()), long.Parse(goalFields[1].Trim()));
            allGoalsList.Add(data);
        }

        return (allGoalsList.ToArray(typeof(GoalData)) as GoalData[]);
    }

    /*
     all goals ar REAL VALUES
     we determine the value object ID from the value itself
     */
    public int getGoalValueAsID()
    {
        // Type 105, for example, gives 5.
        return (int)type - 100;
    }
}
