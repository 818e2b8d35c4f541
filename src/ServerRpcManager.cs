/*
 * Carries a card match between each player's client and the host over Photon Fusion. The send
 * methods check that this peer holds the needed authority and forward their data to an RPC.
 * Client-side methods need input authority and target the state authority (the host), while
 * host-side methods need state authority. The host's RPC handlers unpack EventData JSON, drop
 * messages for a player the sender does not control, update Server.Instance.gameState, and queue
 * the result in GameEventManager.EventlistP1. The result is then relayed through the opponent's
 * ServerRpcManager from ServerRunnerManager.Objects, or through this object when the AI (netId 99)
 * plays. Spawned registers the local player, and Start asks the host to refresh the session
 * properties.
 */
using CCGKit;
using Fusion;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static OnlineMultiplayerManager;
using static ServerRpcManager;

public partial class ServerRpcManager : NetworkBehaviour
{
    public DemoAIPlayer demoAiPlayer;
    /// <summary>
    /// Discount taken off the next paid cost in Rpc_OnMoveCard, which resets it to 0 after every
    /// payment except for the card named "Metal 6".
    /// </summary>
    int subtractManaPhoton = 0;

    [SerializeField, Networked] private PlayerRef _playerReference { get; set; }
    public StartGameMessage startgameMessage;
    bool isWinShoing = false;
    public override void Spawned()
    {
        // Only the client that owns this object registers and wires the local human and AI players
        // to it, so that their actions go out through this object.
        if (Object.HasInputAuthority)
        {
            DemoHumanPlayer.Instance.manager = this;
            // The AI player exists only in some matches, so both the manager and its AI are
            // null-checked before being wired.
            if (OnlineMultiplayerManager.Instance != null && OnlineMultiplayerManager.Instance.demoAiPlayer != null)
            {
                OnlineMultiplayerManager.Instance.demoAiPlayer.manager = this;
            }
            // The local player joins the match with its default deck, as the AI does, under its
            // network object's id.
            register(JsonConvert.SerializeObject(new EventData { obj = JsonUtility.ToJson(new RegisterPlayerMessage
            {
                netId = (int)Object.Id.Raw, name = PlayerPrefs.GetString("player_name"), isHuman = true,
                deck = GameManager.Instance.defaultDeck.cards.SelectMany(x => Enumerable.Repeat(x.id, x.amount)).ToArray()
            }), eventSquenceId = GameEventManager.eventSquenceId }));
        }
    }

    bool iscalledOnce = false;

    private void Start()
    {
        // Runs on every peer, but updatecard acts only on the owning client.
        updatecard();
    }

    public void updatecard()
    {
        if(HasInputAuthority)
        {
            if(OnlineMultiplayerManager.Instance)
            {
                Debug.LogError("it should called");
                // The league is sent empty, so the host writes an empty "League" session property.
                var currentLeague = "";
           
                Rpc_updatemaxcard(currentLeague);
            }
        }
    }

    /// <summary>
    /// Same guards as updatecard, then asks the host to update the AI through Rpc_UpdateAI.
    /// </summary>
    public void updateAI()
    {
        if (HasInputAuthority)
        {
            if (OnlineMultiplayerManager.Instance)
            {
                Debug.LogError("it should called");
              
                Rpc_UpdateAI( );
            }
        }
    }

    public void SurrenderGame(int playerId)
    {
        // Object is null once the network object is gone, so it is checked before
        // HasInputAuthority is read.
        if(Object != null)
        {
            if (Object.HasInputAuthority)
            {
                print("Surrendering " + playerId);
                // The host ends the match for playerId only if IsSendersPlayer accepts that id for
                // the sender.
                Rpc_OnSurrender(playerId);
            }
            else
            {
                Debug.LogError("Fail to Surrender");
            }
        }
        else
        {
            Debug.LogError("Fail to Surrender -> network obj destroyed");
        }
    }

    private int muliganCounter = 0;

    #region REGION SEND RPC
    /// <summary>
    /// Most methods in this region log an error and send nothing when this peer lacks the authority
    /// they check; candraw and canAbility return silently instead.
    /// </summary>
    public void GameEnding(int playerId,EndGameType type)
    {
        if (Object.HasInputAuthority)
        {
            Rpc_OnGameEnding(playerId, type);
        }
        else
        {
            Debug.LogError("fail GameEnding");
        }

    }
    public void OnSelectCard(string obj)
    {

        if (Object.HasInputAuthority)
        {
            Rpc_OnCardSelected(obj);
        }
        else
        {
            Debug.LogError("fail to select card");
        }
    }
    public void OnMoveCard(string obj)
    {
        if (Object.HasInputAuthority)
        {
            Rpc_OnMoveCard(obj);
        }
        else
        {
            Debug.LogError("Fail OnMoveCard");
        }
    }
    public void OnFightCreatur(string obj)
    {
        if (Object.HasInputAuthority)
        {
            Rpc_OnFightCreature(obj);
        }
        else
        {
            Debug.LogError("Fail OnFightCreatur");
        }
    }
    public void OnCardFinishChange(string obj, int playerId)
    {
        if (Object.HasInputAuthority)
        {
            Rpc_OnCardFinishChange(obj,playerId);
        }
        else
        {
            Debug.LogError("Fail OnCardFinishChange");
        }
    }
    public void OnFightPlayer(string obj)
    {
        if (Object.HasInputAuthority)
        {
            Rpc_OnFightPlayer(obj);
        }
        else
        {
            Debug.LogError("Fail OnFightPlayer");
        }
    }

    public void OnStopTurn(string obj)
    {
        if (Object.HasInputAuthority)
        {
            Rpc_OnStopTurn(obj);
        }
        else
        {
            Debug.LogError("Fail OnStopTurn");
        }
    }

    /// <summary>
    /// Sends the outfit data with the netId of the first entry in AllMainDemoHumanPlayer, not with
    /// a caller-chosen id.
    /// </summary>
    public void opponentCloths(string receivedata) // User to Server
    {


        print("Calling RPC");
        if (Object.HasInputAuthority)
        {
            print("RPC Call opponent cloths") ;
            Rpc_PlayerCloths(receivedata,OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].playernetId);
        }
        else
        {
            Debug.LogError("Fail to call opponentCloths");
        }
    }

    /// <summary>
    /// Host-side direction of the outfit exchange, where the caller picks the target player id.
    /// </summary>
    public void playerCloths(string receivedata, int id) // Server to User
    {
        
        print("Calling RPC");
        if (Object.HasStateAuthority)
        {
            print("RPC Call opponent cloths");
            Rpc_opponentCloths(receivedata,id);
        }
        else
        {
            Debug.LogError("Fail to call playerCloths");
        }
    }

    public void leaveRequest(string obj)
    {
        if (Object.HasInputAuthority)
        {
            Rpc_leaveRequest(obj);
        }
        else
        {
            Debug.LogError("leaveRequest fail");
        }
    }
    /// <summary>
    /// Called from Spawned with a RegisterPlayerMessage wrapped in EventData.
    /// </summary>
    public void register(string obj)
    {

        if (Object.HasInputAuthority)
        {
            Rpc_registerPlayer(obj);
        }
        else
        {
            Debug.LogError("Register error");
        }
    }
    public void StartGame(string obj)
    {
        if (Object.HasStateAuthority)
        {
            Rpc_OnStartGame(obj);
        }
        else
        {
            Debug.LogError("Start Game Fail");
        }
    }
    /// <summary>
    /// Tells the host that drawing is allowed again; Rpc_OnFightCreature clears the flag when an
    /// attack is made.
    /// </summary>
    public void candraw()
    {
        if(Object.HasInputAuthority)
        {
            Rpc_candraw();
        }
    }

    public void canAbility()
    {
        if (Object.HasInputAuthority)
        {
            Rpc_canAbility();
        }
    }
    public void Startmuligan()
    {
        if (Object.HasInputAuthority)
        {
            Rpc_Muligan();
        }
        else
        {
            Debug.LogError("Startmuligan Fail");
        }
    }

    public void CardSelected(string obj)
    {
        if (Object.HasStateAuthority)
        {
            Rpc_OnSelectCards(obj);
        }
        else
        {
            Debug.LogError("Fail to select Card");
        }
    }
    /// <summary>
    /// After announcing the countdown, the host zeroes the server's mulligan counter, so the count
    /// starts fresh for the new countdown.
    /// </summary>
    public void Startcountdown()
    {
        if (Object.HasStateAuthority)
        {
            Rpc_Startcountdown();
            CCGKit.Server.Instance.muliganCounter = 0;
        }
        else
        {
            Debug.LogError("Fail to select Card");
        }
    }
    public void EndGame(string obj)
    {
        if (Object.HasStateAuthority)
        {
            Rpc_OnEndGames(obj);
        }
        else
        {
            Debug.LogError("Fail to end game");
        }
    }

    public void StartTurn(string obj)
    {
        if (Object.HasStateAuthority)
        {
            Rpc_OnStartTurns(obj);
        }
        else
        {
            Debug.LogError("Fail to Start Turn");
        }

    }
    public void EndTurn(string obj)
    {
        if (Object.HasStateAuthority)
        {
            Rpc_OnEndTurn(obj);
        }
        else
        {
            Debug.LogError("Fail to End Turn");
        }
    }

    public void OnPlayerAttacked(string obj)
    {
        if (Object.HasStateAuthority)
        {
            Rpc_OnPlayerAttacked(obj);
        }
        else
        {
            Debug.LogError("Fail OnPlayerAttacked");
        }
    }
    public void OnCreatureAttacke(string obj)
    {
        if (Object.HasStateAuthority)
        {
            Rpc_OnCreatureAttacked(obj);
        }
        else
        {
            Debug.LogError("Fail OnCreatureAttacke");
        }
    }

    public void oncardmove(string obj)
    {
        if (Object.HasStateAuthority)
        {
            Rpc_OnCardMoved(obj);
        }
        else
        {
            Debug.LogError("Fail oncardmove");
        }
    }

    public void OnPlayerDrewCard(string obj)
    {
        if (Object.HasStateAuthority)
        {
            Rpc_OnPlayerDrewCard(obj);
        }
        else
        {
            Debug.LogError("Fail OnPlayerDrewCard");
        }
    }
    public void OnOpponentDrewCard(string obj)
    {
        if (Object.HasStateAuthority)
        {
            Rpc_OnOpponentDrewCards(obj);
        }
        else
        {
            Debug.LogError("Fail OnOpponentDrewCard");
        }
    }

    #endregion

    #region RPC
    /// <summary>
    /// Runs on the host when a player moves a card between zones, for example when playing it from
    /// hand to board.
    /// </summary>
    [Rpc(sources: RpcSources.InputAuthority, targets: RpcTargets.StateAuthority)]
    public void Rpc_OnMoveCard(string receivedata)
    {
        Debug.Log("................................................Creature Attack ServerRpcManager");
        // The envelope is read with Newtonsoft, where null JSON values leave members at their
        // defaults, and its obj payload is JSON again, read with Unity's JsonUtility.
        EventData NetMsg = JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        });
        MoveCardMessage msg = JsonUtility.FromJson<MoveCardMessage>(NetMsg.obj.ToString());
        // Moves for a player id that IsSendersPlayer does not accept for the sender are dropped
        // before any state changes.
        if (!IsSendersPlayer(msg.playerNetId))
            return;
        // The AI's move is also handed to the AI player before the host applies it.
        if(msg.playerNetId == 99)
        {
            OnlineMultiplayerManager.Instance.demoAiPlayer.OnMoveCards(msg);
        }
        PlayerInfo player = Server.Instance.gameState.players.Find(x => x.netId == msg.playerNetId);
        // Zones are indexed by the zone ids in the message, and the card is found by instance id
        // in the origin zone.
        RuntimeZone originZone = player.zones[msg.originZoneId];
        RuntimeZone destinationZone = player.zones[msg.destinationZoneId];
        RuntimeCard card = originZone.cards.Find(x => x.instanceId == msg.cardInstanceId);
        Card cardDefinition = GameManager.Instance.config.GetCard(msg.cardid);

        // Only a PayResourceCost charges a player stat; a card without one moves for free.
        Cost costConf =  cardDefinition.costs.Find((x) => x is PayResourceCost);
        if(costConf != null)
        {
            var cost  = costConf as PayResourceCost;

            if (cardDefinition.name == "Metal 6")
            {
                // This card pays 2 less than its cost: a cost of 5 takes 3 from the stat.
                player.stats[cost.statId].baseValue -= cost.value-2;
            }
            else
            {
                // The conditional binds before -=, so the discounted cost is paid but never less
                // than 0: a cost of 4 with a discount of 1 takes 3, and with a discount of 6 it
                // takes 0.
                player.stats[cost.statId].baseValue -= cost.value - subtractManaPhoton >= 0? cost.value - subtractManaPhoton:0;
                subtractManaPhoton = 0;
            }
        }

        // The card is refreshed from the server's card data before effectSolver moves it by zone
        // names, with a fresh list of the targets.
        card = Server.Instance.SetCardData(card);
        Server.Instance.effectSolver.MoveCard(player.netId, card, originZone.name, destinationZone.name, new List<int>(msg.targetInfo));
        Debug.Log("OnMoveCardBoardZone=" + player.namedZones["Board"].cards.Count);

        // The confirmation carries the zone ids of the runtime zones and the same target info that
        // was received.
        CardMovedMessage moveCardBackToServer = new CardMovedMessage();
        moveCardBackToServer.playerNetId = msg.playerNetId;
        moveCardBackToServer.card = (msg.card);
        moveCardBackToServer.originZoneId = originZone.zoneId;
        moveCardBackToServer.destinationZoneId = destinationZone.zoneId;
        moveCardBackToServer.targetInfo = msg.targetInfo;
        // Tagged with the server's OnCardMoved event code and the current sequence id, then kept
        // in the host's event list.
        EventData NetMsg2 = new EventData { obj = JsonConvert.SerializeObject(moveCardBackToServer), eventcode = Server.Instance.OnCardMoved, eventSquenceId = GameEventManager.eventSquenceId };
        GameEventManager.EventlistP1.Add(NetMsg2);

        // With no AI in the match, the move goes to the opponent's manager, and TryGetValue skips
        // the relay if the opponent's object is not registered. In an AI match only the AI's own
        // moves are relayed, through this object.
        if (Server.Instance.gameState.players.Find((x) => x.netId == 99) == null)
        {
            ServerRpcManager serverPlayer;
            if (ServerRunnerManager.Instance.Objects.TryGetValue(Server.Instance.gameState.currentOpponent.netId, out serverPlayer))
            {
                serverPlayer.gameObject.GetComponent<ServerRpcManager>().oncardmove(JsonConvert.SerializeObject(NetMsg2));
            }
        }
        else if (msg.playerNetId == 99)
        {
            oncardmove(JsonConvert.SerializeObject(NetMsg2));
        }

        // Enter-battle abilities fire after the move has been relayed, against
        // gameState.currentOpponent.
        if (card.creatureAbilities != null)
        {
            Debug.Log("Card Ability on Move Card=" + card.creatureAbilities.CardName);
            Debug.Log("Card Ability Time to Use==" + card.creatureAbilities.timeToUseAbilties);
            if (card.creatureAbilities.timeToUseAbilties == TimeToUseAbilties.OnEnterBattleZone || card.creatureAbilities.timeToUseAbilties == TimeToUseAbilties.OnEnterBattleZoneAndOnStartTurn)
            {
                Debug.Log("OnEnterBattleZone Card Ability Invoked");
                PlayerInfo opp = Server.Instance.gameState.currentOpponent;
                card.creatureAbilities.CardAbilityInvoke(card, player, null, opp);
            }
        }
    }

    /// <summary>
    /// Runs on the host when a player's board creature attacks one on the other player's board.
    /// </summary>
    [Rpc(sources: RpcSources.InputAuthority, targets: RpcTargets.StateAuthority)]
    public void Rpc_OnFightCreature(string receivedata)
    {
        print("creature attacked");
        EventData NetMsg = JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        });

        FightCreatureMessage fightCreatureMessage = JsonUtility.FromJson<FightCreatureMessage>(NetMsg.obj);


        // A message that fails to parse, or that names an attacker id the sender does not control,
        // is ignored.
        if (fightCreatureMessage != null && IsSendersPlayer(fightCreatureMessage.attackingPlayerNetId))
        {
            // Drawing stays blocked after an attack until a client sends Rpc_candraw.
            Server.Instance.candraw = false;
            // The attacker is looked up on the attacking player's board and the target on the
            // board of the first player with a different netId.
            RuntimeCard attackingCard = Server.Instance.gameState.players.Find(x => x.netId == fightCreatureMessage.attackingPlayerNetId).namedZones["Board"].cards.Find(x => x.instanceId == fightCreatureMessage.attackingCardInstanceId);
            RuntimeCard attackedCard = Server.Instance.gameState.players.Find(x => x.netId != fightCreatureMessage.attackingPlayerNetId).namedZones["Board"].cards.Find(x => x.instanceId == fightCreatureMessage.attackedCardInstanceId);
            if (attackedCard.cardAdvantageStates != null || attackedCard.cardDisadvantageStates != null)
            {
                // The fight is refused if the attacker's disadvantage states or the target's
                // advantage states mark the card as not playable.
                if (!attackingCard.cardDisadvantageStates.isPlayable || !attackedCard.cardAdvantageStates.isPlayable)
                {
                    Debug.Log("Invalid Message: Card cannot be played.");
                    return;
                }
            }

            // The attacker's abilities for attacking (OnAttack, OnStartTurnAndOnattack,
            // AttackandDefence) run first, against the target.
            if (attackingCard.creatureAbilities != null)
            {
                for (int i = 0; i < attackingCard.creatureAbilities.IDAbilities.Count; i++)
                {

                    IDAbility idAbility = attackingCard.creatureAbilities.IDAbilities[i];
                    if (idAbility.timeToUseAbilties == TimeToUseAbilties.OnAttack || idAbility.timeToUseAbilties == TimeToUseAbilties.OnStartTurnAndOnattack || idAbility.timeToUseAbilties == TimeToUseAbilties.AttackandDefence)
                    {
                        idAbility.ParseAbilityID(attackingCard, attackedCard);

                    }

                }
            }
            // Then every card on the attacker's board, including the attacker, runs its
            // SupportCard abilities against the target, from front to back.
            for (int j = 0; j < attackingCard.ownerPlayer.namedZones["Board"].cards.Count; j++)
            {
                RuntimeCard boardCard = attackingCard.ownerPlayer.namedZones["Board"].cards[j];
                if (boardCard.creatureAbilities != null)
                {
                    for (int i = 0; i < boardCard.creatureAbilities.IDAbilities.Count; i++)
                    {

                        IDAbility idAbility = boardCard.creatureAbilities.IDAbilities[i];
                        Debug.Log("Time to use CA=" + boardCard.creatureAbilities.timeToUseAbilties);
                        if (idAbility.timeToUseAbilties == TimeToUseAbilties.SupportCard)
                        {
                            Debug.Log("Support Card Invoked");
                            idAbility.ParseAbilityID(boardCard, attackedCard);
                        }

                    }
                }
            }

            // The target's onDefence and AttackandDefence abilities answer against the attacker.
            if (attackedCard.creatureAbilities != null)
            {
                for (int i = 0; i < attackedCard.creatureAbilities.IDAbilities.Count; i++)
                {

                    IDAbility idAbility = attackedCard.creatureAbilities.IDAbilities[i];
                    if (idAbility.timeToUseAbilties == TimeToUseAbilties.onDefence || idAbility.timeToUseAbilties == TimeToUseAbilties.AttackandDefence)
                    {
                        Debug.Log("Card=" + attackedCard.creatureAbilities.CardName + "On Defence Ability Invoked");
                        idAbility.ParseAbilityID(attackedCard, attackingCard);

                    }

                }
            }
            // Walking back to front keeps the index valid if an ability removes the current card
            // from the board.
            for (int j = attackedCard.ownerPlayer.namedZones["Board"].cards.Count - 1; j >= 0; j--)
            {
                RuntimeCard boardCard = attackedCard.ownerPlayer.namedZones["Board"].cards[j];
                if (boardCard.creatureAbilities != null)
                {
                    for (int i = 0; i < boardCard.creatureAbilities.IDAbilities.Count; i++)
                    {

                        IDAbility idAbility = boardCard.creatureAbilities.IDAbilities[i];
                        if (idAbility.timeToUseAbilties == TimeToUseAbilties.SupportCard)
                        {
                            Debug.Log("Support Card Used");
                            idAbility.ParseAbilityID(boardCard, attackingCard);
                        }

                    }
                }

            }
            // A target in the Fascinating state deals 1 damage to its allies through DamageAllies
            // before the fight.
            if (attackedCard.cardDisadvantageStates.disadvantageStatesList.Contains(CardDisadvantageState.Fascinating))
            {
                attackedCard.cardDisadvantageStates.DamageAllies(attackedCard, 1);
            }

            if (attackingCard != null && attackedCard != null)
            {

                // The fight is settled only after all abilities have changed the stats, so the
                // attack and life values in the message show their results.
                Server.Instance.effectSolver.FightCreature(fightCreatureMessage.attackingPlayerNetId, attackingCard, attackedCard);
                // The players are told of the fight, the attack each creature dealt and the life it has left.
                CreatureAttackedMessage creatureAttackedMsg = new CreatureAttackedMessage { attackingPlayerNetId = fightCreatureMessage.attackingPlayerNetId, attackingCardInstanceId = attackingCard.instanceId, attackedCardInstanceId = attackedCard.instanceId, attackingdamage = attackingCard.namedStats["Attack"].effectiveValue, attackedamage = attackedCard.namedStats["Attack"].effectiveValue };
                (creatureAttackedMsg.attackingLife, creatureAttackedMsg.attackedLife) = (attackingCard.namedStats["Life"].baseValue, attackedCard.namedStats["Life"].baseValue);
                // The report goes out after a 0.2 second delay.
                StartCoroutine(DelayCallAttack(new EventData { obj = JsonUtility.ToJson(creatureAttackedMsg), eventSquenceId = GameEventManager.eventSquenceId }, creatureAttackedMsg));



            }
        }
    }

    [Rpc(sources: RpcSources.InputAuthority, targets: RpcTargets.StateAuthority)]
    public void Rpc_candraw()
    {

        Server.Instance.candraw = true;

    }

    [Rpc(sources: RpcSources.InputAuthority, targets: RpcTargets.StateAuthority)]
    public void Rpc_canAbility()
    {

        Server.Instance.canAbility = true;

    }

    [Rpc(sources: RpcSources.InputAuthority, targets: RpcTargets.StateAuthority)]
    public void Rpc_AbilityDone()
    {
    }
    /// <summary>
    /// Queues the fight report and relays it: in a match with no AI it goes to both the current
    /// opponent's and the current player's managers, and in an AI match it goes only through this
    /// object.
    /// </summary>
    IEnumerator DelayCallAttack(EventData NetMsg, CreatureAttackedMessage creatureAttackedMsg)
    {
        print("......................................................delay call attack");
        yield return new WaitForSeconds(0.2f);
        GameEventManager.EventlistP1.Add(NetMsg);

        if (Server.Instance.gameState.players.Find((x) => x.netId == 99) == null)
        {
            ServerRunnerManager.Instance.Objects[Server.Instance.gameState.currentOpponent.netId].gameObject.GetComponent<ServerRpcManager>().OnCreatureAttacke(JsonConvert.SerializeObject(NetMsg));
            ServerRunnerManager.Instance.Objects[Server.Instance.gameState.currentPlayer.netId].gameObject.GetComponent<ServerRpcManager>().OnCreatureAttacke(JsonConvert.SerializeObject(NetMsg));
        }
        else
        {

            OnCreatureAttacke(JsonConvert.SerializeObject(NetMsg));
        }
    }

    /// <summary>
    /// Runs on the host, which removes the player from the room only if IsSendersPlayer accepts
    /// that id for the sender.
    /// </summary>
    [Rpc(sources: RpcSources.InputAuthority, targets: RpcTargets.StateAuthority)]
    public void Rpc_OnSurrender(int playerid)
    {
        print("Surrrender the Game");

        if (IsSendersPlayer(playerid))
            Server.Instance.LeaveRoom(playerid);

    }

    /// <summary>
    /// Runs on the host and writes the league and this build's server type into the session's
    /// custom properties.
    /// </summary>
    [Rpc(sources: RpcSources.InputAuthority, targets: RpcTargets.StateAuthority)]
    public void Rpc_updatemaxcard(string currentLeague)
    {
       

        var tempDict = new Dictionary<string, SessionProperty>();
        print("currentLeague :" + currentLeague);
        tempDict["League"] = currentLeague;
        tempDict["Server"] = Fusion.Sample.DedicatedServer.ClientManager.StaticServerType.ToString();
        Server.Instance.currentSession.UpdateCustomProperties(tempDict);

        Debug.LogError("it should called");
    }
    #endregion
}
