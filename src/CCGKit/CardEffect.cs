/*
 * Decides whether a card-targeting effect has at least one valid target. AreTargetsAvailable
 * gathers candidate cards by target kind, drops those whose card type differs from cardTypeId,
 * then drops those failing any of the target's conditions, and reports whether any remain.
 * gameZoneId picks which zone of each player is searched.
 */
using System.Collections.Generic;

namespace CCGKit
{
    /// <summary>
    /// Represents an effect targeting a card.
    /// </summary>
    public abstract class CardEffect : CardBaseEffect
    {
        /// <summary>
        /// The id of the game zone containing the cards to target.
        /// </summary>
        [Order(1)]
        [GameZoneField("Zone")]
        public int gameZoneId;

        /// <summary>
        /// The id of the card type.
        /// </summary>
        [Order(2)]
        [CardTypeField("Card type")]
        public int cardTypeId;

        /// <summary>
        ///  Returns a value indicating whether the targets are available or not.
        /// </summary>
        /// <param name="state">The game state.</param>
        /// <param name="sourceCard">The card that triggers the effect.</param>
        /// <param name="target">The targets.</param>
        /// <returns>A value indicating whether the targets are available or not.</returns>
        public override bool AreTargetsAvailable(GameState state, RuntimeCard sourceCard, Target target)
        {
            var cards = new List<RuntimeCard>();

            // Sides come from state.currentPlayer and state.currentOpponent, not from the source
            // card's owner.
            switch (target.GetTarget())
            {
                case EffectTarget.ThisCard:
                    {
                        // ThisCard still passes through the type and condition filters below, so a
                        // source card of another type gives false.
                        cards.Add(sourceCard);
                        break;
                    }
                case EffectTarget.PlayerCard:
                case EffectTarget.RandomPlayerCard:
                case EffectTarget.AllPlayerCards:
                    {
                        // The current player's zone is skipped when its card list is null.
                        if (state.currentPlayer.zones[gameZoneId].cards != null)
                        {
                            foreach (var card in state.currentPlayer.zones[gameZoneId].cards)
                            {
                                cards.Add(card);
                            }
                        }
                        break;
                    }
                case EffectTarget.OpponentCard:
                case EffectTarget.RandomOpponentCard:
                case EffectTarget.AllOpponentCards:
                    {
                        foreach (var card in state.currentOpponent.zones[gameZoneId].cards)
                        {
                            cards.Add(card);
                        }
                        break;
                    }
                // These gather the current player's cards first, then the opponent's.
                case EffectTarget.TargetCard:
                case EffectTarget.RandomCard:
                case EffectTarget.AllCards:
                    {
                        foreach (var card in state.currentPlayer.zones[gameZoneId].cards)
                        {
                            cards.Add(card);
                        }
                        foreach (var card in state.currentOpponent.zones[gameZoneId].cards)
                        {
                            cards.Add(card);
                        }
                        break;
                    }
                // Targets that may be a player return true at once, with no type or condition
                // check.
                case EffectTarget.PlayerOrPlayerCreature:
                case EffectTarget.OpponentOrOpponentCreature:
                case EffectTarget.AnyPlayerOrCreature:
                    {
                        return true;
                    }
                // Any other target kind has no candidates.
                default:
                    {
                        return false;
                    }
            }

            // For example, a zone of three cards with two of the wanted type keeps two; if one
            // then fails a condition, one remains and the result is true.
            cards.RemoveAll(x => x.cardType.id != cardTypeId);

            // A card stays only if every condition holds; the first false one ends the loop. An
            // empty conditions list keeps all cards, and target must be a CardTargetBase once any
            // candidate remains.
            cards.RemoveAll(x =>
            {
                var conditionsFulfilled = true;

                foreach (var condition in (target as CardTargetBase).conditions)
                {
                    if (!condition.IsTrue(x))
                    {
                        conditionsFulfilled = false;
                        break;
                    }
                }
                return !conditionsFulfilled;
            });

            return cards.Count > 0;
        }
    }
}
