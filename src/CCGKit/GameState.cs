using System.Collections.Generic;

namespace CCGKit
{
    /// <summary>
    /// The state of a game: its players, whose turn it is, and the configuration it is played with.
    /// </summary>
    public class GameState
    {
        GameConfiguration _config;

        /// <summary>
        /// The game manager's configuration unless one is set.
        /// </summary>
        public GameConfiguration config
        {
            get
            {
                return _config ?? GameManager.Instance.config;
            }
            set
            {
                _config = value;
            }
        }

        public List<PlayerInfo> players = new List<PlayerInfo>();

        public PlayerInfo currentPlayer;

        public PlayerInfo currentOpponent;
    }
}
