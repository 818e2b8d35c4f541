using System;

namespace CCGKit
{
    /// <summary>
    /// Represents a payment cost using a certain resource.
    /// </summary>
    public class PayResourceCost : Cost
    {
        /// <summary>
        /// The player stat to use for the cost.
        /// </summary>
        [PlayerStatField("Player stat")]
        public int statId;

        /// <summary>
        /// The cost value.
        /// </summary>
        [IntField("Cost")]
        public int value;

        /// <summary>
        /// An event called when the value gets modified.
        /// </summary>
        public Action<int, int> onValueChanged;

        /// <summary>
        /// Returns a displayable string representing the cost.
        /// </summary>
        /// <param name="config">The game configuration.</param>
        /// <returns>The displayable string representing the cost.</returns>
        public override string GetReadableString(GameConfiguration config)
        {
            // Returns null rather than text when statId matches no configured player stat.
            var playerStat = config.playerStats.Find(x => x.id == statId);
            if (playerStat != null)
            {
                // For example, value 3 and a stat named "Mana" give "Pay 3 mana".
                return "Pay " + value + " " + playerStat.name.ToLower();
            }
            return null;
        }
    }
}
