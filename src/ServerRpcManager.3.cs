/*
 * Receives the game events that the server pushes to this client through Fusion RPCs, and passes
 * two client requests back to the server. Each server-to-client RPC carries a JSON EventData whose
 * obj field is turned back into text and parsed into a CCGKit message. The turn RPCs decompress
 * their string first. Messages are routed by net id: 99 sends them to the shared AI player object,
 * and any other id sends them to the first human player, with PhotonNetworkManager's AI flag
 * deciding whether the AI also hears them. The flags isWinShoing, iscalledOnce and Muligan make
 * repeated end-game, match-socket and mulligan calls do nothing while set, and Rpc_OnStartGame
 * stops the countdown coroutine that Rpc_Startcountdown starts.
 */
using UnityEngine;
using CCGKit;
using Newtonsoft.Json;
using Fusion;
using Fusion.Sample.DedicatedServer;
using DG.Tweening;
using TMPro;
using System.IO;
using System.Linq;

public partial class ServerRpcManager : NetworkBehaviour
{
    /// <summary>
    /// In AI mode, a move by anyone other than the AI is handed only to the AI player. The human
    /// view then gets the AI's own moves, or every move when there is no AI. Example: in AI mode,
    /// playerNetId 3 goes to demoAiPlayer and returns, while playerNetId 99 reaches
    /// AllMainDemoHumanPlayer[0].
    /// </summary>
    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void Rpc_OnCardMoved(string receivedata)
    {
        Debug.Log("Is this called for local player?");
        // The payload is parsed twice. Newtonsoft reads the EventData envelope and ignores nulls,
        // then its obj is written back to JSON text, and Unity's JsonUtility fills the concrete
        // message, so message fields must be ones JsonUtility can map.
        CardMovedMessage cardMovedMessage = JsonUtility.FromJson<CardMovedMessage>(JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }).obj.ToString());

        if (PhotonNetworkManager.Instance.AI && cardMovedMessage.playerNetId!=99)
        {
            Debug.Log("AI Sent OnCardMoved");
            OnlineMultiplayerManager.Instance.demoAiPlayer.OnCardMoved(cardMovedMessage);
            return;
        }

        // Only the first entry of AllMainDemoHumanPlayer is treated as the local human.
        DemoHumanPlayer _player = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0];
        if (_player != null)
        {
            Debug.LogError("Card Moving ");
            _player.OnCardMoved(cardMovedMessage);
        }
    }


    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void Rpc_OnCreatureAttacked(string receivedata)
    {
        CreatureAttackedMessage cardAttackedMessage = JsonUtility.FromJson<CreatureAttackedMessage>(JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }).obj.ToString());
        Debug.Log(" Attacked Damage=" + cardAttackedMessage.attackedamage);
        Debug.Log(" Attacking Damage=" + cardAttackedMessage.attackingdamage);
        // There is no return here, unlike the card-move handler. In AI mode, an attack by a non-AI
        // player reaches both the AI and the human player, while an attack by net id 99 reaches
        // only the human.
        if (PhotonNetworkManager.Instance.AI && cardAttackedMessage.attackingPlayerNetId!=99)
        {
            Debug.Log("AI Sent -> OnCreatureAttacked");
            OnlineMultiplayerManager.Instance.demoAiPlayer.OnCreatureAttacked(cardAttackedMessage);
        }

        OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].OnCreatureAttacked(cardAttackedMessage);
    }

    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void Rpc_OnEndGames(string receivedata)
    {
        // The flag is set before any work, so a repeated end-game message is ignored while it
        // stays true. The popup is closed and the turn timer stopped before the result coroutine
        // starts.
        if (!isWinShoing)
        {
            isWinShoing = true;
            FindObjectOfType<BaseScene>().ClosePopup();
            if (GameUI.Instance.timer != null)
            {
                // The handle is cleared after stopping, so later null checks see no running timer.
                StopCoroutine(GameUI.Instance.timer);
                GameUI.Instance.timer = null;
            }
            CCGKit.EndGameMessage endGameMessage = JsonUtility.FromJson<CCGKit.EndGameMessage>(JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }).obj.ToString());
            StartCoroutine(DemoHumanPlayer.Instance.onEndGames(endGameMessage));
        }
    }

    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void Rpc_OnOpponentDrewCards(string receivedata)
    {
        CCGKit.OpponentDrewCardsMessage opponentDrewCardsMessage = JsonUtility.FromJson<CCGKit.OpponentDrewCardsMessage>(JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }).obj.ToString());
        // recipientNetId 99 marks the computer opponent; such draws go only to the AI player.
        if (opponentDrewCardsMessage.recipientNetId == 99)
        {
            OnlineMultiplayerManager.Instance.demoAiPlayer.OnOpponentDrewCards(opponentDrewCardsMessage);
            return;
        }


        OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].OnOpponentDrewCards(opponentDrewCardsMessage);
    }

    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void Rpc_OnPlayerDrewCard(string receivedata)
    {
        CCGKit.PlayerDrewCardsMessage playerDrewCardsMessage = JsonUtility.FromJson<CCGKit.PlayerDrewCardsMessage>(JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }).obj.ToString());

        // A draw by the AI goes only to the AI player. Any other draw is animated by a coroutine
        // started on this component, so it runs only as long as this behaviour stays active.
        if (playerDrewCardsMessage.playerNetId == 99)
        {
            OnlineMultiplayerManager.Instance.demoAiPlayer.OnPlayerDrewCards(playerDrewCardsMessage);
            return;
        }

        DemoHumanPlayer _player = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0];
        StartCoroutine(_player.OnPlayerDrewCard(playerDrewCardsMessage));
    }

    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void Rpc_OnPlayerAttacked(string receivedata)
    {
        CCGKit.PlayerAttackedMessage playerAttackedMessage = JsonUtility.FromJson<CCGKit.PlayerAttackedMessage>(JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }).obj.ToString());

        // This uses the same routing as card moves. In AI mode, an attack from a non-AI player
        // goes only to the AI and returns early.
        if (PhotonNetworkManager.Instance.AI && playerAttackedMessage.attackingPlayerNetId!=99)
        {
            Debug.Log("AI sent -> OnPPlayerAttacked");
            OnlineMultiplayerManager.Instance.demoAiPlayer.OnPlayerAttacked(playerAttackedMessage);
            return;
        }
        DemoHumanPlayer _player = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0];
        if (_player != null)
        {
            _player.OnPlayerAttacked(playerAttackedMessage);
        }
      
    }

    //called from client
    [Rpc(RpcSources.InputAuthority, RpcTargets.StateAuthority)]
    public void Rpc_OnCardSelected(string receivedata)
    {
        // This runs on the server. It takes the first player whose PlayerRef differs from the
        // sender's input authority, which is the opponent, and forwards the raw string to that
        // player's own ServerRpcManager. If there is no such player, or the player is missing from
        // _playerMap, the selection is dropped.
        PlayerInfo playerInRoom = Server.Instance.gameState.players.Find((x => x.playerRef != this.Object.InputAuthority));

        if (playerInRoom != null && ServerRunnerManager.Instance._playerMap.TryGetValue(playerInRoom.playerRef, out var networkObject))
        {
            ServerRunnerManager.Instance._playerMap[playerInRoom.playerRef].gameObject.GetComponent<ServerRpcManager>().CardSelected(receivedata);
        }

    }

   
    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void Rpc_OnEndTurn(string receivedata)
    {
        // End-turn data arrives compressed, so it is decompressed once, and the same text is both
        // parsed here and passed raw to the AI.
        string decompressedData = StringCompressor.DecompressString(receivedata);
        CCGKit.EndTurnMessage endTurnMessage = JsonUtility.FromJson<CCGKit.EndTurnMessage>(JsonConvert.DeserializeObject<EventData>(decompressedData, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }).obj.ToString());

        if (endTurnMessage.recipientNetId == 99) {
            OnlineMultiplayerManager.Instance.demoAiPlayer.OnEndTurn(endTurnMessage);
            return;
        }
        DemoHumanPlayer _player = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0];
        if (_player != null)
        {
            _player.OnEndTurn(endTurnMessage);
        }
        // In AI mode, the AI also receives every end turn meant for the human, as the decompressed
        // string, so it can parse the string itself.
        if (PhotonNetworkManager.Instance.AI)
        {
            OnlineMultiplayerManager.Instance.demoAiPlayer.OnEndTurns(decompressedData);
        }
    }


    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void Rpc_OnStartGame(string receivedata)
    {
        Debug.Log("RPC StartGame received");
        // Unlike the other handlers, this one reads the start message entirely with Newtonsoft,
        // and the authentication token it carries replaces the client's current one.
        EventData eventData = JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        Debug.LogError("==> Rpc_OnStartGame data received");
        CCGKit.StartGameMessage startGameMessage = JsonConvert.DeserializeObject<CCGKit.StartGameMessage>(eventData.obj.ToString());
      ClientManager.Singleton.mAuthenticationToken = startGameMessage.m_AuthenticationToken;
        bool mIsPrivateMatch = false;
        if (OnlineMultiplayerManager.mode==OnlineMultiplayerManager.GameMode.PRIVATE) {
            mIsPrivateMatch = true;
        }
        // startgame false marks the first, pre-mulligan message. The match socket event is emitted
        // with true for the AI recipient, only once because of iscalledOnce, and with false for a
        // human recipient only when no AI is in play.
        if (!startGameMessage.startgame)
        {
            if (startGameMessage.recipientNetId == 99)
            {
                if (!iscalledOnce)
                {
                    iscalledOnce=true;
                   
                    SocketHandler.Instance.EmitMatchSocketEvent(true, -1, mIsPrivateMatch);
                }
            }
            else
            {
                if(!PhotonNetworkManager.Instance.AI)
                {
                    SocketHandler.Instance.EmitMatchSocketEvent(false, -1, mIsPrivateMatch);
                }
            }
        }



        // Outside AI mode, a message for net id 99 falls through and is handled as the human's.
        if (PhotonNetworkManager.Instance.AI && startGameMessage.recipientNetId == 99)
        {
            OnlineMultiplayerManager.Instance.demoAiPlayer.OnStartGame(startGameMessage);
            return;
        }
      
        // The real start stops the pre-game countdown, which Rpc_Startcountdown also ran as a
        // coroutine of this component.
        if (startGameMessage.startgame && GameUI.Instance.countdown != null)
        {
            StopCoroutine(GameUI.Instance.countdown);
            GameUI.Instance.countdown = null;
        }
        Debug.LogError("Start Game");
       
        StartCoroutine(DemoHumanPlayer.Instance.startGame(startGameMessage));
        MuliganController muligan = GameUI.Instance.mulliganpannel.GetComponent<MuliganController>();
        // The startGame coroutine is already queued before either branch runs. In the
        // first-message branch, playerIndex selects the local nickname: an index of 1 gives
        // nicknames[1] for the player and nicknames[0] for the opponent.
        if (!startGameMessage.startgame)
        {
            // The first message names both players for the VS screen, gives the mulligan both
            // decks as the server sent them and sends the local player's saved outfit to a human
            // opponent (the AI keeps its own look).
            SplashTossController.Singleton.GetPlayersInfo(startGameMessage.nicknames[startGameMessage.playerIndex], startGameMessage.nicknames[1 - startGameMessage.playerIndex], startGameMessage.IsFirstTurn, 0);
            // Each deck arrives as card ids, and each id becomes a fresh RuntimeCard in a new zone
            // keyed by that player's net id, with the local player first.
            foreach (var (netId, deck) in new[] { (startGameMessage.player.netId, startGameMessage.playerDeck), (startGameMessage.opponent.netId, startGameMessage.opponentDeck) })
                muligan.GetZone(netId, new RuntimeZone { cards = deck.Select(id => new RuntimeCard { cardId = id }).ToList() }, GameManager.Instance.config);
            // The saved outfit file is read only if it exists, and only in a match against a
            // human.
            string outfit = Application.persistentDataPath + "/SavingCharacterDataClass.json";
            if (!PhotonNetworkManager.Instance.AI && File.Exists(outfit))
                opponentCloths(File.ReadAllText(outfit));
        }
        // The real start closes the mulligan: once its cards were dealt (the mulligan event), the
        // marked ones are swapped in its view as well.
        else if (GameEventManager.EventlistP1.Exists(x => x.eventcode == OnlineMultiplayerManager.Instance.mulligan))
            muligan.SwitchCard();
        else
            muligan.RpcClosePanel();
    }


    
    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void Rpc_OnStartTurns(string receivedata)
    {
        string decompressedData = StringCompressor.DecompressString(receivedata);

        CCGKit.StartTurnMessage startTrunMessage = JsonUtility.FromJson<CCGKit.StartTurnMessage>(JsonConvert.DeserializeObject<EventData>(decompressedData, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }).obj.ToString());

        if (startTrunMessage.recipientNetId == 99)
        {
            OnlineMultiplayerManager.Instance.demoAiPlayer.OnStartTurn(startTrunMessage);
            return;
        }

        // The previous timer is stopped before the new turn is applied, so it does not keep
        // running into this turn.
        if (GameUI.Instance.timer != null)
        {
            StopCoroutine(GameUI.Instance.timer);
            GameUI.Instance.timer = null;
        }

        Debug.LogError("start turn");
        DemoHumanPlayer _player = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0];
        if (_player != null)
        {
            _player.OnStartTurn(startTrunMessage);
        }
        if (PhotonNetworkManager.Instance.AI)
        {
            // In AI mode, the AI hears every turn start meant for the human as well, as the raw
            // decompressed string.
            OnlineMultiplayerManager.Instance.demoAiPlayer.GetComponent<DemoAIPlayer>().OnStartTurns(decompressedData);
        }
        // When the local player is active, creatures whose card state says unplayable are locked.
        // This loop only lowers the flag, so a creature that is already unplayable stays that way.
        if (startTrunMessage.isRecipientTheActivePlayer)
        {
            Debug.Log("Turn Started for the Player");
            foreach (BoardCreature boardCreature in _player.playerBoardCards)
            {
                Debug.Log("Card=" + boardCreature + "Playable=" + boardCreature.card.cardDisadvantageStates.isPlayable);
                if (boardCreature.card.cardDisadvantageStates.isPlayable == false)
                {
                    boardCreature.isPlayable = false;
                }
            }
        }
        // The recipient's net id is recorded as the current turn's owner for ItemsGenerator. Turn
        // starts meant for the AI returned earlier and never reach this line.
        ItemsGenerator.instance.currentPlayerTurnID = startTrunMessage.recipientNetId;
    }

    [Rpc(RpcSources.InputAuthority, RpcTargets.StateAuthority)]
    public void Rpc_Muligan()
    {
        // Muligan lets one mulligan request through. It is cleared before the server's mulligans()
        // runs, so further calls do nothing until it is set again.
        if (Muligan)
        {
            Muligan = false;
            CCGKit.Server.Instance.mulligans();
        }
    }
    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void Rpc_Startcountdown()
    {
        // The coroutine handle is kept in GameUI so Rpc_OnStartGame can stop the countdown when
        // the real start arrives. Without a GameUI instance nothing starts, but the message is
        // still printed.
        if(GameUI.Instance)
        GameUI.Instance.countdown =  StartCoroutine( GameUI.Instance.GameCoutDownStart());
        print("Start Game count down");
   }
}
