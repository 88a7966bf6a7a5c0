namespace SoccerMatch
{
    /// <summary>
    /// Actions of a player without the ball, for match sounds.
    /// </summary>
    public enum NoBallSubType
    {
        DASH,
        FIGHT,
        SLIDINGTACKLE,
    }
}
