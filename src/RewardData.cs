public class RewardData : TORVOROInterfaceData
{
    public RewardData()
    {

    }

    public int day
    {
        get
        {
            int val = getInt("day", 0);
            return val;
        }
    }

    public int rewards_type
    {
        get
        {
            int val = getInt("rewards_type", 0);
            return val;
        }
    }

    public long rewards_value
    {
        get
        {
            // The value is read as an int and widened to long, so the stored number cannot exceed
            // the int range.
            int val = getInt("rewards_value", 0);
            return val;
        }
    }



}
