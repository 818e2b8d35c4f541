using System.Collections.Generic;
using CCGKit;
using UnityEngine;

/// <summary>
/// Board-side lookups for the abilities: the creatures on both boards, the players of the match,
/// and the cards the current ability has picked.
/// </summary>
public class ItemsGenerator : MonoBehaviour
{
    public static ItemsGenerator instance;

    /// <summary>Creatures picked for the ability being resolved (empty when none is).</summary>
    public List<BoardCreature> cards = new List<BoardCreature>();
    public List<BoardCreature> playerCreatureCards = new List<BoardCreature>();
    public List<BoardCreature> OpponentCreatureCards = new List<BoardCreature>();
    public int currentPlayerTurnID;
    public CreatureAbilities selectingItem;
    public string message;

    void Awake()
    {
        instance = this;
    }

    DemoHumanPlayer LocalPlayer
    {
        get
        {
            if (OnlineMultiplayerManager.Instance != null && OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer.Count > 0)
                return OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0];
            return DemoHumanPlayer.Instance;
        }
    }

    /// <summary>Every creature on both boards, the local player's first.</summary>
    public List<BoardCreature> returnAllCreature(int playerId = 0)
    {
        var all = new List<BoardCreature>();
        var local = LocalPlayer;
        if (local == null) return all;
        all.AddRange(local.playerBoardCards.FindAll(x => x != null));
        all.AddRange(local.opponentBoardCards.FindAll(x => x != null));
        return all;
    }

    /// <summary>The board view showing the given card, or null.</summary>
    public BoardCreature returnCardInstanceid(RuntimeCard card)
    {
        if (card == null) return null;
        return returnAllCreature().Find(x => x.card != null && x.card.instanceId == card.instanceId && x.card.ownerPlayer?.netId == card.ownerPlayer?.netId)
            ?? returnAllCreature().Find(x => x.card != null && x.card.instanceId == card.instanceId);
    }

    /// <summary>The cards on the given player's board.</summary>
    public List<RuntimeCard> returnCards(PlayerInfo player)
    {
        if (player == null || !player.namedZones.ContainsKey("Board")) return new List<RuntimeCard>();
        return player.namedZones["Board"].cards;
    }

    public GameState returnGameState()
    {
        return LocalPlayer?.gameState;
    }

    /// <summary>The player whose turn it is.</summary>
    public PlayerInfo returnCurrentPlayer()
    {
        return returnGameState()?.currentPlayer;
    }

    public PlayerInfo returnOpponentPlayer()
    {
        return returnGameState()?.currentOpponent;
    }

    /// <summary>Marks the card as having used its ability.</summary>
    public void changeAbilityState(RuntimeCard card)
    {
        var creature = returnCardInstanceid(card);
        if (creature != null) creature.isAbilityUse = true;
    }

    /// <summary>Remembers the ability that is waiting for the player to pick cards.</summary>
    public void GetSelectingItem(CreatureAbilities ability)
    {
        selectingItem = ability;
    }

    public void WriteMessage(string text)
    {
        message = text;
        Debug.Log(text);
    }
}
