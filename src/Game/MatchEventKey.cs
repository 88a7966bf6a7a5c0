/*
 * Names the match events, from match start and end through player actions, goals and replays to
 * camera cues.
 */
namespace Game
{
    /// <summary>
    /// Match events that MatchEventDispatcher carries between game code, cameras, UI and audio.
    /// </summary>
    public enum MatchEventKey
    {
        /// <summary>
        /// Members have no explicit values, so each takes its place from 0 (StartMatch 0, Goal 23);
        /// adding one mid-list renumbers every later key.
        /// </summary>
        StartMatch,
        MiddleMatch,
        EndMatch,
        NewPlayer,
        AIManaged,
        OwnerChange,
        AnimationChange,
        ActTip,
        Disturb,
        Pass,
        Shoot,
        ShootStart,
        StrengthStart,
        CurvedShoot,
        SlidingTackle,
        SkillDribble,
        Dash,
        Boost,
        KeepBalance,
        SpeedBuff,
        ShortOfEnergy,
        ShowLongPassPoint,
        ShowThroughPassPoint,
        Goal,
        Goal_UI_Finish,
        Cut_Finish,
        Replay,
        Replay_Finish,
        Camera_KickOff,
        Camera_Dribble,
        Camera_Action,
    }
}
