namespace CCGKit
{
    /// <summary>
    /// Represents an effect.
    /// </summary>
    public abstract class Effect
    {
        /// <summary>
        /// Returns a value indicating whether the targets are available or not.
        /// </summary>
        /// <param name="state">The game state.</param>
        /// <param name="sourceCard">The source card.</param>
        /// <param name="target">The targets.</param>
        /// <returns>A value indicating whether the targets are available or not.</returns>
        public virtual bool AreTargetsAvailable(GameState state, RuntimeCard sourceCard, Target target)
        {
            // By default targets always count as available; subclasses narrow this.
            return true;
        }
    }
}
