namespace CCGKit
{
    /// <summary>
    /// Represents an effect that increases the value of a card stat.
    /// </summary>
    [CardTarget]
    public class IncreaseCardStatEffect : CardStatEffect
    {
        /// <summary>
        /// The increase value.
        /// </summary>
        [Order(4)]
        [ValueField("Value")]
        public Value value;

        /// <summary>
        /// The increase duration.
        /// </summary>
        [Order(5)]
        [IntField("Duration")]
        public int duration;

        /// <summary>
        /// Resolves the effect.
        /// </summary>
        /// <param name="state">The game state.</param>
        /// <param name="card">The target card.</param>
        public override void Resolve(GameState state, RuntimeCard card)
        {
            // The value is evaluated for the card's owner and applied as a positive modifier for
            // the given duration.
            var modifier = new Modifier(value.GetValue(state, card.ownerPlayer, card), duration);
            // statId is used directly as a key into card.stats.
            card.stats[statId].AddModifier(modifier);
        }
    }
}
