/*
 * Static helpers that open prefab-based dialogs and tooltips through TORVORODialog, set which
 * buttons and title are visible, mark each for destroyOnHide, and pass the caller's delegate for
 * button clicks. The OK and Yes dialogs reuse the OK/NO prefab with the NO button switched off.
 * The no-internet dialog is an OK dialog with localized text and an empty handler.
 */
using UnityEngine;

/// <summary>
/// Use it to show some commonly used dialogs
/// </summary>
public class DialogUtils
{
    static DelegateOnDialogClicked dialogClickedDelegate;

	public static void showTooltip(string textToShow) 
    {
        TORVOROToolTipInterface dr = TORVORODialog.CreateViewAsTooltip<TORVOROToolTipInterface>("Prefab/tooltipWithText");
        dr.destroyOnHide = true;

        dr.onShowAsTooltipStatic(textToShow);
	}

    // show top tooltop (this should has only 1 line text)
    public static void showTopTooltip(string text, int hideTimer = 1000)
    {
        TORVORODialogBase dr = TORVORODialog.ShowDialog<TORVORODialogBase>("Prefab/oneLineTootlip", string.Empty, text);
        dr.destroyOnHide = true;

        // Schedules onHide after hideTimer (default 1000) through TORVOROThread on the object from
        // GC.get(), so the tooltip closes without the caller doing anything.
        TORVOROThread.onPostStart(GC.get(), hideTimer, () =>
        {
            dr.onHide();
        });
    }

    // show rate dialog
    public static void showRateAppDialog(AdsDelegateEndAds closeDialogDelegate)
    {
        TORVORODialog.ShowDialog<TORVORODialogBase>("Prefab/Dialogs/DialogRate",string.Empty, string.Empty, 
            (int dialogId, TORVORODialogButtonType dialog) => 
            {
                if (dialog == TORVORODialogButtonType.TORVORODialogButtonOK)
                {
                    // The diamond reward is granted only while wasRateClicked is false, and the
                    // config is saved at once, so later OK clicks just open the store page. The
                    // amount falls back to 30 when data has no diamondRateToAdd entry.
                    if (!TORVORO.conf().wasRateClicked)
                    {
                        int diamondToAdd = TORVORO.data().getInt("diamondRateToAdd", 30);
                        GUtils.changeValueFor(GameIds.Ico_Diamonds, diamondToAdd);

                        TORVORO.conf().wasRateClicked = true;
                        GC.get().saveConfig();
                    }

                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.diggermachine2");
                }

                // Runs for any button, not only OK, so the caller learns the dialog closed either
                // way.
                if (closeDialogDelegate != null)
                {
                    closeDialogDelegate();
                }
            });
    }

    // show dialog for no internet code
    public static void showNoInternetDialog()
    {
        showOKDialog(
            Localization.Get("dialog_no_internet"),
            Localization.Get("global_warning"),
            (int dialogId, TORVORODialogButtonType dialogReturnType) =>
            {
            });
    }

    // YES/NO dialog
    public static void showDialogYesNo(string message, string title, DelegateOnDialogClicked delegateForDialog)
    {
        TORVORODialogBase dr = TORVORODialog.ShowDialog<TORVORODialogBase>("Prefab/Dialogs/DialogAutoOKNO", title, message);
        dr.setStateForButtonNO(true);
        dr.setStateForButtonOK(true);
        dr.setStateForTitle(true);
        dr.destroyOnHide = true;
        dr.setDelegate(delegateForDialog);
    }

    public static void showDialogYes(DelegateOnDialogClicked delegateForDialog, string text)
    {
        // The same text is passed as both title and message, but the title is switched off, so
        // only the message shows, with a single OK button.
        TORVORODialogBase dr = TORVORODialog.ShowDialog<TORVORODialogBase>("Prefab/Dialogs/DialogAutoOKNO", text, text);
        dr.setStateForButtonNO(false);
        dr.setStateForButtonOK(true);
        dr.setStateForTitle(false);
        dr.destroyOnHide = true;
        dr.setDelegate(delegateForDialog);
    }

    // OK dialog
    public static void showOKDialog(string message, string title, DelegateOnDialogClicked dialogDel)
    {
        TORVORODialogBase dr = TORVORODialog.ShowDialog<TORVORODialogBase>("Prefab/Dialogs/DialogAutoOKNO", title, message);
        dr.setStateForButtonNO(false);
        dr.setStateForButtonOK(true);
        dr.setStateForTitle(false);
        dr.destroyOnHide = true;
        dr.setDelegate(dialogDel);
    }
}
