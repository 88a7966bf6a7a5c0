namespace Game
{
    /// <summary>
    /// Which camera set the match camera manager is driving.
    /// </summary>
    public enum MatchCameraStatus
    {
        None,
        Playing,
        Goal,
        Replay,
    }
}
