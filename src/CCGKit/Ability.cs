namespace CCGKit
{
    /// <summary>
    /// An ability of a card: an effect and whom it targets.
    /// </summary>
    public abstract class Ability
    {
        public string name;

        public Effect effect;

        public Target target;
    }
}
