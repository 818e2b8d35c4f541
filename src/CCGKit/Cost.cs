namespace CCGKit
{
    /// <summary>
    /// Represents the cost of a card.
    /// </summary>
    public class Cost
    {
        /// <summary>
        /// Returns a displayable string representing the cost.
        /// </summary>
        /// <param name="config">The game configuration.</param>
        /// <returns>The displayable string representing the cost.</returns>
        public virtual string GetReadableString(GameConfiguration config)
        {
            // Placeholder text; subclasses override this with a real description.
            return "Card cost";
        }
    }
}
