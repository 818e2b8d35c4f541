using System.Collections;
using System.Collections.Generic;
using CCGKit;
using UnityEngine;

/// <summary>
/// The local human player of a match: receives the match messages from the server and keeps the
/// hand and board views in step with them.
/// </summary>
public class DemoHumanPlayer : Player
{
    public static DemoHumanPlayer Instance;

    public GameUI gameUI;
    public bool isInteractionPaused;
    public int leftMoveAbilties;
    public Stat manaStat;

    public GameObject creatureCardViewPrefab;
    public GameObject opponentCardPrefab;

    public List<CardView> playerHandCards = new List<CardView>();
    public List<GameObject> opponentHandCards = new List<GameObject>();
    public List<BoardCreature> playerBoardCards = new List<BoardCreature>();
    public List<BoardCreature> opponentBoardCards = new List<BoardCreature>();

    public RuntimeZone boardZone;
    public RuntimeZone opponentBoardZone;

    bool gameStarted;

    protected virtual void Awake()
    {
        isHuman = true;
        Instance = this;
        gameUI = FindObjectOfType<GameUI>();
        if (OnlineMultiplayerManager.Instance != null && !OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer.Contains(this))
        {
            OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer.Add(this);
        }
    }

    public bool IsGameStarted()
    {
        return gameStarted;
    }

    public IEnumerator startGame(StartGameMessage msg)
    {
        gameStarted = true;
        yield break;
    }

    public void OnStartTurn(StartTurnMessage msg)
    {
        isActivePlayer = msg.isRecipientTheActivePlayer;
    }

    public void OnEndTurn(EndTurnMessage msg)
    {
        isActivePlayer = false;
    }

    public IEnumerator OnPlayerDrewCard(PlayerDrewCardsMessage msg)
    {
        yield break;
    }

    public void OnOpponentDrewCards(OpponentDrewCardsMessage msg)
    {
    }

    public void OnCardMoved(CardMovedMessage msg)
    {
    }

    public void OnCreatureAttacked(CreatureAttackedMessage msg)
    {
    }

    public void OnPlayerAttacked(PlayerAttackedMessage msg)
    {
    }

    public void OnCardSelected(CardSelectedMessage msg)
    {
    }

    public IEnumerator onEndGames(EndGameMessage msg)
    {
        gameStarted = false;
        yield break;
    }

    public void StopTurn()
    {
    }

    public void ChangeCard(int[] instanceIds)
    {
    }

    public void DanCardMove(NetCard netCard, PlayerInfo targetPlayer, DemoHumanPlayer localPlayer)
    {
    }

    public void DestroyCardPreview()
    {
    }

    /// <summary>Whether a spell card may be played now.</summary>
    public bool returnAvalibility(RuntimeCard card)
    {
        return true;
    }

    /// <summary>Whether the local board has room for one more card.</summary>
    public bool ReturnZoneCount()
    {
        RuntimeZone board;
        if (!playerInfo.namedZones.TryGetValue("Board", out board))
            return false;
        return board.cards.Count < board.maxCards;
    }

    public void waitfor(float seconds)
    {
    }

    public void CallingfromIronBoomrang()
    {
    }

    public void NewArrangmentPlayer(BoardCreature removed)
    {
        playerBoardCards.Remove(removed);
    }

    public void NewArrangmentOpponent(BoardCreature removed)
    {
        opponentBoardCards.Remove(removed);
    }

    public void RearrangeHand()
    {
    }

    public void RearrangeOpponentHand()
    {
    }

    public void RearrangeBottomBoard()
    {
    }

    public void RearrangeTopBoard()
    {
    }
}
