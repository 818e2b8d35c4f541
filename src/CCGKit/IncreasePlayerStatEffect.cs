namespace CCGKit
{
    /// <summary>
    /// Represents an effect that increases a player stat.
    /// </summary>
    [PlayerTarget]
    public class IncreasePlayerStatEffect : PlayerEffect
    {
        /// <summary>
        /// The id of the stat to modify.
        /// </summary>
        [Order(1)]
        [PlayerStatField("Player stat")]
        public int statId;

        /// <summary>
        /// The increase value.
        /// </summary>
        [Order(2)]
        [ValueField("Value")]
        public Value value;

        /// <summary>
        /// The increase duration.
        /// </summary>
        [Order(3)]
        [IntField("Duration")]
        public int duration;

        /// <summary>
        /// Resolves the effect.
        /// </summary>
        /// <param name="state">The game state.</param>
        /// <param name="player">The target player.</param>
        public override void Resolve(GameState state, PlayerInfo player)
        {
            // No card is passed when evaluating the value; the result is applied unchanged as a
            // positive modifier.
            var modifier = new Modifier(value.GetValue(state, player, null), duration);
            // statId is used directly as a key into player.stats.
            player.stats[statId].AddModifier(modifier);
        }
    }
}
