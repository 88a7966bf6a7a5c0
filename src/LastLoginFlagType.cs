/// <summary>
/// The login server's flag for the last session: 0 for a plain login, 1 when a match is still
/// running and the client should reconnect to it.
/// </summary>
public enum LastLoginFlagType
{
    ReLogin = 0,
    NeedConnectAgain = 1,
}
