namespace SoccerMatch
{
    /// <summary>
    /// Zone of the pitch the ball is in, seen from the acting team, numbered like
    /// AudioCondition.ActivePostion; AudienceBg's start value -1 is none of them.
    /// </summary>
    public enum actionResultPos
    {
        TYPE_FRONT = 1,
        TYPE_MIDDLE = 2,
        TYPE_BACK = 3,
        TYPE_OPPOSITE_PENALTY = 4,
        TYPE_SELF_PENALTY = 5,
        TYPE_OPPOSITE_GOAL = 6,
        TYPE_SELF_GOAL = 7,
    }
}
