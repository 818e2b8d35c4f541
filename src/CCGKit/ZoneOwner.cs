namespace CCGKit
{
    /// <summary>
    /// Whether each player has a zone of a type, or the players share one.
    /// </summary>
    public enum ZoneOwner
    {
        Player,
        Shared
    }
}
