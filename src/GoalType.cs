/// <summary>
/// How a goal stands for the scorer's team, which picks the celebration.
/// </summary>
public enum GoalType
{
    First,
    Draw,
    Behind,
    Win,
    Win3,
    OwnGoal,
}
