/// <summary>
/// The league names the server uses.
/// </summary>
public enum GameLeaguesNames
{
    Trial,
    Bronze,
    Silver,
    Gold,
    Pink,
    Diamond
}
