/// <summary>
/// Requests to the game's data server, TORVOROConst.serverPath. This build carries no network
/// transport and no server is set, so no request is ever made: the game is told it is offline and
/// downloads find nothing, which keeps the bundled data and translations in use.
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
        }
        else
        {
            TORVOROBaseAbstract.w("No network transport in this build, " + TORVOROConst.serverPath + " not asked: running offline");
        }
        TORVOROConst.isInternetConnection = false;
        TORVOROConst.isChecking = false;
    }
}
