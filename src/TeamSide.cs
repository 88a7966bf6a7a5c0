/// <summary>
/// A team's side; the values are the team ids the match server sends (0 home, 1 away).
/// </summary>
public enum TeamSide
{
    Home = 0,
    Away = 1,
}
