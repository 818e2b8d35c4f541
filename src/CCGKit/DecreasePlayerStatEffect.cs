namespace CCGKit
{
    /// <summary>
    /// Represents an effect that decreases a player stat.
    /// </summary>
    [PlayerTarget]
    public class DecreasePlayerStatEffect : PlayerEffect
    {
        /// <summary>
        /// The id of the stat to modify.
        /// </summary>
        [PlayerStatField("Player stat")]
        [Order(1)]
        public int statId;

        /// <summary>
        /// The decrease value.
        /// </summary>
        [ValueField("Value")]
        [Order(2)]
        public Value value;

        /// <summary>
        /// The decrease duration.
        /// </summary>
        [IntField("Duration")]
        [Order(3)]
        public int duration;

        /// <summary>
        /// Resolves the effect.
        /// </summary>
        /// <param name="state">The game state.</param>
        /// <param name="player">The target player.</param>
        public override void Resolve(GameState state, PlayerInfo player)
        {
            // No card is passed when evaluating the value. The result is negated, so 3 becomes -3.
            var modifier = new Modifier(-value.GetValue(state, player, null), duration);
            // statId is used directly as a key into player.stats.
            player.stats[statId].AddModifier(modifier);
        }
    }
}
