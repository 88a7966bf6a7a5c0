namespace SoccerMatch
{
    /// <summary>
    /// How the ball holder touched the ball, for commentary.
    /// </summary>
    public enum WithBallSubType
    {
        SHOOT_FOOT,
        SHOOT_HEAD,
        STOPBALL_FOOT,
        STOPBALL_CHEST,
        SLIDINGTACKLE,
    }
}
