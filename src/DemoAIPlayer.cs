using System.Collections;
using System.Linq;
using CCGKit;
using UnityEngine;

/// <summary>
/// The computer opponent (netId 99). It receives the match messages addressed to it and plays its
/// own turns through the same ServerRpcManager as the human. It runs on the host, so it reads the
/// game server's state of the match directly; the notices of what it sees there need no handling.
/// </summary>
public class DemoAIPlayer : Player
{
    /// <summary>Seconds between the AI's actions.</summary>
    public float thinkTime = 1f;

    protected virtual void Awake()
    {
        isHuman = false;
        playernetId = 99;
        if (OnlineMultiplayerManager.Instance != null)
        {
            OnlineMultiplayerManager.Instance.demoAiPlayer = this;
        }
    }

    /// <summary>Joins the match with the player's deck, under the chosen AI's name.</summary>
    void Start()
    {
        if (manager == null) manager = FindObjectOfType<ServerRpcManager>();
        var deck = GameManager.Instance.defaultDeck;
        if (manager == null || deck == null) return;
        var ai = OnlineMultiplayerManager.Instance != null ? OnlineMultiplayerManager.Instance.currentAI : null;
        manager.register(Envelope(new RegisterPlayerMessage
        {
            netId = playernetId, name = ai != null ? ai.Name : "AI", isHuman = false,
            deck = deck.cards.SelectMany(x => Enumerable.Repeat(x.id, x.amount)).ToArray()
        }));
    }

    public void OnRegisterPlayers(RegisterPlayerMessage msg)
    {
    }

    public void OnStartGame(StartGameMessage msg)
    {
    }

    public void OnStartTurn(StartTurnMessage msg)
    {
        isActivePlayer = msg.isRecipientTheActivePlayer;
        if (isActivePlayer) StartCoroutine(PlayTurn());
    }

    public void OnStartTurns(string data)
    {
    }

    /// <summary>The AI's turn is over: it stops acting.</summary>
    public void OnEndTurn(EndTurnMessage msg)
    {
        isActivePlayer = false;
        StopAllCoroutines();
    }

    public void OnEndTurns(string data)
    {
    }

    /// <summary>The AI ends its turn on the server.</summary>
    public void OnStopTurns(StopTurnMessage msg)
    {
        Server.Instance.StopTurn();
    }

    public void OnMoveCards(MoveCardMessage msg)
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

    /// <summary>A creature of the human hit the AI: the AI loses life on the server.</summary>
    public void OnFightPlayers(FightPlayerMessage msg)
    {
        Server.Instance.effectSolver.FightPlayer(msg.attackingPlayerNetId, msg.cardInstanceId, true);
    }

    public void OnPlayerDrewCards(PlayerDrewCardsMessage msg)
    {
    }

    public void OnOpponentDrewCards(OpponentDrewCardsMessage msg)
    {
    }

    public void OnCardSelected(CardSelectedMessage msg)
    {
    }

    /// <summary>
    /// One turn: plays each creature of its hand it can pay for while the board has room, attacks
    /// with each creature that was on the board at the turn's start (the human's first creature
    /// while there is one, else the human where the game type allows), then ends the turn.
    /// </summary>
    IEnumerator PlayTurn()
    {
        var players = Server.Instance.gameState.players;
        var me = players.Find(x => x.netId == playernetId);
        var human = players.Find(x => x != me);
        var ready = me.namedZones["Board"].cards.ToList();
        yield return new WaitForSeconds(thinkTime);
        foreach (var card in me.namedZones["Hand"].cards.ToList())
        {
            var cost = GameManager.Instance.config.GetCard(card.cardId).costs.Find(x => x is PayResourceCost) as PayResourceCost;
            var board = me.namedZones["Board"];
            if (card.cardType.name != "Creature" || board.numCards >= board.maxCards || (cost != null && me.stats[cost.statId].effectiveValue < cost.value))
                continue;
            manager.OnMoveCard(Envelope(new MoveCardMessage
            {
                playerNetId = playernetId, cardid = card.cardId, cardInstanceId = card.instanceId, originZoneId = me.namedZones["Hand"].zoneId,
                destinationZoneId = board.zoneId, targetInfo = new int[0], card = NetworkingUtils.GetNetCard(card)
            }));
            yield return new WaitForSeconds(thinkTime);
        }
        foreach (var card in ready.Where(x => me.namedZones["Board"].cards.Contains(x)))
        {
            var target = human.namedZones["Board"].cards.FirstOrDefault(x => x.cardType.name == "Creature");
            if (target != null)
                manager.OnFightCreatur(Envelope(new FightCreatureMessage { attackingPlayerNetId = playernetId, attackingCardInstanceId = card.instanceId, attackedCardInstanceId = target.instanceId }));
            else if (CanAttackPlayer(human))
                manager.OnFightPlayer(Envelope(new FightPlayerMessage { attackingPlayerNetId = playernetId, cardInstanceId = card.instanceId }));
            yield return new WaitForSeconds(thinkTime);
        }
        manager.OnStopTurn(Envelope(new StopTurnMessage { recipientNetId = playernetId }));
    }
}
