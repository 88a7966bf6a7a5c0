/// <summary>
/// Gateway connection state, ordered so that a later stage compares greater; VERSION_ERROR and
/// above are failures that end the connection.
/// </summary>
public enum GWLoginState
{
    CONNECT_NONE,
    CONNECT_PENDING,
    LOGIN_PENDING,
    LOGIN_OK,
    VERSION_ERROR,
}
