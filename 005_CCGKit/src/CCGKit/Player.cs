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
    }
}
