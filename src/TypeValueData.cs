/*
 * Parses '|'-separated entries of type,value with an optional third description field into
 * TypeValueData, one array slot per entry in input order.
 */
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

    public static TypeValueData[] create(string requirementsOrMissionsOrRewards)
    {
        string[] entries = requirementsOrMissionsOrRewards.Split('|');
        if (entries == null) return null;
        TypeValueData[] result = new TypeValueData[entries.Length];
        for (int i = 0; i < entries.Length; i++)
        {
            string[] fields = entries[i].Split(',');
            // Only exactly three fields keep a description; two, four or more fields give an empty
            // one, and each entry needs at least two fields to parse.
            if (fields.Length == 3)
            {
                result[i] = new TypeValueData(int.Parse(fields[0]), long.Parse(fields[1]), fields[2]);
            }
            else
            {
                result[i] = new TypeValueData(int.Parse(fields[0]), long.Parse(fields[1]), string.Empty);
            }
        }

        return result;
    }
}
