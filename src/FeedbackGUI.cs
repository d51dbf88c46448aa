/*
 * Feedback form that keeps the draft feedback and email in PlayerPrefs between openings and sends
 * them through a TORVOROFeedback component on the same object. Opening loads the stored draft and
 * falls back to localized placeholder texts when no feedback text was stored. Hiding writes the
 * current label texts back. Sending checks the internet connection, the component, the email
 * format and a minimum feedback length, then shows a loading indicator. On success it empties the
 * stored keys and the inputs, and the form reloads its placeholders.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;
using System.Text.RegularExpressions;

public class FeedbackGUI : TORVOROGuiPanelInterface
{
    private TORVOROFeedback feedbackScript;

    public UILabel tvFeedback;
    public UILabel tvEmail;
    public UIInput inputFeedback;
    public UIInput inputEmail;

    public override void onShowUpdate()
    {
        tvFeedback.text = PlayerPrefs.GetString("latest_feedback", string.Empty);
        tvEmail.text = PlayerPrefs.GetString("latest_email", string.Empty);

        // Only the feedback text decides the fallback: if it is empty, both labels get
        // placeholders, even when an email was stored.
        if (tvFeedback.text.Length <= 0)
        {
            tvFeedback.text = TORVOROLoc.Get("settingsui_your_feedback");
            tvEmail.text = TORVOROLoc.Get("settingsui_your_email");
        }
    }

    public override void onHide()
    {
        base.onHide();
        // Whatever the labels show is stored, placeholder texts included, and the next
        // onShowUpdate reads it back.
        PlayerPrefs.SetString("latest_feedback", tvFeedback.text);
        PlayerPrefs.SetString("latest_email", tvEmail.text);
    }

    public void onClickedFeedback()
    {
        sendFeedback();
    }

    /// <summary>
    /// Returns false both when the pattern does not match and when the regex throws; matching
    /// ignores case.
    /// </summary>
    private bool isValidEmail(string email)
    {
        try
        {
            // Check: ^
            //          Beginning of line
            //          (?!\.)
            //          Negative lookahead for a period
            //          ("([^"\r\\]|\\["\r\\])*"
            //          Double-quoted string (anything is valid)
            //          |            OR
            //          ([-a-z0-9!#$%&'*+/=?^_`{|}~]      One of characters listed
            //          |           OR
            //          (?<!\.)      Negative look behind for period
            //          \.)                Escaped period
            //         )*              Entire string repeats 0 or more times
            //             (?<!\.)      Negative look behind for period
            //          
            //         Followed by @
            //         [a-z0-9] That char followed by
            //         [\w\.-]    Word character, dot, or dash. 
            //         [a-z0-9]   Ending char
            // then a dot
            //               [a-z]   one char of the TLD  (will there ever be a one char TLD?)
            //         [a-z\.]   Second level (or TLD) more chars

            Regex regex = new Regex(@"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$", RegexOptions.IgnoreCase);

            return regex.IsMatch(email);
        }
        catch
        {
            return false;
        }
    }

    private void sendFeedback()
    {
        if (!TORVOROConst.isInternetConnection)
        {
            GC.get().showNoInternetDialog();
            return;
        }

        // The component is looked up only once and then cached; if it is still missing, an error
        // is logged and sending stops.
        if (feedbackScript == null)
        {
            feedbackScript = gameObject.GetComponent<TORVOROFeedback>();
        }

        if (feedbackScript == null)
        {
            TORVOROBaseAbstract.e("Miss feedback script");
            return;
        }

        // The email is checked before the feedback, so when both are invalid only the email dialog
        // appears.
        string email = tvEmail.text;
        if (!isValidEmail(email))
        {
            DialogUtils.showDialogYes((x, y) => { }, TORVOROLoc.Get("settingsui_wrong_email_format"));
            return;
        }
        string feedbackText = tvFeedback.text;
        // Rejects feedback shorter than 5 characters or still equal to the localized placeholder;
        // for example, "ok" has length 2 and fails.
        if (feedbackText == null
            || feedbackText.Length < 5
            || feedbackText == TORVOROLoc.Get("settingsui_your_feedback"))
        {
            DialogUtils.showDialogYes((x, y) => { }, TORVOROLoc.Get("settingsui_add_your_feedback"));
            return;
        }

        GC.get().startLoadingIAP();

        // The first delegate builds the message body as HTML-like text holding the email and the
        // feedback. The second receives the send result and stops the loading indicator in both
        // branches.
        feedbackScript.sendFeedback(() =>
        {
            return "<b>USER EMAIL:</b> " + email + "<br>"
            + "<b>FEEDBACK:</b> " + feedbackText + "<br><br>";
        }, (bool wasSuccess) =>
        {
            GC.get().stopLoadingIAP();

            if (!wasSuccess)
            {
                TORVOROBaseAbstract.e("Send feedback failed");
                DialogUtils.showDialogYes(null, TORVOROLoc.Get("dialog_send_feedback_failed"));
                return;
            }

            // The cleared keys are saved right away; onShowUpdate then finds empty feedback and
            // puts the placeholders back in the labels.
            PlayerPrefs.SetString("latest_feedback", string.Empty);
            PlayerPrefs.SetString("latest_email", string.Empty);
            PlayerPrefs.Save();

            inputFeedback.value = string.Empty;
            inputEmail.value = string.Empty;
            onShowUpdate();

            TORVOROBaseAbstract.i("Send feedback - " + wasSuccess);
            DialogUtils.showDialogYes(null, TORVOROLoc.Get("dialog_send_feedback_success"));
        });
    }

}
