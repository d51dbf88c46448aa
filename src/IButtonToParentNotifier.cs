using UnityEngine;

/// <summary>
/// A panel that its buttons report to. TORVOROGuiPanelInterface implements both methods virtually;
/// the three-argument form also names the button's GameObject.
/// </summary>
public interface IButtonToParentNotifier
{
    void onNotifyFromButton(int btnID, int actionID);
    void onNotifyFromButton(int btnID, int actionID, GameObject sender);
}
