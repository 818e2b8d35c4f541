/// <summary>
/// Whose side a card is on.
/// </summary>
public enum CardOwner
{
    Player,
    Opponent
}
