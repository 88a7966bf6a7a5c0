/// <summary>
/// Transport a surveyed message came over.
/// </summary>
public enum NetSurveyItemType
{
    Http,
    Tcp,
    Udp,
}
