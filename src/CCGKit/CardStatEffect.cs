namespace CCGKit
{
    /// <summary>
    /// Represents an effect acting on a card stat.
    /// </summary>
    public abstract class CardStatEffect : CardEffect
    {
        /// <summary>
        /// The id of the stat to modify.
        /// </summary>
        [Order(3)]
        [CardStatField("Card stat")]
        public int statId;
    }
}
