namespace CCGKit
{
    /// <summary>
    /// Represents a player stat.
    /// </summary>
    public class PlayerStat : DefinitionStat
    {
        /// <summary>
        /// Counts separately from CardStat, so ids are unique only among player stats.
        /// </summary>
        public static int currentId;

        public PlayerStat() : base(currentId++)
        {
        }
    }
}
