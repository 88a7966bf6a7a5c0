namespace Game
{
    /// <summary>
    /// Phase of a match; Init until the first kick-off.
    /// </summary>
    public enum MatchStatus
    {
        Init,
        KickOff,
        Playing,
        OutMatch,
        Stop,
    }
}
