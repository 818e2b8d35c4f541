/*
 * Handles server-sent RPCs that pause or resume the local player's input and that rebuild summoned
 * cards in a player's Summon zone. The static RPC entry points have no instance of their own, so
 * they find a ServerRpcManager in the scene and start the matching coroutine on it. Pausing and
 * resuming flip a paused flag, the end-turn button and the glow sprites on the hand and board
 * cards of entry 0 of AllMainDemoHumanPlayer. resumeInteraction works differently: it counts down
 * leftMoveAbilties and clears the VFX flags only once that count reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using Fusion;
using UnityEngine;
using CCGKit;
using Newtonsoft.Json;
using System.Linq;

public partial class ServerRpcManager : NetworkBehaviour
{
    bool Muligan = true;

    /// <summary>
    /// Each call uses up one pending move ability. For example, with leftMoveAbilties at 2, the
    /// first call leaves 1 and stops there; the second leaves 0, waits a further 2 seconds and then
    /// clears cardMove and abilityinuse and sets vfxdone. Interactability and glows are left
    /// untouched.
    /// </summary>
    IEnumerator resumeInteraction(int delay = 0)
    {
        yield return new WaitForSeconds(delay);
        // Entry 0 of AllMainDemoHumanPlayer is treated as the local player here and in the other
        // coroutines.
        DemoHumanPlayer localPlayer = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0];
        localPlayer.leftMoveAbilties = localPlayer.leftMoveAbilties - 1;
        Debug.Log("localPlayer.leftMoveAbilties=" + localPlayer.leftMoveAbilties);
        if (localPlayer.leftMoveAbilties <= 0)
        {
            Debug.Log("Interaction enabled");
            yield return new WaitForSeconds(2f);
            VfxHandlerScript.Instance.cardMove = false;
            VfxHandlerScript.Instance.abilityinuse = false;
            VfxHandlerScript.Instance.vfxdone = true;

        }

    }


    IEnumerator PauseInteraction(int delay = 0)
    {
        yield return new WaitForSeconds(delay);
        Debug.Log("=======>>> Pause Interaction Called!!!!!");
        DemoHumanPlayer localPlayer = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0];
        // Input is blocked before the glows are hidden. SetInteractability writes to
        // DemoHumanPlayer.Instance, not to localPlayer.
        SetInteractability(false);

        for (int i = 0; i < localPlayer.playerHandCards.Count; i++)
        {
            SetHandCardActivity(localPlayer.playerHandCards[i], false);
        }

        for (int i = 0; i < localPlayer.playerBoardCards.Count; i++)
        {
            SetBoardCardsActivity(localPlayer.playerBoardCards[i], false);
        }
        Debug.Log("=======>>> Pause Interaction Called!!!!!");
    }

    /// <summary>
    /// Mirrors PauseInteraction, but it also clears the VFX flags right away, without checking
    /// leftMoveAbilties.
    /// </summary>
    IEnumerator ResumeInteraction(int delay = 0)
    {
        yield return new WaitForSeconds(delay);
        DemoHumanPlayer localPlayer = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0];
        SetInteractability(true);

        for (int i = 0; i < localPlayer.playerHandCards.Count; i++)
        {
            SetHandCardActivity(localPlayer.playerHandCards[i], true);
        }

        for (int i = 0; i < localPlayer.playerBoardCards.Count; i++)
        {
            SetBoardCardsActivity(localPlayer.playerBoardCards[i], true);
        }

        VfxHandlerScript.Instance.cardMove = false;
        VfxHandlerScript.Instance.abilityinuse = false;
        VfxHandlerScript.Instance.vfxdone = true;
        Debug.Log("=======>>> Resume Interaction Called!!!!!");
    }

    private static void SetBoardCardsActivity(BoardCreature card, bool active)
    {
        card.glowSprite.gameObject.SetActive(active);
    }

    private static void SetHandCardActivity(CardView card, bool active)
    {
        card.glowSprite.gameObject.SetActive(active);
    }

    private static void SetInteractability(bool interactable)
    {
        // The flag is stored inverted, so passing true unpauses input and enables the end-turn
        // button.
        DemoHumanPlayer.Instance.isInteractionPaused = !interactable;
        DemoHumanPlayer.Instance.gameUI.endTurnButton.SetEnabled(interactable);
    }

    /// <summary>
    /// True when the PlayerInfo's playerRef differs from this object's input authority.
    /// </summary>
    bool IsRemotePlayer(PlayerInfo x) => x.playerRef != Object.InputAuthority;


    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void RPC_AbilityInUse(string receivedata)
    {
        Debug.Log("RPC_AbilityInUse called=");
        // Payloads are decoded in two stages: Json.NET reads the outer EventData, then Unity's
        // JsonUtility parses the string form of its obj field. Ignoring nulls leaves fields at
        // their defaults instead of overwriting them.
        var EventDataObject = JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        });
        AbilityTriggered msg = JsonUtility.FromJson<AbilityTriggered>(EventDataObject.obj.ToString());
        Debug.Log("RPC_AbilityInUse MSG=" + msg);
    }

    [Rpc]
    public static void Rpc_EnableInteraction(NetworkRunner runner, string receivedata)
    {
		Debug.Log("RPC_EnableInteraction invoked");

		// The coroutine runs on whichever instance FindObjectOfType returns, because a static RPC
		// carries no instance.
		var manager = FindObjectOfType<ServerRpcManager>();
		manager.StartCoroutine(manager.resumeInteraction());

	}

    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public static void Rpc_PauseInteraction(NetworkRunner runner)
    {
		Debug.Log("Rpc_PauseInteraction invoked");

		var manager = FindObjectOfType<ServerRpcManager>();
		manager.StartCoroutine(manager.PauseInteraction());
    }

    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public static void Rpc_ResumeInteraction(NetworkRunner runner)
    {
        Debug.Log("Rpc_ResumeInteraction invoked");

		var manager = FindObjectOfType<ServerRpcManager>();
		manager.StartCoroutine(manager.ResumeInteraction());
    }

    [Rpc(RpcSources.InputAuthority, RpcTargets.StateAuthority)]
    public void RPC_ResumeTimer()
    {
        Debug.Log("Resumed Timer");
        
    }

    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void RPC_SummonZoneData(string receivedata)
    {
        Debug.Log("RPC_SummonZoneData called");
        // Same two-stage decoding as RPC_AbilityInUse, here into SummonCardSyncData.
        var EventDataObject = JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        });

        SummonCardSyncData msg = JsonUtility.FromJson<SummonCardSyncData>(EventDataObject.obj.ToString());
        Debug.LogError("CardEffect" + EventDataObject.obj.ToString());
        
        var gameConfig = CCGKit.GameManager.Instance.config;
        var localPlayer = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0];
        

        CCGKit.PlayerInfo currentPlayer;
        // Any netId other than the local player's own is treated as the opponent's.
        if (localPlayer.playerInfo.netId == msg.PlayerNetID)
            currentPlayer = localPlayer.playerInfo;
        else
            currentPlayer = localPlayer.opponentInfo;


        // CardID and CardInstanceID are parallel arrays read with the same index. For example,
        // CardID [5,7] with CardInstanceID [12,13] yields card 5 as instance 12 and card 7 as
        // instance 13.
        for (int i = 0; i < msg.CardID.Length; i++)
        {
            // Find returns the first config card whose id matches.
            Card newCard = gameConfig.cards.Find(x => x.id == msg.CardID[i]);

            RuntimeCard newRuntimeCard = new RuntimeCard();
            newRuntimeCard.cardId = newCard.id;
            newRuntimeCard.instanceId = msg.CardInstanceID[i];
            newRuntimeCard.ownerPlayer = currentPlayer;

            foreach (Stat stat in newCard.stats)
            {
                // Each stat is copied so that runtime changes do not alter the shared config
                // definition. The copy is stored under both its statId and its name, so both
                // dictionaries point to one object.
                Stat newStat = CopyStat(stat);
                newRuntimeCard.stats[stat.statId] = newStat;
                newRuntimeCard.namedStats[stat.name] = newStat;
            }

            foreach (RuntimeKeyword keyword in newCard.keywords)
            {
                // Create a copy of the keyword to add to the new card.
                RuntimeKeyword newKeyword = CopyKeyword(keyword);
                newRuntimeCard.keywords.Add(newKeyword);
            }

            // Cards are appended with no check for an instanceId that is already in the zone.
            currentPlayer.namedZones["Summon"].cards.Add(newRuntimeCard);
            Debug.Log("Summon Zone Cards Count=" + currentPlayer.namedZones["Summon"].cards.Count);
        }
    }

    /// <summary>
    /// Only these six fields are carried over; any other Stat field keeps its default.
    /// </summary>
    Stat CopyStat(Stat libStat)
    {
        return new Stat
        {
            statId = libStat.statId,
            name = libStat.name,
            originalValue = libStat.originalValue,
            baseValue = libStat.baseValue,
            minValue = libStat.minValue,
            maxValue = libStat.maxValue,
        };
    }

    /// <summary>
    /// Builds a new keyword holding only keywordId and valueId.
    /// </summary>
    RuntimeKeyword CopyKeyword(RuntimeKeyword keyword)
    {
        return new RuntimeKeyword()
        {
            keywordId = keyword.keywordId,
            valueId = keyword.valueId,
        };
    }
}
