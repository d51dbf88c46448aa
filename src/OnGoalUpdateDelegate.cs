/// <summary>
/// Receives the new value of a world goal counter.
/// </summary>
public delegate void OnGoalUpdateDelegate(long newValue);
