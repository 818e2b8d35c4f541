namespace CCGKit
{
    /// <summary>
    /// Represents an effect that makes the target player draw as many cards from the deck as
    /// there are cards in a zone.
    /// </summary>
    [PlayerTarget]
    public class DrawCardsEffectEqualToPresentInZone : PlayerEffect
    {
        /// <summary>
        /// The id of the game zone.
        /// </summary>
        [GameZoneField("Zone")]
        [Order(1)]
        public int zoneId;

        /// <summary>
        /// Resolves the effect.
        /// </summary>
        /// <param name="state">The game state as it is now.</param>
        /// <param name="player">The target player.</param>
        public override void Resolve(GameState state, PlayerInfo player)
        {
            var zone = player.zones[zoneId];
            // For example, three cards on the board draw three cards.
            DrawCardsEffect.Draw(player, zone.cards.Count);
        }
    }
}
