namespace CCGKit
{
    /// <summary>
    /// Fires when the card enters the zone zoneId of its owner, such as the board when it is
    /// played.
    /// </summary>
    public class OnCardEnteredZoneTrigger : Trigger
    {
    }
}
