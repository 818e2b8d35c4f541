namespace CCGKit
{
    /// <summary>
    /// Represents a card stat.
    /// </summary>
    public class CardStat : DefinitionStat
    {
        /// <summary>
        /// Counts separately from PlayerStat, so ids are unique only among card stats.
        /// </summary>
        public static int currentId;
        public CardStat() : base(currentId++)
        {
        }
    }
}
