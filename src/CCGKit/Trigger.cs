namespace CCGKit
{
    /// <summary>
    /// When a triggered ability resolves. zoneId is the zone the trigger is about.
    /// </summary>
    public abstract class Trigger
    {
        [GameZoneField("Zone")]
        public int zoneId;
    }
}
