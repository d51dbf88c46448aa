/// <summary>
/// Reads one daily reward entry's day, type and value by key, and each defaults to 0 when the key
/// is missing.
/// </summary>
public class RewardData : TORVOROInterfaceData
{
    public int day
    {
        get
        {
            return getInt("day", 0);
        }
    }

    public int rewards_type
    {
        get
        {
            return getInt("rewards_type", 0);
        }
    }

    public long rewards_value
    {
        get
        {
            return getInt("rewards_value", 0);
        }
    }



}
