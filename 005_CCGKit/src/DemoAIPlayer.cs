using System.Collections.Generic;
using CCGKit;
using UnityEngine;

/// <summary>
/// The computer opponent (netId 99). It receives the match messages addressed to it and plays its
/// own turns through the same ServerRpcManager as the human.
/// </summary>
public class DemoAIPlayer : Player
{
    protected virtual void Awake()
    {
        isHuman = false;
        playernetId = 99;
        if (OnlineMultiplayerManager.Instance != null)
        {
            OnlineMultiplayerManager.Instance.demoAiPlayer = this;
        }
    }

    public void OnRegisterPlayers(RegisterPlayerMessage msg)
    {
    }

    public void OnStartGame(StartGameMessage msg)
    {
    }

    public void OnStartTurn(StartTurnMessage msg)
    {
    }

    public void OnStartTurns(string data)
    {
    }

    public void OnEndTurn(EndTurnMessage msg)
    {
    }

    public void OnEndTurns(string data)
    {
    }

    public void OnStopTurns(StopTurnMessage msg)
    {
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

    public void OnFightPlayers(FightPlayerMessage msg)
    {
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
}
