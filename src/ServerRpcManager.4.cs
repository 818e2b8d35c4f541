/*
 * Receives game events as networked RPCs and routes them to local game objects. Most
 * server-to-client calls carry a JSON envelope (EventData) whose obj field holds a second JSON
 * message. That inner message is parsed again and handed to players, the state handler, avatar and
 * UI singletons, or the VFX pipeline. The client-to-server calls shown here only log.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using CCGKit;
using Newtonsoft.Json;
using Fusion;

public partial class ServerRpcManager : NetworkBehaviour
{
    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void Rpc_OnSelectCards(string receivedata)
    {
        // The inner object is turned back into text with ToString and parsed again as the concrete
        // message. Null JSON values are ignored so that defaults are kept.
        EventData data = JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        Debug.Log("Card Selection");

        string json = data.obj.ToString();

        CardSelectedMessage selectdata = JsonConvert.DeserializeObject<CardSelectedMessage>(json, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

        // A netid of 99 routes the selection to the AI player instead of the human player.
        if(selectdata.netid==99)
        {
            OnlineMultiplayerManager.Instance.demoAiPlayer.OnCardSelected(selectdata);
        }
        else 
        {
            // Any netid other than 99 goes to slot 0 of AllMainDemoHumanPlayer. The Unity null
            // check skips delivery if that slot is missing or destroyed.
            DemoHumanPlayer humanPlayer = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0];
            if (humanPlayer)
            {
                humanPlayer.OnCardSelected(selectdata);
            }
        }

    }

    /// <summary>
    /// On the state authority this only logs, and delay is not read. The next two RPCs behave the
    /// same way.
    /// </summary>
    [Rpc(RpcSources.InputAuthority, RpcTargets.StateAuthority)]
    public void Rpc_PlayerResumeInteraction(float delay = 0f)
    {
        Debug.Log("Rpc_PlayerPlacedCard called from client");
    }

    [Rpc(RpcSources.InputAuthority, RpcTargets.StateAuthority)]
    public void Rpc_PlayerInteractionPause()
    {

        Debug.Log("Rpc_PlayerInteractionPause called from client");
    }

    [Rpc(RpcSources.InputAuthority, RpcTargets.StateAuthority)]
    public void Rpc_PlayerFullReady(float delay = 0f)
    {
        Debug.Log("Rpc_PlayerFullReady called from client");
    }

    /// <summary>
    /// Finds the first active CountPlayerConnectedTime in the scene; Rpc_GetBattleID calls this
    /// once the duel id is known.
    /// </summary>
    public void OnGetTimmer()
    {
        FindObjectOfType<CountPlayerConnectedTime>().OnMatchingTextDisplayed();
    }

    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void Rpc_RemoveStateEffect(string receivedata)
    {
        DemoHumanPlayer localPlayer = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0];

        EventData data = JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        var msg = JsonUtility.FromJson<RemoveCardStateEffect>(data.obj.ToString());

        List<BoardCreature> boardCards = new List<BoardCreature>();
        bool isLocalPlayer = false;

        // The board is chosen by comparing the target player's netId with the local player's. That
        // comparison also sets isLocalPlayer, which RemoveCardState receives.
        if (localPlayer.playerInfo.netId == msg.targetPlayer)
        {
            isLocalPlayer = true;
            Debug.Log("Get local Player Board Cards");
            boardCards = localPlayer.playerBoardCards;
        }
        else
        {
            Debug.Log("Get opponent Player Board Cards");
            boardCards = localPlayer.opponentBoardCards;
        }


        // This only confirms that the chosen board holds a card owned by the target player. The
        // removal itself is keyed by targetCardID.
        BoardCreature card = boardCards.Find(x => x.card.ownerPlayer.netId == msg.targetPlayer);
        if (card == null)
        {
            Debug.LogError("Board Card not found");
            return;
        }

        StateHandler stateHandler =  FindObjectOfType<StateHandler>();
        StateIcons state = StateIcons.None;
        string nameStatus="";
        // The enum value becomes a name through either the advantage or the disadvantage enum.
        // That name is then parsed as a StateIcons member, so the names must match or Enum.Parse
        // throws. GetName returns null for an unnamed value, which the check below catches.
        if (msg.removeAdvantageState)
        {
            nameStatus =  Enum.GetName(typeof(CardAdvantageState), msg.AdvantageStateName);
        }
        else
        {
            nameStatus =  Enum.GetName(typeof(CardDisadvantageState), msg.DisadvantageStateName);
        }

        if(nameStatus=="" || nameStatus==null)
        {
            Debug.Log("Cant find State");
            return;
        }

        Debug.Log("State Name found="+ nameStatus);
        state = (StateIcons)System.Enum.Parse(typeof(StateIcons), nameStatus);

        stateHandler.RemoveCardState(msg.targetCardID, isLocalPlayer, msg.removeAdvantageState, state);
    }

    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void Rpc_GetBattleID(int battleID)
    {
        // The duel id is stored before the timer display and the socket emit run.
        OnChainAPiScript.Instance.duelID = battleID;
        OnGetTimmer();
        // Without a SocketHandler, only the duel id and the timer update happen.
        if (SocketHandler.Instance)
        {
            Debug.Log("==> Matching Time : " + SocketHandler.Instance.totalTimer);

            SocketHandler.Instance.EmitSendAvrageMatchTimeSocketEvent();
        }
    }

    [Rpc(RpcSources.InputAuthority, RpcTargets.StateAuthority)]
    public void Rpc_OnPlayerConnectedAvatarIndex(int playerID,int index,string streak)
    {
        Debug.Log("AVATAR INDEX SENT");
    }

    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void Rpc_OnAllPlayersConnectedSendInfo( int index, string streak)
    {
        Debug.Log("OPPONENT INDEX RECIEVED");
        // The opponent's index is stored before SetOpponentAvatar runs.
        AvatarManager.instance.opponentAvatarIndex = index;

            GameSceneManager.instance.SetOpponentAvatar();

        SplashTossController.Singleton.CurrentOpponentrWinStreak.text = streak;

        // In AI mode, both streak objects are hidden even though the opponent's streak text was
        // already set.
        if (OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.AI)
        {
            GameUI.Instance.PlayerStreakObject.SetActive(false);
            GameUI.Instance.OpponentStreakObject.SetActive(false);
        }
    }

    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void Rpc_OnCardUpdate(string receivedata)
    {

        Debug.Log("Kitni bar call ho ra" );


        // The VFX flags are reset first. The raw payload is then scheduled through
        // UnityMainThreadDispatcher with zero delay.
        VfxHandlerScript.Instance.cardMove = false;
        VfxHandlerScript.Instance.abilityinuse = false;
        VfxHandlerScript.Instance.vfxdone = true;
        UnityMainThreadDispatcher.ScheduleAbility(AbilityEffect(receivedata), 0);
        

    }
    
}
