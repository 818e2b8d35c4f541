namespace CCGKit
{
    /// <summary>
    /// The amount of an effect.
    /// </summary>
    public class Value
    {
        [IntField("Value")]
        public int constant;

        /// <summary>
        /// The amount for the given player and card; a fixed amount here.
        /// </summary>
        public virtual int GetValue(GameState state, PlayerInfo player, RuntimeCard card)
        {
            return constant;
        }
    }
}
