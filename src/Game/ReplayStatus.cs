namespace Game
{
    /// <summary>
    /// What the replayer does each frame: record, hold, or play back.
    /// </summary>
    public enum ReplayStatus
    {
        Recording,
        Pause,
        Playing,
    }
}
