/*
 * Applies server-sent ability and card-state events to the local client's board view and sends
 * completion back, and on the server takes stat changes that a client-side creature hook made.
 * AbilityEffect and CardEffect are coroutines that each parse a JSON EventData whose obj field
 * holds an AbilityData or CardEffectState. They find the invoker and target cards on the local
 * player's board lists by instance id, change stats, states and icons, then call canAbility and
 * Rpc_AbilityDone. RPC_MoveCardToNewZone builds a card from a NetCard through DisplayCard and
 * sends the done call after a delay. The two server-to-owner RPCs first set VfxHandlerScript's
 * abilityinuse, cardMove and vfxdone flags and start resumeInteraction, while ManaDelay and
 * ShowDamageEffect are helpers for delayed mana and for the number a damage effect shows.
 */
using CCGKit;
using Fusion;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public partial class ServerRpcManager : NetworkBehaviour
{
    /// <summary>
    /// Handles one ability message on a client, taking the local player as the first entry of
    /// AllMainDemoHumanPlayer. Invoker and target lists are chosen by comparing netIds with the
    /// message, so the same message read on either client resolves to mirrored lists. Completion is
    /// signalled at the end through canAbility, Rpc_AbilityDone and Rpc_PlayerResumeInteraction(0).
    /// </summary>
    IEnumerator AbilityEffect(string receivedata)
    {

        DemoHumanPlayer localPlayer = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0];
        var eventData = JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

        Debug.LogError("Rpc_OnCardUpdate" + eventData.obj.ToString());
        // Two parsers are chained: Newtonsoft reads the envelope, then Unity's JsonUtility reads
        // the obj payload text into AbilityData, so AbilityData fields follow JsonUtility's rules
        // for serializable fields.
        var msg = JsonUtility.FromJson<AbilityData>(eventData.obj.ToString());
        List<BoardCreature> invokerCards;
        List<BoardCreature> targetCards;

        StateHandler stateHandler = FindObjectOfType<StateHandler>();
        bool isPlayer = false;
        bool overKillLocalPlayer = false;
        bool isBuff = false;
        StateIcons setIcon = StateIcons.None;

        RuntimeCard InvokedAbilityCard;
        BoardCreature invokerBoardCreature;
        // Example: if the local netId equals invokerPlayerId, the invoker's cards are the local
        // board and targets default to the opponent board; overKillLocalPlayer later decides whose
        // Life invokerHP changes.
        if (localPlayer.playerInfo.netId == msg.invokerPlayerId)
        {
            invokerCards = localPlayer.playerBoardCards;
            targetCards = localPlayer.opponentBoardCards;
            overKillLocalPlayer = true;

            Debug.Log("Ability is called from your card");
        }
        else
        {
            overKillLocalPlayer = false;
            invokerCards = localPlayer.opponentBoardCards;
            targetCards = localPlayer.playerBoardCards;
            Debug.Log("Ability is called from your opponent card");
        }
        // A negative targetPlayerId keeps the default target list and leaves isPlayer false; a
        // non-negative one picks the list by netId and sets isPlayer, which is later passed to
        // SetCardStateIcon.
        if (msg.targetPlayerId >= 0)
        {
            if (msg.targetPlayerId == localPlayer.playerInfo.netId)
            {
                targetCards = localPlayer.playerBoardCards;
                isPlayer = true;
            }
            else
            {
                targetCards = localPlayer.opponentBoardCards;
                isPlayer = false;
            }
        }
        InvokedAbilityCard = null;
        invokerBoardCreature = null;
        // The loop does not stop at a match, so if two board creatures share the instance id the
        // last one wins. With no match both stay null: the stat branches then add modifiers
        // directly, and the invoker mana and OnCardDestroy steps are skipped.
        foreach (var tempCard in invokerCards)
        {
            if (tempCard.card.instanceId == msg.invokerCardInstanceId)
            {
                InvokedAbilityCard = tempCard.card;
                invokerBoardCreature = tempCard;
            }
        }

        Debug.Log("InvokerCard=" + InvokedAbilityCard);
        Debug.Log("invokerBoardCreature=" + invokerBoardCreature);
        // ReduceHealth shows no popup. For any other ability a missing invoker card costs one
        // frame of delay, then processing continues; it does not end the coroutine.
        if (msg.AbilityName != "ReduceHealth")
        {
            if (InvokedAbilityCard != null)
            {
                if (InvokedAbilityCard.creatureAbilities != null)
                    InvokedAbilityCard.creatureAbilities.ShowAbilityUsedPopup(invokerBoardCreature);
            }
            else
            {
                yield return null;
            }
        }
        // attackVal, healVal and damageVal are read in parallel with invokerCardsInstanceId, or
        // with targetCardsInstanceId when that is empty: entry i of the value array applies to
        // instance id i, so the id array must be at least as long as the value array. Only the
        // invoker ids are used when both id arrays are filled.
        if (msg.attackVal.Length != 0)
        {
            if (msg.invokerCardsInstanceId.Length != 0)
            {
                Debug.Log("Attack Buff for Invoker");
                for (int i = 0; i < msg.attackVal.Length; i++)
                {
                    foreach (var tempCard in invokerCards)
                    {
                        if (tempCard.card.instanceId == msg.invokerCardsInstanceId[i])
                        {
                            // setIcon and isBuff are shared across the loop and not reset per
                            // card: a positive value on a card not named in the check keeps the
                            // icon left by the previous card, or None on the first. Example:
                            // values {-2, 3} on two unlisted cards give AttackReduction to both,
                            // the second flagged as a buff.
                            if (msg.attackVal[i] > 0)
                            {
                                isBuff = true;
                                if (tempCard.card.creatureAbilities?.CardName == "AstroBoyEarth6" || tempCard.card.creatureAbilities?.CardName == "UltramanEarth6" || tempCard.card.creatureAbilities?.CardName == "AstroBoyMetal7" || tempCard.card.creatureAbilities?.CardName == "AstroBoyMetal7")
                                {
                                    setIcon = StateIcons.PerRoundAttackIncrease;
                                }
                            }
                            else
                            {
                                isBuff = false;
                                setIcon = StateIcons.AttackReduction;
                            }

                            var tempModifier = new Modifier(msg.attackVal[i], 0);
                            if (InvokedAbilityCard?.creatureAbilities != null)
                            {
                                InvokedAbilityCard.creatureAbilities.UpdateAttack(msg.attackVal[i], tempCard.card, InvokedAbilityCard);
                            }
                            // UpdateAttack applies the change; without it the change goes in here
                            // as a Modifier on namedStats rather than a change to the base value,
                            // and the icon is then set for the same instanceId.
                            else
                                tempCard.card.namedStats["Attack"].AddModifier(tempModifier);
                            // The side flag passed here is isPlayer, which is set only from
                            // targetPlayerId.
                            stateHandler.SetCardStateIcon(isPlayer, tempCard.card.instanceId, setIcon, isBuff);
                        }
                    }
                }
            }
            else if (msg.targetCardsInstanceId.Length != 0)
            {
                Debug.Log("Attack Buff for Target");
                // Unlike the invoker loop, icon and buff flag are set for every matched card:
                // positive gives AttackValIncrease, zero or negative gives AttackReduction. The
                // foreach has no break, so every board creature with the id is changed.
                for (int i = 0; i < msg.attackVal.Length; i++)
                {
                    foreach (var tempCard in targetCards)
                    {
                        if (tempCard.card.instanceId == msg.targetCardsInstanceId[i])
                        {
                            var tempModifier = new Modifier(msg.attackVal[i], 0);
                            if (msg.attackVal[i] > 0)
                            {
                                isBuff = true;
                                setIcon = StateIcons.AttackValIncrease;
                            }
                            else
                            {
                                isBuff = false;
                                setIcon = StateIcons.AttackReduction;
                            }
                            if (InvokedAbilityCard?.creatureAbilities != null)
                                InvokedAbilityCard.creatureAbilities.UpdateAttack(msg.attackVal[i], tempCard.card, InvokedAbilityCard);
                            else
                                tempCard.card.namedStats["Attack"].AddModifier(tempModifier);
                            stateHandler.SetCardStateIcon(isPlayer, tempCard.card.instanceId, setIcon, isBuff);
                        }
                    }
                }
            }

        }
        if (msg.healVal.Length != 0)
        {
            if (msg.invokerCardsInstanceId.Length != 0)
            {
                Debug.Log("Healing for Invoker");
                for (int i = 0; i < msg.healVal.Length; i++)
                {
                    foreach (var tempCard in invokerCards)
                    {
                        if (tempCard.card.instanceId == msg.invokerCardsInstanceId[i])
                        {
                            // Healing is capped at originalValue. Example: original 10, effective
                            // 7, heal 5 gives 12, above 10, so 3 is applied; heal 2 gives 9 and
                            // the full 2 is applied; effective 12 with heal 1 gives max(-2, 0) =
                            // 0, so a stat already above its original is not lowered.
                            int originalValue = tempCard.card.namedStats["Life"].originalValue;
                            int effectiveValue = tempCard.card.namedStats["Life"].effectiveValue;
                            int total = effectiveValue + Mathf.RoundToInt(msg.healVal[i]);

                            if (total > originalValue)
                            {
                                total = Mathf.Max(originalValue - effectiveValue, 0);
                            }
                            else
                            {
                                total = Mathf.RoundToInt(msg.healVal[i]);
                            }

                            // UpdateLife shows and applies the capped value.
                            if (InvokedAbilityCard?.creatureAbilities != null)
                                InvokedAbilityCard.creatureAbilities.UpdateLife(total, tempCard.card, InvokedAbilityCard);
                            else
                                tempCard.card.namedStats["Life"].AddModifier(new Modifier(total, 0));
                            // break stops after the first creature with this id; the outer loop
                            // moves on to the next value.
                            break;
                        }
                    }

                }
            }
            else if (msg.targetCardsInstanceId.Length != 0)
            {
                Debug.Log("Healing for Target");
                // Target healing has no cap: the value goes to UpdateLife or to a modifier as
                // sent.
                for (int i = 0; i < msg.healVal.Length; i++)
                {
                    foreach (var tempCard in targetCards)
                    {
                        if (tempCard.card.instanceId == msg.targetCardsInstanceId[i])
                        {
                            if (InvokedAbilityCard?.creatureAbilities != null)
                                InvokedAbilityCard.creatureAbilities.UpdateLife(msg.healVal[i], tempCard.card, InvokedAbilityCard);
                            else
                                tempCard.card.namedStats["Life"].AddModifier(new Modifier(msg.healVal[i], 0));
                            break;
                        }
                    }
                }
            }
        }
        if (msg.damageVal.Length != 0)
        {
            if (msg.invokerCardsInstanceId.Length != 0)
            {
                Debug.Log("Damage for Invoker");
                for (int i = 0; i < msg.damageVal.Length; i++)
                {
                    foreach (var tempCard in invokerCards)
                    {
                        if (tempCard.card.instanceId == msg.invokerCardsInstanceId[i])
                        {
                            // Without creature abilities the visual comes from ShowDamageEffect
                            // before the modifier is added, so the number it shows is worked out
                            // from Life before the damage.
                            var tempModifier = new Modifier(msg.damageVal[i], 0);
                            if (InvokedAbilityCard?.creatureAbilities != null)
                            {

                                InvokedAbilityCard.creatureAbilities.UpdateLife(msg.damageVal[i], tempCard.card, InvokedAbilityCard);
                            }
                            else
                            {
                                Debug.Log("Dont have ability");
                                ShowDamageEffect(msg.damageVal[i], tempCard.card, InvokedAbilityCard);
                                tempCard.card.namedStats["Life"].AddModifier(tempModifier);
                            }
                            break;
                        }
                    }

                }
            }
            else if (msg.targetCardsInstanceId.Length != 0)
            {
                Debug.Log("Damage for Target");
                for (int i = 0; i < msg.damageVal.Length; i++)
                {
                    foreach (var tempCard in targetCards)
                    {
                        if (tempCard.card.instanceId == msg.targetCardsInstanceId[i])
                        {
                            var tempModifier = new Modifier(msg.damageVal[i], 0);
                            Debug.Log("Value=" + msg.damageVal[i]);
                            Debug.Log("tempCard=" + tempCard.card);
                            Debug.Log("InvokedCard=" + InvokedAbilityCard);
                            // The else pairs with the inner if: ShowDamageEffect runs only when
                            // the invoker card exists without abilities, so with no invoker card
                            // the damage is applied with no visual.
                            if (InvokedAbilityCard != null)
                                if (InvokedAbilityCard.creatureAbilities != null)
                                {
                                    Debug.Log("Have ability");
                                    InvokedAbilityCard.creatureAbilities.UpdateLife(msg.damageVal[i], tempCard.card, InvokedAbilityCard);
                                }
                                else
                                {
                                    Debug.Log("Dont have ability");
                                    ShowDamageEffect(msg.damageVal[i], tempCard.card, InvokedAbilityCard);
                                }
                            // UpdateLife has applied it when it ran.
                            if (InvokedAbilityCard == null || InvokedAbilityCard.creatureAbilities == null)
                                tempCard.card.namedStats["Life"].AddModifier(tempModifier);
                            break;
                        }
                    }

                }
            }
        }
        // Invoker mana goes through ManaDelay, which runs on its own timer and does not hold up
        // this coroutine. An invoking card no longer on the board changes none here; the next
        // turn's start brings the server's mana.
        if (msg.invokerMana != 0 && InvokedAbilityCard != null)
        {
            var tempModifier = new Modifier(msg.invokerMana, 1);
            ManaDelay(InvokedAbilityCard, tempModifier);

        }
        // targetMana goes to the side opposite the invoker, picked by invokerPlayerId, and changes
        // baseValue directly.
        if (msg.targetMana != 0)
        {
            Debug.Log("Mana Modified for Target");
            var tempModifier = new Modifier(msg.targetMana, 1);
            if (localPlayer.playerInfo.netId == msg.invokerPlayerId)
            {
                Debug.Log("Opponent Mana");
                // The wait is inside the coroutine, so the rest of this message, completion
                // included, is delayed by 0.2 seconds as well.
                yield return new WaitForSeconds(0.2f);
                localPlayer.opponentInfo.namedStats["Mana"].baseValue += msg.targetMana;
            }
            else
            {
                Debug.Log("Local Mana");
                yield return new WaitForSeconds(0.2f);
                localPlayer.playerInfo.namedStats["Mana"].baseValue += msg.targetMana;
            }
        }
        // invokerHP changes the invoking player's own Life, chosen by overKillLocalPlayer, and
        // marks the invoking card with the DamagePenetration icon.
        if (msg.invokerHP != 0)
        {
            Debug.Log("HP Modified for Invoker");
            var tempModifier = new Modifier(msg.invokerHP, 0);
            (overKillLocalPlayer ? localPlayer.playerInfo : localPlayer.opponentInfo).namedStats["Life"].AddModifier(tempModifier);

            setIcon = StateIcons.DamagePenetration;
            isBuff = true;
            stateHandler.SetCardStateIcon(overKillLocalPlayer, msg.invokerCardInstanceId, setIcon, isBuff);
        }
        if (msg.targetHP != 0)
        {
            Debug.Log("HP Modified for Target");
            var tempModifier = new Modifier(msg.targetHP, 0);
            // Any targetPlayerId other than the opponent's netId, a negative one included, changes
            // the local player's Life. The icon still goes on the invoker card, not on the target.
            if (localPlayer.opponentInfo.netId == msg.targetPlayerId)
            {
                Debug.Log("Opponent HP");
                localPlayer.opponentInfo.namedStats["Life"].AddModifier(tempModifier);
            }
            else
            {
                Debug.Log("Local HP");
                localPlayer.playerInfo.namedStats["Life"].AddModifier(tempModifier);
            }

            setIcon = StateIcons.DamagePenetration;
            isBuff = true;
            stateHandler.SetCardStateIcon(overKillLocalPlayer, msg.invokerCardInstanceId, setIcon, isBuff);
        }
        if (InvokedAbilityCard != null)
            InvokedAbilityCard.waitedfordestroy = 0;
        // A card without creature abilities (DestroyCard names the destroyed card) has none to mark.
        if (InvokedAbilityCard != null && InvokedAbilityCard.creatureAbilities != null)
        {
            // Marks at most one OnCardDestroy ability as invoked in each of two lists;
            // invokerBoardCreature was set together with InvokedAbilityCard, so it is not null
            // here. The first loop takes the first such index above lastInvokId in the card's
            // IDAbilities and stores it; the second takes the first such index at or above the
            // stored value in the creature's idAbilities. Example: lastInvokId 0 with
            // OnCardDestroy at 0 and 2 gives 2 in both; with none above 0 the first loop changes
            // nothing and the second can mark index 0 again.
            for (int i = 0; i < InvokedAbilityCard.creatureAbilities.IDAbilities.Count; i++)
            {
                if (InvokedAbilityCard.creatureAbilities.IDAbilities[i].timeToUseAbilties == TimeToUseAbilties.OnCardDestroy && i > invokerBoardCreature.lastInvokId)
                {
                    invokerBoardCreature.lastInvokId = i;
                    InvokedAbilityCard.creatureAbilities.IDAbilities[i].AbilityInvoked = true;
                    break;

                }
            }

            for (int i = 0; i < invokerBoardCreature.idAbilities.Count; i++)
            {
                if (invokerBoardCreature.idAbilities[i].timeToUseAbilties == TimeToUseAbilties.OnCardDestroy && i > invokerBoardCreature.lastInvokId - 1)
                {
                    invokerBoardCreature.idAbilities[i].AbilityInvoked = true;
                    break;
                }

            }
        }
        canAbility();
        Debug.Log("Definition on server end");
        Rpc_AbilityDone();
        // Every ServerRpcManager in the scene is scanned, and the resume call goes through those
        // whose NetworkObject has input authority on this peer, whichever object this coroutine
        // runs on.
        foreach (ServerRpcManager manager in FindObjectsOfType<ServerRpcManager>())
        {
            if (manager.gameObject.GetComponent<NetworkObject>().HasInputAuthority)
            {
                manager.Rpc_PlayerResumeInteraction(0);
            }
        }
    }

    /// <summary>
    /// async void, so callers do not wait: the change lands about one second later, resumed through
    /// Unity's main-thread synchronization context. manaRun is set and not cleared here, so while
    /// it stays true later calls for the same card only log.
    /// </summary>
    private async void ManaDelay(RuntimeCard card, Modifier mod)
    {
        if (!card.manaRun)
        {
            card.manaRun = true;
            await Task.Delay(1000);
            Debug.Log("Kitni dafa " + card.ownerPlayer.namedStats["Mana"].effectiveValue);
            // Example: mana 3 with a modifier of +2 expects 5 afterwards; any other effective
            // value, such as 4, takes the lock branch below.
            int mana = card.ownerPlayer.namedStats["Mana"].effectiveValue;
            card.ownerPlayer.namedStats["Mana"].AddModifier(mod);
            // When the mana was clamped (the effective value is not the old value plus the
            // modifier), interaction is locked until resumeInteraction gives it back.
            if (card.ownerPlayer.namedStats["Mana"].effectiveValue != mana + mod.value)
            {
                VfxHandlerScript.Instance.abilityinuse = true;
                VfxHandlerScript.Instance.cardMove = true;
                VfxHandlerScript.Instance.vfxdone = false;
                StopCoroutine(resumeInteraction(0));
                StartCoroutine(resumeInteraction(0));
            }
            Debug.Log("Kitni dafa " + card.ownerPlayer.namedStats["Mana"].effectiveValue);
        }
        else
        {
            Debug.Log("Second Time Called");
        }
    }

    /// <summary>
    /// Server-to-owner RPC: sets the VFX flags, restarts resumeInteraction(0) and starts
    /// CardEffect, which sends completion itself.
    /// </summary>
    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void Rpc_OnCardStateUpdate(string receivedata)
    {
        Debug.Log("Card State Effect Called");
        VfxHandlerScript.Instance.abilityinuse = true;
        VfxHandlerScript.Instance.cardMove = true;
        VfxHandlerScript.Instance.vfxdone = false;
        StopCoroutine(resumeInteraction(0));
        StartCoroutine(resumeInteraction(0));
        StartCoroutine(CardEffect(receivedata));
    }
    /// <summary>
    /// Applies one card-state change: adds or removes an advantage or disadvantage state on a
    /// target card, updates its playable and counter-attack flags and sets its icon. Every exit
    /// path, the early ones included, calls canAbility and Rpc_AbilityDone.
    /// </summary>
    IEnumerator CardEffect(string receivedata)
    {
        var eventData = JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

        var msg = JsonUtility.FromJson<CardEffectState>(eventData.obj.ToString());
        Debug.LogError("CardEffect" + eventData.obj.ToString());
        var invoker = false;
        var localPlayer = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0];
        List<BoardCreature> invokerCards = null;
        List<BoardCreature> targetCards = null;
        BoardCreature invokerCard = null;
        RuntimeCard invokedCard = null;

        // The invoker is looked up in the RuntimeCard board zones, own board first, then the
        // opponent's; its owner's netId then picks the BoardCreature list. If it is in neither
        // zone, invokerCards stays null unless invoker and target ids match.
        invokedCard = localPlayer.boardZone.cards.Find(x => x.instanceId == msg.invokerCard);
        if (invokedCard == null) invokedCard = localPlayer.opponentBoardZone.cards.Find(x => x.instanceId == msg.invokerCard);
        if (invokedCard == null) Debug.LogError("Error, Card not found");



        if (invokedCard != null)
        {
            if (localPlayer.playerInfo.netId == invokedCard.ownerPlayer.netId)
            {
                invokerCards = localPlayer.playerBoardCards;

            }
            else
            {
                invokerCards = localPlayer.opponentBoardCards;

            }
        }

        // invoker is true when the target player is the local player; it is the side flag later
        // given to SetCardStateIcon, not a mark of who invoked.
        if (localPlayer.playerInfo.netId == msg.targetPlayer)
        {

            targetCards = localPlayer.playerBoardCards;
            Debug.Log("Ability is called from your card");
            invoker = true;

        }
        else
        {

            targetCards = localPlayer.opponentBoardCards;
            Debug.Log("Ability is called from your opponent card");
            invoker = false;

        }
        // When the invoker is also the target, its list is taken from the target side, overriding
        // the owner-based choice.
        if (msg.invokerCard == msg.targetCard)
        {
            invokerCards = targetCards;
        }


        if (invokerCards != null)
            Debug.Log("Invoker Cards=" + invokerCards.Count);
        Debug.Log("Target Cards=" + targetCards.Count);
        RuntimeCard targetCard = null;
        if (invokerCards != null)
            foreach (var tempCard in invokerCards)
            {
                if (tempCard.card.instanceId == msg.invokerCard)
                {
                    Debug.Log("Invoker Card Found");
                    invokerCard = tempCard;
                }
            }

        if (invokerCard == null) Debug.LogError("Invoker Missing");

        foreach (var tempCard in targetCards)
        {
            if (tempCard.card.instanceId == msg.targetCard)
            {
                Debug.Log("Target Card Found");
                targetCard = tempCard.card;
            }
        }
        // A missing target ends the effect at once: interaction is restarted and completion is
        // sent, with no state changed.
        if (targetCard == null)
        {
            StartCoroutine(resumeInteraction(0));
            canAbility();
            Rpc_AbilityDone();

            yield break;
        }
        // A target at zero or less Life takes no state; the named disadvantage is removed from its
        // list, then the effect ends the same way.
        if (targetCard.namedStats["Life"].effectiveValue <= 0)
        {
            Debug.Log("Card Destroyed, canty apply state");
            targetCard.cardDisadvantageStates.disadvantageStatesList.Remove(msg.DisadvantageStateName);
            StartCoroutine(resumeInteraction(0));
            Rpc_AbilityDone();
            canAbility();
            yield break;
        }
        if (invokerCard != null)
        {
            Debug.Log("invokerCard.card.creatureAbilities=" + invokerCard.creatureAbilities);
            if (invokerCard.creatureAbilities != null)
                invokerCard.creatureAbilities.ShowMessageAbilityUsed(invokerCard);
        }

        // Fear, Shackle and Fascinating guard isPlayable and canCounterAttack: while any of them
        // is on the card these flags keep their values, but CanUseAbility below is still set from
        // canCounterAttack.
        if (!targetCard.cardDisadvantageStates.disadvantageStatesList.Contains(CardDisadvantageState.Fear) && !targetCard.cardDisadvantageStates.disadvantageStatesList.Contains(CardDisadvantageState.Shackle) && !targetCard.cardDisadvantageStates.disadvantageStatesList.Contains(CardDisadvantageState.Fascinating))
        {
            targetCard.cardDisadvantageStates.isPlayable = msg.isPlayable;
            targetCard.cardDisadvantageStates.canCounterAttack = msg.canCounterAttack;

        }
        if (targetCard.creatureAbilities != null)
            targetCard.creatureAbilities.CanUseAbility = msg.canCounterAttack;
        var stateHandler = FindObjectOfType<StateHandler>();
        // With StateAdded, a DisadvantageStateName of None means the advantage state is added, and
        // any other value adds the disadvantage. Without StateAdded the same test decides which
        // list loses an entry.
        if (msg.StateAdded)
        {
            if (msg.DisadvantageStateName != CardDisadvantageState.None)
            {
                if (targetCard.namedStats["Life"].effectiveValue <= 0)
                {
                    Debug.Log("Card Destroyed, canty apply state");
                    targetCard.cardDisadvantageStates.disadvantageStatesList.Remove(msg.DisadvantageStateName);
                    StartCoroutine(resumeInteraction(0));
                    Rpc_AbilityDone();
                    canAbility();
                    yield break;
                }
                targetCard.cardDisadvantageStates.disadvantageStatesList.Add(msg.DisadvantageStateName);

            }
            else
            {
                targetCard.cardAdvantageStates.advantageStates.Add(msg.AdvantageStateName);
            }
        }
        else
        {
            if (msg.DisadvantageStateName != CardDisadvantageState.None)
            {
                targetCard.cardDisadvantageStates.disadvantageStatesList.Remove(msg.DisadvantageStateName);
            }
            else
            {
                targetCard.cardAdvantageStates.advantageStates.Remove(msg.AdvantageStateName);
            }
        }
        StateIcons setIcon = StateIcons.None;
        bool setBuff = false;
        // Disadvantage icons are never flagged as a buff and advantage icons always are; a state
        // with no case here leaves the icon at None but still passes the buff flag.
        if (msg.DisadvantageStateName != CardDisadvantageState.None)
        {
            setBuff = false;
            switch (msg.DisadvantageStateName)
            {
                case CardDisadvantageState.Shackle:
                    setIcon = StateIcons.Disabled;

                    break;
                case CardDisadvantageState.Curse:
                    setIcon = StateIcons.Curse;

                    break;
                case CardDisadvantageState.Fear:
                    setIcon = StateIcons.Fear;

                    break;
                case CardDisadvantageState.TurnDamage:
                    if (targetCard.namedStats["Life"].effectiveValue <= 0)
                    {
                        Debug.Log("Card Destroyed, canty apply state");
                        targetCard.cardDisadvantageStates.disadvantageStatesList.Remove(msg.DisadvantageStateName);
                        StartCoroutine(resumeInteraction(0));
                        Rpc_AbilityDone();
                        canAbility();
                        yield break;
                    }
                    setIcon = StateIcons.TurnDamage;

                    break;
                case CardDisadvantageState.Fascinating:
                    setIcon = StateIcons.Charm;

                    break;
                case CardDisadvantageState.Aging:
                    setIcon = StateIcons.AttackReduction;

                    break;
            }
        }
        else
        {
            setBuff = true;
            switch (msg.AdvantageStateName)
            {
                case CardAdvantageState.Clone:
                    setIcon = StateIcons.Clone;

                    break;
                case CardAdvantageState.Replacement:
                    setIcon = StateIcons.Replacement;

                    break;
                case CardAdvantageState.AttackIncrease:
                    setIcon = StateIcons.AttackValIncrease;

                    break;
                case CardAdvantageState.DefenseBoostPerTurn:
                    setIcon = StateIcons.PerRoundDefenceIncrease;

                    break;
                case CardAdvantageState.DamageReduce:
                    setIcon = StateIcons.DamageReduction;

                    break;
                case CardAdvantageState.Unusal:
                    setIcon = StateIcons.Unusal;

                    break;
                case CardAdvantageState.AlterEgo:
                    setIcon = StateIcons.AlterEgo;

                    break;
            }
        }

        stateHandler.SetCardStateIcon(invoker, targetCard.instanceId, setIcon, setBuff);
        // Completion is sent one frame after the icon is set.
        yield return null;
        Debug.Log("Applied Ability......");
        canAbility();
        Rpc_AbilityDone();
    }
    /// <summary>
    /// Plays the creature-ability VFX from a source card to a target card and picks the number
    /// shown; it does not change Life, which callers change by adding the modifier. A positive
    /// value is shown as a buff as is; a loss larger than remaining Life shows the remaining Life
    /// instead. Example: Life 3 with value -5 shows 3, and value -2 shows -2.
    /// </summary>
    private void ShowDamageEffect(int value, RuntimeCard geteffectcard, RuntimeCard setEffectCard)
    {
        int effect;
        bool isBuff = false;
        if (value > 0)
        {
            isBuff = true;
            effect = value;
        }
        else
        {
            isBuff = false;
            int life = geteffectcard.namedStats["Life"].effectiveValue;
            if (Mathf.Abs(value) > life)
            {
                effect = life;
            }
            else
            {
                effect = value;
            }

        }
        Modifier tempModifier;
        if (geteffectcard.namedStats.ContainsKey("Life"))
            tempModifier = new Modifier(value, 0);

        // With no source card the target is its own source, so the effect runs from the card onto
        // itself.
        if (setEffectCard == null)
        {
            setEffectCard = geteffectcard;
        }

        BoardCreature sourceCreature = ItemsGenerator.instance.returnCardInstanceid(setEffectCard);
        BoardCreature targetCreature = ItemsGenerator.instance.returnCardInstanceid(geteffectcard);
        // vfxAffectedCardId lets each card receive this effect at most once while it stays in the
        // list; the empty-list branch gives the same result as the Contains check. Cards without a
        // board creature get no effect but still reach changeAbilityState.
        if (sourceCreature != null && targetCreature != null)
        {
            if (VfxHandlerScript.Instance.vfxAffectedCardId.Count == 0)
            {
                DamageEffectController.Instance.vfxCreatureablilityAttack(sourceCreature.gameObject, targetCreature.gameObject, effect, isBuff, false);
                VfxHandlerScript.Instance.vfxAffectedCardId.Add(geteffectcard);
            }
            else
            {
                if (!VfxHandlerScript.Instance.vfxAffectedCardId.Contains(geteffectcard))
                {
                    DamageEffectController.Instance.vfxCreatureablilityAttack(sourceCreature.gameObject, targetCreature.gameObject, effect, isBuff, false);
                    VfxHandlerScript.Instance.vfxAffectedCardId.Add(geteffectcard);
                }
            }

        }
        int currentLife = geteffectcard.namedStats["Life"].effectiveValue;

        // changeAbilityState runs with the source card even when no effect was played.
        ItemsGenerator.instance.changeAbilityState(setEffectCard);
    }

    /// <summary>
    /// Server-to-owner RPC that shows a card moving between zones of one player. Two
    /// SendAbilityDone coroutines are started, one at each end, so Rpc_AbilityDone is sent twice,
    /// both about five seconds after this call; resumeInteraction(5) is started in between.
    /// </summary>
    [Rpc(RpcSources.StateAuthority, RpcTargets.InputAuthority)]
    public void RPC_MoveCardToNewZone(string receivedata)
    {
        VfxHandlerScript.Instance.abilityinuse = true;
        VfxHandlerScript.Instance.cardMove = true;
        VfxHandlerScript.Instance.vfxdone = false;
        StopCoroutine(resumeInteraction(0));
        StartCoroutine(SendAbilityDone());
        var eventData = JsonConvert.DeserializeObject<EventData>(receivedata, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

        var msg = JsonUtility.FromJson<MoveCard>(eventData.obj.ToString());

        var localPlayer = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0];
        PlayerInfo targetPlayer;


        // The message's playerID picks whose zones change: the local player when it matches the
        // local netId, otherwise the opponent.
        if (localPlayer.playerInfo.netId == msg.playerID)
        {
            targetPlayer = localPlayer.playerInfo;
        }
        else
        {
            targetPlayer = localPlayer.opponentInfo;
        }
        DisplayCard(msg.netCard, targetPlayer, msg.originZoneID, msg.destinationZoneID, localPlayer);
        localPlayer.DanCardMove(msg.netCard, targetPlayer, localPlayer);
        StartCoroutine(resumeInteraction(5));
        StartCoroutine(SendAbilityDone());
    }
    /// <summary>
    /// Delays Rpc_AbilityDone by five seconds of scaled game time.
    /// </summary>
    IEnumerator SendAbilityDone()
    {
        yield return new WaitForSeconds(5);
        Debug.Log("Checkkk Rpc_AbilityDone");
        Rpc_AbilityDone();

    }

    /// <summary>
    /// A creature ability's hook ran on a client, where the board views are: the server's card
    /// takes the attack and life it changed, or goes back to its owner's hand as the hook returned
    /// it there.
    /// </summary>
    [Rpc(RpcSources.InputAuthority, RpcTargets.StateAuthority)]
    public void Rpc_OnHookChange(int playerNetId, int cardInstanceId, int attack, int life, bool toHand)
    {
        // Nothing changes unless IsSendersPlayer accepts playerNetId for the sender of this call.
        if (!IsSendersPlayer(playerNetId))
            return;
        // The card is searched only in that player's Board zone of the server's game state.
        RuntimeCard card = Server.Instance.gameState.players.Find(x => x.netId == playerNetId).namedZones["Board"].cards.Find(x => x.instanceId == cardInstanceId);
        // A card the server does not hold on the board (its full board refused the play) takes no
        // change; the client's board follows the server's at the next sync.
        if (card == null)
            return;
        // toHand takes priority: the card moves to Hand and attack and life are ignored.
        if (toHand)
        {
            Server.Instance.effectSolver.MoveCard(playerNetId, card, "Board", "Hand");
            return;
        }
        // Zero values add nothing; nonzero ones are added as modifiers, so they stack with earlier
        // changes to the stat.
        if (attack != 0)
            card.namedStats["Attack"].AddModifier(new Modifier(attack));
        if (life != 0)
            card.namedStats["Life"].AddModifier(new Modifier(life));
    }

    /// <summary>
    /// Builds a fresh RuntimeCard from the network copy, moves it from origin to destination in
    /// targetPlayer's zones, then registers its destroy conditions. As called above, the owner
    /// works out to targetPlayer itself, since targetPlayer is the local player's playerInfo or
    /// opponentInfo. Each NetStat is stored under its statId and under the stat name found in the
    /// card definition from GameManager's config.
    /// </summary>
    void DisplayCard(NetCard netCard, PlayerInfo targetPlayer, int origin, int destination, DemoHumanPlayer localPlayer)
    {
        Debug.Log("Card Moved");
        RuntimeCard card = new RuntimeCard();
        card.cardDisadvantageStates = new CardDisadvantageStates();
        card.cardAdvantageStates = new CardAdvantageStates();
        card.cardId = netCard.cardId;
        card.instanceId = netCard.instanceId;
        if (targetPlayer.netId != localPlayer.playerInfo.netId)
        {
            card.ownerPlayer = localPlayer.opponentInfo;
        }
        else
        {
            card.ownerPlayer = localPlayer.playerInfo;
        }

        foreach (NetStat stat in netCard.stats)
        {
            var runtimeStat = NetworkingUtils.GetRuntimeStat(stat);
            card.stats[stat.statId] = runtimeStat;
            String name = GameManager.Instance.config.GetCard(netCard.cardId).stats.Find(x => x.statId == stat.statId).name;
            card.namedStats[name] = runtimeStat;
            Debug.Log("Stat Name=" + name + "Val=" + runtimeStat);
        }

        targetPlayer.zones[origin].RemoveCard(card);
        targetPlayer.zones[destination].AddCard(card);
        // SetDestroyConditions runs only after the card is in its destination zone.
        localPlayer.effectSolver.SetDestroyConditions(card);
    }



}
