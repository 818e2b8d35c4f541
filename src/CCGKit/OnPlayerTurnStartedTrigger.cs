namespace CCGKit
{
    /// <summary>
    /// Fires when the card's owner starts a turn while the card is in the zone zoneId.
    /// </summary>
    public class OnPlayerTurnStartedTrigger : Trigger
    {
    }
}
