namespace CCGKit
{
    /// <summary>
    /// How a game ended for the player it is reported for.
    /// </summary>
    public enum EndGameType
    {
        Win,
        Loss
    }
}
