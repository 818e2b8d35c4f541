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
            
        }
    }
}
