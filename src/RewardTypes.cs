/// <summary>
/// State of one day of the reward calendar. NotAvailable is the fresh first day, which the
/// buttons treat as claimable.
/// </summary>
public enum RewardTypes : byte
{
    RewardLocked = 0,
    RewardNotAvailable = 1,
    RewardAvailable = 2,
    RewardClaimed = 3
}
