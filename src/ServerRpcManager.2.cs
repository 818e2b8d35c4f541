/*
 * Server-side RPC handlers for a networked card game built on Fusion. Clients with input authority
 * send JSON strings: an EventData whose obj field holds a JsonUtility-encoded message. The state
 * authority decodes these and applies them to Server.Instance's game state, while a few RPCs run
 * the other way, on the owning client. Registration builds each player's stats, zones and deck,
 * then maps its net id and PlayerRef to the calling object, so later handlers and server messages
 * can find that player's ServerRpcManager. Net id 99 marks the demo AI player, whose messages are
 * also routed to OnlineMultiplayerManager's demoAiPlayer, and the game starts once two players are
 * registered.
 */
using CCGKit;
using System.Security.Cryptography;
using TMPro;
using Fusion;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


using Newtonsoft.Json;
using Fusion.Sample.DedicatedServer;

using FightPlayerMessage = CCGKit.FightPlayerMessage;

public partial class ServerRpcManager : NetworkBehaviour

{
    /// <summary>
    /// Closes the current session to further joins: it sets the custom property "Maxplayers" to 1
    /// and marks the session neither open nor visible, so it no longer accepts or lists new
    /// players.
    /// </summary>
    [Rpc(RpcSources.InputAuthority, RpcTargets.StateAuthority)]
    public void Rpc_UpdateAI()
    {
        Dictionary<string, SessionProperty> sesionCustomProperties = new Dictionary<string, SessionProperty>();
        sesionCustomProperties["Maxplayers"] = 1;
        CCGKit.Server.Instance.currentSession.UpdateCustomProperties(sesionCustomProperties);

        CCGKit.Server.Instance.currentSession.IsOpen = false;
        CCGKit.Server.Instance.currentSession.IsVisible = false;

        Debug.LogError("it should called  AI");
    }

    /// <summary>
    /// Whether the player of the net id is one the sender of this object's RPCs plays: its own, or
    /// the AI that the host's object registered.
    /// </summary>
    bool IsSendersPlayer(int netId) => Server.Instance.gameState.players.Find(x => x.netId == netId) is PlayerInfo player && !IsRemotePlayer(player);

    [Rpc(RpcSources.InputAuthority, RpcTargets.StateAuthority)]
    public void Rpc_OnGameEnding (int playerid, CCGKit.EndGameType type)
    {
        // A player ends the game for itself only, and wins only once the other's life is out.
        if (!IsSendersPlayer(playerid) || type == CCGKit.EndGameType.Win && Server.Instance.gameState.players.Find(x => x.netId != playerid)?.namedStats["Life"].effectiveValue > 0)
            return;
        MonoBehaviour.print("Ending the game");
        // EndGame runs as a coroutine on this object, so the ending can span several frames after
        // the RPC returns.
        StartCoroutine(Server.Instance.EndGame(playerid, type));
    }

    [Rpc(RpcSources.InputAuthority, RpcTargets.StateAuthority)]
    public void Rpc_OnCardFinishChange(string receivedata, int playerid)
    {
        // The payload is decoded twice: Newtonsoft reads the outer EventData, then JsonUtility
        // reads its obj string as the card-change message.
        CCGKit.ChangeCardFinishMessage receivedMessage = JsonUtility.FromJson<CCGKit.ChangeCardFinishMessage>(JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }).obj);

        if (!IsSendersPlayer(playerid))
            return;
        // A null card list is turned into an empty list, so SwitchCard always receives a list.
        if (receivedMessage.cradid == null)
        {
            Server.Instance.SwitchCard(new List<int>(), playerid);
        }

        else
        {
            // The ids are copied into a new list rather than handing over the message's own
            // collection.
            Server.Instance.SwitchCard(new List<int>(receivedMessage.cradid), playerid);
        }

    }

    [Rpc(RpcSources.InputAuthority, RpcTargets.StateAuthority)]
    public void Rpc_OnFightPlayer(string receivedata)
    {
        print("PLayer Attacked");
        FightPlayerMessage receivedMessage = JsonUtility.FromJson<FightPlayerMessage>(JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }).obj);
        if (!IsSendersPlayer(receivedMessage.attackingPlayerNetId))
            return;
        // With AI mode on, an attack from any player other than net id 99 is handed to the demo AI
        // player instead of being resolved here.
        if (PhotonNetworkManager.Instance.AI && receivedMessage.attackingPlayerNetId != 99)
        {// AI
            Debug.Log("AI sent -> OnFightPlayer");
            OnlineMultiplayerManager.Instance.demoAiPlayer.OnFightPlayers(receivedMessage);
        }
        else
        {
            if (receivedMessage != null)
            {
                // The attack notice goes to the current opponent and names the attacking player
                // and card.
                CCGKit.PlayerAttackedMessage playerAttackMessage = new CCGKit.PlayerAttackedMessage();
                playerAttackMessage.recipient = Server.Instance.gameState.currentOpponent.netId;
                playerAttackMessage.attackingPlayerNetId = receivedMessage.attackingPlayerNetId;
                playerAttackMessage.attackingCardInstanceId = receivedMessage.cardInstanceId;

                // With no AI player registered, the event is logged in EventlistP1 under the
                // current sequence id and delivered through the opponent's own ServerRpcManager,
                // found by net id in Objects.
                if (Server.Instance.gameState.players.Find(x => x.netId == 99) == null)
                {
                    EventData _eData = new EventData();
                    _eData.obj = JsonConvert.SerializeObject(playerAttackMessage);
                    _eData.eventcode = Server.Instance.OnPlayerAttacked;
                    _eData.eventSquenceId = GameEventManager.eventSquenceId;
                    GameEventManager.EventlistP1.Add(_eData);

                    ServerRunnerManager.Instance.Objects[Server.Instance.gameState.currentOpponent.netId].gameObject.GetComponent<ServerRpcManager>().OnPlayerAttacked(JsonConvert.SerializeObject(_eData));

                }
                else
                {
                    EventData _eData = new EventData();
                    _eData.obj = JsonConvert.SerializeObject(playerAttackMessage);
                    _eData.eventcode = Server.Instance.OnPlayerAttacked;
                    _eData.eventSquenceId = GameEventManager.eventSquenceId;
                    GameEventManager.EventlistP1.Add(_eData);

                    // With the AI present, the event is still logged, but it is delivered on this
                    // object only when the attacker is the AI itself.
                    if (playerAttackMessage.attackingPlayerNetId == 99)
                    {

                        OnPlayerAttacked(JsonConvert.SerializeObject(_eData));

                    }
                }

                if (receivedMessage != null)
                {
                    // The attack is resolved in the effect solver after the notice has been sent.
                    Server.Instance.effectSolver.FightPlayer(receivedMessage.attackingPlayerNetId, receivedMessage.cardInstanceId, true);
                }
            }

        }
    }

    /// <summary>
    /// With SourceIsServer, a call made by the host itself is treated as coming from the server.
    /// Each call registers one player, and the host's object may also register the AI.
    /// </summary>
    [Rpc(RpcSources.InputAuthority, RpcTargets.StateAuthority, HostMode = RpcHostMode.SourceIsServer)]
    public void Rpc_registerPlayer(string receivedata)
    {
        EventData _eData = new EventData();
        _eData = JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        Debug.LogError("register");



        RegisterPlayerMessage msg = JsonUtility.FromJson<RegisterPlayerMessage>(_eData.obj);
        // A net id of 99 also passes the message to the demo AI player before the common
        // registration below, which runs for every message.
        if (msg.netId == 99)
        {
            OnlineMultiplayerManager.Instance.demoAiPlayer.OnRegisterPlayers(msg);
        }
        {
            PlayerInfo player = Server.Instance.gameState.players.Find(x => x.netId == msg.netId);

            // A net id that is already registered returns at once, so repeat calls add no second
            // entry and skip the start check at the end.
            if (player != null)
                return;
            player = new PlayerInfo();
            // Ids follow the order of arrival: the first player gets 0 and the second gets 1.
            player.id = Server.Instance.gameState.players.Count;
            player.connectionId = msg.id;
            player.netId = msg.netId;
            player.nickname = msg.name;
            player.isConnected = true;
            player.isHuman = msg.isHuman;
            // The PlayerRef comes from this object's input authority, so an AI registered through
            // the host's object shares the host's PlayerRef.
            player.playerRef = GetComponent<NetworkObject>().InputAuthority;

            GameConfiguration config = GameManager.Instance.config;

            // Each configured stat becomes one fresh Stat, stored under both its id and its name,
            // so a change made through either map is visible in the other.
            foreach (DefinitionStat stat in config.playerStats)
            {
                Stat newStat = new Stat();
                newStat.name = stat.name;
                newStat.statId = stat.id;
                newStat.originalValue = stat.originalValue;
                newStat.baseValue = stat.baseValue;
                newStat.minValue = stat.minValue;
                newStat.maxValue = stat.maxValue;
                player.stats[stat.id] = newStat;
                player.namedStats[stat.name] = newStat;
            }

            // Only zones that are not shared get a per-player copy.
            List<GameZoneType> nonSharedZones = config.gameZones.FindAll(x => x.owner != ZoneOwner.Shared);

            foreach (GameZoneType zone in nonSharedZones)
            {
                RuntimeZone newZone = new RuntimeZone();
                newZone.name = zone.name;
                newZone.zoneId = zone.id;

                // A zone without a size limit gets int.MaxValue as its capacity.
                if (zone.hasMaxSize)
                    newZone.maxCards = zone.maxSize;
                else
                    newZone.maxCards = int.MaxValue;

                player.zones[zone.id] = newZone;
                player.namedZones[zone.name] = newZone;
            }

            // The config must contain a non-shared zone named "Deck", or the lookup in the
            // player's zones has nothing to find.
            int playerDeckZoneId = config.gameZones.Find(x => x.name == "Deck").id;
            RuntimeZone playerDeckZone = player.zones[playerDeckZoneId];

            foreach (int cardId in msg.deck)
            {
                RuntimeCard runtimeCard = new RuntimeCard();
                runtimeCard.cardId = cardId;
                // Instance ids come from the player's counter in order; a counter at 5 with a
                // three-card deck gives 5, 6 and 7.
                runtimeCard.instanceId = player.currentCardInstanceId++;
                runtimeCard.ownerPlayer = player;

                Card card = config.GetCard(cardId);

                // Card stats and keywords are copied per instance, so changes made during play
                // don't touch the card definition.
                foreach (Stat stat in card.stats)
                {
                    Stat newStat = new Stat();
                    newStat.statId = stat.statId;
                    newStat.name = stat.name;
                    newStat.originalValue = stat.originalValue;
                    newStat.baseValue = stat.baseValue;
                    newStat.minValue = stat.minValue;
                    newStat.maxValue = stat.maxValue;
                    runtimeCard.stats[stat.statId] = newStat;
                    runtimeCard.namedStats[stat.name] = newStat;
                }

                foreach (RuntimeKeyword keyword in card.keywords)
                {
                    RuntimeKeyword newKeyword = new RuntimeKeyword();
                    newKeyword.keywordId = keyword.keywordId;
                    newKeyword.valueId = keyword.valueId;
                    runtimeCard.keywords.Add(newKeyword);
                }

                playerDeckZone.cards.Add(runtimeCard);
            }

            if (Server.Instance.gameState.players.Find(x => x.netId == player.netId) == null)
            {
                Server.Instance.gameState.players.Add(player);
            }
            // The AI's messages go through the host player's object that registered it.
            ServerRunnerManager.Instance._playerMap[player.playerRef] = Object;
            // Objects maps the net id to this manager, so other handlers can reach the player's
            // object later.
            ServerRunnerManager.Instance.Objects[player.netId] = this;

            Debug.Log("Player with id " + player.id + " has joined the game.");
        }


        // The first registration brings the count to 1 and calls TotalCards; the second brings it
        // to 2 and starts the game.
        if (Server.Instance.gameState.players.Count == 2)
        {
            Server.Instance.StartGame();
        }
        if (Server.Instance.gameState.players.Count == 1)
        {

            MonoBehaviour.print("Player 0 id pass");
            Server.Instance.TotalCards();
        }
    }

    [Rpc(RpcSources.InputAuthority, RpcTargets.StateAuthority)]
    public void Rpc_OnStopTurn(string receivedata)
    {
        CCGKit.StopTurnMessage receivedMessage = JsonUtility.FromJson<CCGKit.StopTurnMessage>(JsonConvert.DeserializeObject<EventData>(receivedata).obj);
        // A recipient net id of 99 sends the stop to the AI player; any other value ends the turn
        // on the server.
        if (receivedMessage.recipientNetId == 99)
        {
            OnlineMultiplayerManager.Instance.demoAiPlayer.OnStopTurns(receivedMessage);
        }
        else
        {
            Server.Instance.StopTurn();
        }
    }

    [Rpc(RpcSources.InputAuthority, RpcTargets.StateAuthority)]
    public void Rpc_leaveRequest(string receivedata)
    {
        EventData _eData = new EventData();
        _eData = JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        // Only the first request while leaving is allowed flips allow_leaveRoom to false; later
        // requests find it false and skip this block.
        if (Server.Instance.allow_leaveRoom)
        {
            Server.Instance.allow_leaveRoom = false;
            _eData.eventcode = Server.Instance.leavegranted;
            _eData.IsMaster = Server.Instance.isMaster;
            _eData.eventSquenceId = GameEventManager.eventSquenceId;
        }

    }

    [Rpc(RpcSources.InputAuthority, RpcTargets.StateAuthority)]
    public void Rpc_PlayerCloths(string receivedata,int id)
    {
       // The target is the first player whose net id differs from the sender's, which is the
       // opponent in a two-player game.
       var targetPlayer = Server.Instance.gameState.players.Find(x => x.netId != id);

        // The opponent must also have an object in _playerMap; otherwise the data is dropped.
        if ((targetPlayer != null) && ServerRunnerManager.Instance._playerMap.TryGetValue(targetPlayer.playerRef, out NetworkObject opponentNetworkObjectss))
        {
            // The sender's data and id are passed to the opponent's ServerRpcManager.
            ServerRunnerManager.Instance._playerMap[targetPlayer.playerRef].gameObject.GetComponent<ServerRpcManager>().playerCloths(receivedata, id);
        }


    }

    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void Rpc_opponentCloths(string receivedata, int id)
    {
        // Runs on the owning client and hands the opponent's clothing data to the local
        // GetopponentCloths.
        GetopponentCloths.Instance.updatecloth(receivedata);
    }

    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    void Rpc_UpdateLoginToken(string loginToken)
    {
        print(">>>>> Rpc_UpdateLoginToken");
        // Runs on the owning client and stores the token the server sends for later
        // authentication.
        ClientManager.Singleton.mAuthenticationToken = loginToken;


    }

    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    private void Rpc_BackToHome()
    {
        print(">>>> Rpc_BackToHome");

        // The popup is shown only when a GameUI instance exists, so a call that arrives while none
        // is loaded does nothing.
        if (GameUI.Instance != null)
            GameUI.Instance.ShowBackToHomePopup();

    }


}
