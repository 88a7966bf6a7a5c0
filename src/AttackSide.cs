/// <summary>
/// The goal a team attacks: Right is the far goal (growing z), Left the near one.
/// </summary>
public enum AttackSide
{
    Left,
    Right,
}
