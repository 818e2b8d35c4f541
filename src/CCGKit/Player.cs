using Newtonsoft.Json;
using UnityEngine;

namespace CCGKit
{
    /// <summary>
    /// A participant of a match on this machine: the local human or the AI. Holds what both kinds
    /// know about the game, filled in by the match messages.
    /// </summary>
    public class Player : MonoBehaviour
    {
        public bool isHuman;
        public bool isActivePlayer;
        public int playernetId;
        public ServerRpcManager manager;
        public GameState gameState = new GameState();
        public PlayerInfo playerInfo = new PlayerInfo();
        public PlayerInfo opponentInfo = new PlayerInfo();
        public EffectSolver effectSolver;

        /// <summary>A match message as the ServerRpcManager calls take it: inside an EventData.</summary>
        protected static string Envelope(object msg)
        {
            return JsonConvert.SerializeObject(new EventData { obj = JsonUtility.ToJson(msg), eventSquenceId = GameEventManager.eventSquenceId });
        }

        /// <summary>
        /// Whether the attacked player may be hit, by the rule PlayerAvatar applies for the game
        /// type: always in Player1, in GameType2 while its board is empty, in GameType3 while it
        /// holds no creature, never in GameType1.
        /// </summary>
        protected static bool CanAttackPlayer(PlayerInfo attacked)
        {
            var cards = attacked.namedZones["Board"].cards;
            switch (OnlineMultiplayerManager.currentType)
            {
                case OnlineMultiplayerManager.GameType.Player1: return true;
                case OnlineMultiplayerManager.GameType.GameType2: return cards.Count <= 0;
                case OnlineMultiplayerManager.GameType.GameType3: return cards.Find(x => x.cardType.name == "Creature") == null;
                default: return false;
            }
        }
    }
}
