/// <summary>
/// Button ids sent to RewardGUI.onNotifyFromButton; OnCollect claims the first day.
/// </summary>
public static class RewardGuiAction
{
    public const int OnCollect = 0;
}
