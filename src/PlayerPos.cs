/// <summary>
/// A player's field position: goalkeeper, forward, midfielder, defender.
/// </summary>
public enum PlayerPos
{
    GK = 0,
    F = 1,
    M = 2,
    D = 3,
}
