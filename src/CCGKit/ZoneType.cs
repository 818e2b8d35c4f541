namespace CCGKit
{
    /// <summary>
    /// Static zones (deck, hand) send card ids only; dynamic zones (board) send cards with their
    /// stats.
    /// </summary>
    public enum ZoneType
    {
        Static,
        Dynamic
    }
}
