/*
 * Bomb-defuse dialog driven by a touchable-area timer. onAwake reads the fix time from data,
 * defaulting to 5, and each show restarts the timer with it. A win reports DialogOK with id -1 to
 * the delegate and hides the dialog. A timeout and a user cancel both close it.
 */
using UnityEngine;

public class MineGUI : RapidPanel
{
	public TouchableAreaScript touchableScript;

	private int timeForFix = 5;

	public static MineGUI create(DelegateOnDialogClicked del)
	{
		MineGUI mineGUI = TORVOROGuiPanelInterface.create<MineGUI>("Prefab/Dialogs/DialogBomb", "MineGUI");
		mineGUI.setDelegate(del);
		return mineGUI;
	}

	public override void onAwake(TORVOROData data)
	{
		touchableScript.setParentUI(this);
		timeForFix = data.getInt("mineUI_time_for_fix", 5);
	}

	public override void onShowUpdate()
	{
		// Current and max time are both set so every show starts from a full timer.
		touchableScript.timeInSeconds = timeForFix;
		touchableScript.maxTimeInSeconds = timeForFix;
		
		touchableScript.setParentUI(this);
		touchableScript.restart();
	}

	public void onShowWin()
	{
		delegateDialog(-1, TORVORODialogButtonType.DialogOK);
		onHide();
	}

	public void onShowEnd()
	{
		onClickClose();
	}

	public void onShowUserCancel()
	{
		onClickClose();
	}
}
