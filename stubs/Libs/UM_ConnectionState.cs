// Stand-in for UM_ConnectionState (Stan's Ultimate Mobile plugin, not rebuilt): the sign-in connection
// states of the game services.
public enum UM_ConnectionState
{
    CONNECTING,
    CONNECTED,
    DISCONNECTED
}
