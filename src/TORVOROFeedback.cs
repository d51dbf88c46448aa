using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Sends the player's feedback to TORVORO.email. This build has no mail transport, so every
/// message is written to the outbox folder (outbox/feedback_<ms>.html) and reported as not sent:
/// the caller keeps the player's draft and can try again.
/// </summary>
public class TORVOROFeedback : MonoBehaviour
{
    public void sendFeedback(Func<string> buildBody, Action<bool> onDone)
    {
        string body = buildBody == null ? string.Empty : buildBody();
        TORVORO game = TORVORO.instance();
        string header = "To: " + (game == null ? string.Empty : game.email) + "<br>"
            + "Subject: " + (game == null ? string.Empty : game.gameName) + " feedback<br><br>";
        string fileName = "feedback_" + TORVOROUtils.getTimeInMiliseconds() + ".html";
        bool queued = false;
        this.onStart(() =>
        {
            try
            {
                TORVOROFilesUtils.SaveFastBinary(Encoding.UTF8.GetBytes(header + body), fileName, "outbox/");
                queued = true;
            }
            catch (Exception e)
            {
                TORVOROBaseAbstract.exc(e, "Feedback not queued");
            }
        }, () =>
        {
            TORVOROBaseAbstract.w("No mail transport: feedback " + (queued ? "kept in outbox/" + fileName : "lost") + ", not sent");
            if (onDone != null)
            {
                onDone(false);
            }
        });
    }
}
