using UnityEngine;

namespace CCGKit
{
    /// <summary>
    /// Represents an effect that decreases the value of a card stat.
    /// </summary>
    [CardTarget]
    public class DecreaseCardStatEffect : CardStatEffect
    {
        /// <summary>
        /// The decrease value.
        /// </summary>
        [Order(4)]
        [ValueField("Value")]
        public Value value;

        /// <summary>
        /// The decrease duration.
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
            // The card definition is looked up only for the log lines below.
            var definition = state.config.GetCard(card.cardId);
            Debug.Log("current player name " + state.currentPlayer.nickname);

            Debug.Log("current opponent name " + state.currentOpponent.nickname);

            // A definition without Family or Kind string properties logs them as empty.
            Debug.Log("target card name " + (definition.properties.Find(x => x.name == "Family" && x is StringProperty) as StringProperty)?.value
                + (definition.properties.Find(x => x.name == "Kind" && x is StringProperty) as StringProperty)?.value);

            // The value is evaluated for the card's owner and then negated; for example, 2 becomes
            // a modifier of -2.
            var modifier = new Modifier(-value.GetValue(state, card.ownerPlayer, card), duration);

            Debug.Log("value to be dec is " + modifier.value);

            // statId is used directly as a key into card.stats.
            card.stats[statId].AddModifier(modifier);
        }
    }
}
