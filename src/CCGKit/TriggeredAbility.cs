namespace CCGKit
{
    /// <summary>
    /// An ability that the effect solver resolves when its trigger happens.
    /// </summary>
    public class TriggeredAbility : Ability
    {
        public Trigger trigger;
    }
}
