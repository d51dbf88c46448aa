using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

/// <summary>
/// Requests to the game's data server, TORVOROConst.serverPath, each within serverTimeOut ms and with
/// serverLogin/serverPswd (HTTP basic) when set. Every call blocks: callers run it on a worker thread.
/// With no server set the game runs offline.
/// </summary>
public static class TORVORODataRequestUtils
{
    /// <summary>
    /// Runs synchronously (on a worker thread) and sets TORVOROConst.isInternetConnection.
    /// </summary>
    public static void checkInternetConnection()
    {
        TORVOROConst.isChecking = true;
        if (string.IsNullOrEmpty(TORVOROConst.serverPath))
        {
            TORVOROBaseAbstract.i("No data server set: running offline");
            TORVOROConst.isInternetConnection = false;
        }
        else
        {
            TORVOROConst.isInternetConnection = send(HttpMethod.Get, string.Empty, null) != null;
            TORVOROBaseAbstract.i("Data server " + TORVOROConst.serverPath + (TORVOROConst.isInternetConnection ? " answers" : " does not answer: running offline"));
        }
        TORVOROConst.isChecking = false;
    }

    /// <summary>
    /// The file as served, or null when the server lacks it or does not answer.
    /// </summary>
    public static byte[] download(string fileName)
    {
        return send(HttpMethod.Get, Uri.EscapeDataString(fileName), null);
    }

    /// <summary>
    /// True when the server took the text.
    /// </summary>
    public static bool post(string path, string text)
    {
        return send(HttpMethod.Post, path, new StringContent(text, Encoding.UTF8, "text/html")) != null;
    }

    private static byte[] send(HttpMethod method, string path, HttpContent content)
    {
        string url = TORVOROConst.serverPath.TrimEnd('/') + "/" + path;
        try
        {
            using (HttpClient client = new HttpClient())
            using (HttpRequestMessage request = new HttpRequestMessage(method, url))
            {
                client.Timeout = TimeSpan.FromMilliseconds(TORVOROConst.serverTimeOut);
                request.Content = content;
                if (!string.IsNullOrEmpty(TORVOROConst.serverLogin))
                {
                    string pair = TORVOROConst.serverLogin + ":" + TORVOROConst.serverPswd;
                    request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(pair)));
                }
                using (HttpResponseMessage response = client.Send(request))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        TORVOROBaseAbstract.w(method + " " + url + ": " + (int)response.StatusCode);
                        return null;
                    }
                    return response.Content.ReadAsByteArrayAsync().Result;
                }
            }
        }
        catch (Exception e)
        {
            TORVOROBaseAbstract.w(method + " " + url + " failed: " + e.Message);
            return null;
        }
    }
}
