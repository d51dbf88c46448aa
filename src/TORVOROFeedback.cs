using System;
using UnityEngine;

/// <summary>
/// Sends the player's feedback, addressed to TORVORO.email, to the data server ("feedback") on a
/// worker thread; onDone hears on the main thread whether the server took it, and on false the
/// caller keeps the player's draft to try again.
/// </summary>
public class TORVOROFeedback : MonoBehaviour
{
    public void sendFeedback(Func<string> buildBody, Action<bool> onDone)
    {
        string body = buildBody == null ? string.Empty : buildBody();
        TORVORO game = TORVORO.instance();
        string header = "To: " + (game == null ? string.Empty : game.email) + "<br>"
            + "Subject: " + (game == null ? string.Empty : game.gameName) + " feedback<br><br>";
        bool sent = false;
        this.onStart(() =>
        {
            sent = TORVORODataRequestUtils.post("feedback", header + body);
        }, () =>
        {
            TORVOROBaseAbstract.i("Feedback sent: " + sent);
            if (onDone != null)
            {
                onDone(sent);
            }
        });
    }
}
