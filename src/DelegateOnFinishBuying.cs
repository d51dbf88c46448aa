/// <summary>
/// Result of a purchase or any other yes/no operation: true when it went through.
/// </summary>
public delegate void DelegateOnFinishBuying(bool success);
