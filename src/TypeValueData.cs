using System;

public class TypeValueData
{
    public GameIds type;
    public long needValue;
    public string desc;

    private TypeValueData(int type, long needValue, string desc = "")
    {
        this.desc = desc;
        this.type = (GameIds)type;
        this.needValue = needValue;
    }

    /// <summary>
    /// Entries are "type,value[,desc]" split by '|'; any count of fields other than three has no
    /// description.
    /// </summary>
    public static TypeValueData[] create(string requirementsOrMissionsOrRewards)
    {
        string[] splitted = requirementsOrMissionsOrRewards.Split('|');
        if (splitted == null) return null;
        TypeValueData[] all = new TypeValueData[splitted.Length];
        for (int i = 0; i < splitted.Length; i++)
        {
            // An entry without a comma makes the value parse throw, and so does an empty string,
            // since Split still returns one piece.
            string[] splitted2 = splitted[i].Split(',');
            if (splitted2.Length == 3)
            {
                all[i] = new TypeValueData(int.Parse(splitted2[0]), long.Parse(splitted2[1]), splitted2[2]);
            }
            else
            {
                all[i] = new TypeValueData(int.Parse(splitted2[0]), long.Parse(splitted2[1]), string.Empty);
            }
        }

        return all;
    }
}
