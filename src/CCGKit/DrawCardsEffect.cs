namespace CCGKit
{
    /// <summary>
    /// Represents an effect that makes the target player draw cards from the deck.
    /// </summary>
    [PlayerTarget]
    public class DrawCardsEffect : PlayerEffect
    {
        /// <summary>
        /// The number of cards to draw.
        /// </summary>
        [IntField("Amount")]
        [Order(1)]
        public int numCards;

        /// <summary>
        /// Resolves the effect.
        /// </summary>
        /// <param name="state">The game state as it is now.</param>
        /// <param name="player">The target player.</param>
        public override void Resolve(GameState state, PlayerInfo player)
        {
            Draw(player, numCards);
        }

        /// <summary>
        /// Moves up to numCards cards from the top of the player's deck to its hand, stopping when
        /// the deck is empty or the hand is full. The match's server also tells both players of
        /// the draw, as it does of the turn's draw.
        /// </summary>
        internal static void Draw(PlayerInfo player, int numCards)
        {
            if (Server.Instance != null && Server.Instance.gameState.players.Contains(player))
            {
                Server.Instance.DrawCardsAndTell(player, numCards);
                return;
            }
            var deck = player.namedZones["Deck"];
            var hand = player.namedZones["Hand"];
            for (var i = 0; i < numCards && deck.cards.Count > 0 && hand.cards.Count < hand.maxCards; i++)
            {
                var card = deck.cards[0];
                deck.RemoveCard(card);
                hand.AddCard(card);
            }
        }
    }
}
