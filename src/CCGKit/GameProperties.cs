using System.Collections.Generic;

namespace CCGKit
{
    /// <summary>
    /// The game-wide settings of the configuration.
    /// </summary>
    public class GameProperties
    {
        /// <summary>
        /// Seconds a turn lasts.
        /// </summary>
        public int turnDuration;

        public List<GameAction> gameStartActions = new List<GameAction>();

        public List<GameAction> turnStartActions = new List<GameAction>();

        public List<GameAction> turnEndActions = new List<GameAction>();
    }
}
