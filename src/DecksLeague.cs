/// <summary>
/// The league a deck is built for; Trial is the default.
/// </summary>
public enum DecksLeague
{
    Trial,
    Bronze,
    Silver,
    Gold,
    Pink,
    Diamond
}
