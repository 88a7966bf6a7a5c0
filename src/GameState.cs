/// <summary>
/// Where the client is: GameLogin before the login screen has been reached, Login on the login
/// and lobby screens, Match inside a match scene.
/// </summary>
public enum GameState
{
    GameLogin,
    Login,
    Match,
}
