namespace CCGKit
{
    /// <summary>
    /// Represents a basic card effect. In practice you would use CardEffect instead.
    /// </summary>
    public abstract class CardBaseEffect : Effect
    {
        /// <summary>
        /// Resolves the effect.
        /// </summary>
        /// <param name="state">The game state.</param>
        /// <param name="card">The target card.</param>
        public virtual void Resolve(GameState state, RuntimeCard card)
        {
        }
    }
}
