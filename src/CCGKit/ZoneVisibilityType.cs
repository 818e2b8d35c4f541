namespace CCGKit
{
    /// <summary>
    /// How much of a zone a player sees.
    /// </summary>
    public enum ZoneVisibilityType
    {
        Full,
        Partial,
        None
    }
}
