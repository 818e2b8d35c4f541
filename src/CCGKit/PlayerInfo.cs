using System;
using System.Collections.Generic;
using Fusion;

namespace CCGKit
{
    /// <summary>
    /// A player in a game: who it is on the network, its stats and its zones, by id and by name.
    /// </summary>
    public class PlayerInfo
    {
        /// <summary>
        /// The player's index in the game state.
        /// </summary>
        public int id;

        public int connectionId;

        public int netId;

        public PlayerRef playerRef;

        public string nickname;

        public bool isConnected;

        public bool isHuman;

        /// <summary>
        /// The instance id the next card of this player gets.
        /// </summary>
        public int currentCardInstanceId;

        /// <summary>
        /// The number of turns this player has started.
        /// </summary>
        public int numTurn;

        /// <summary>
        /// The number of this player's cards destroyed on the board, as the board counts them.
        /// </summary>
        public int gravyardCount;

        public Dictionary<int, Stat> stats = new Dictionary<int, Stat>();

        public Dictionary<string, Stat> namedStats = new Dictionary<string, Stat>();

        public Dictionary<int, RuntimeZone> zones = new Dictionary<int, RuntimeZone>();

        public Dictionary<string, RuntimeZone> namedZones = new Dictionary<string, RuntimeZone>();

        /// <summary>
        /// Called by the effect solver when this player's turn starts.
        /// </summary>
        public Action onTurnStarted;

        /// <summary>
        /// Returns the card with the given instance id in any of the player's zones, or null.
        /// </summary>
        public RuntimeCard GetCard(int instanceId)
        {
            foreach (var zone in zones.Values)
            {
                var card = zone.cards.Find(x => x.instanceId == instanceId);
                if (card != null)
                {
                    return card;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the zone holding the card, or null.
        /// </summary>
        public RuntimeZone GetZone(RuntimeCard card)
        {
            foreach (var zone in zones.Values)
            {
                if (zone.cards.Exists(x => x.instanceId == card.instanceId))
                {
                    return zone;
                }
            }
            return null;
        }
    }
}
