/// <summary>
/// The card series a deck is built from.
/// </summary>
public enum CardSerie
{
    MIXDECK
}
