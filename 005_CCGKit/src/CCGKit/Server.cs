using System.Collections;
using System.Collections.Generic;
using Fusion;
using UnityEngine;

namespace CCGKit
{
    /// <summary>
    /// The host's game server: keeps the authoritative game state of the match, runs the turns and
    /// sends the results to the players through their ServerRpcManager.
    /// </summary>
    public class Server : MonoBehaviour
    {
        public static Server Instance;

        public GameState gameState = new GameState();
        public EffectSolver effectSolver;
        public SessionInfo currentSession;

        public bool isMaster = true;
        public bool candraw;
        public bool canAbility;
        public bool allow_leaveRoom = true;
        public int muliganCounter;

        public int OnCardMoved = 1;
        public int OnPlayerAttacked = 2;
        public int OnActivateAbility = 3;
        public int leavegranted = 4;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>Called once the first player has registered.</summary>
        public void TotalCards()
        {
        }

        /// <summary>Called once both players have registered.</summary>
        public void StartGame()
        {
        }

        public void StopTurn()
        {
        }

        public void mulligans()
        {
        }

        /// <summary>Swaps the given cards of the player's hand for others from the deck.</summary>
        public void SwitchCard(List<int> cardIds, int playerId)
        {
        }

        /// <summary>Brings the card's server copy up to date before it is moved.</summary>
        public RuntimeCard SetCardData(RuntimeCard card)
        {
            return card;
        }

        public void LeaveRoom(int playerId)
        {
        }

        public IEnumerator EndGame(int playerId, EndGameType type)
        {
            yield break;
        }
    }
}
