/*
 * Applies negative and positive status effects to cards on the server and reports them to every
 * connected player. Each apply call records the state and fills a CardEffectState with the
 * invoker, the target and the owning player. A switch then picks which helpers change the target's
 * stats or the flags on this states object. Stat-changing helpers also push an AbilityData message
 * through SetAbilityData, while the CardEffectState goes out through SendCardState at the end, so
 * one effect can produce two messages. DamageAllies and DestroyCard are separate entry points that
 * change Life directly and send only the ability message.
 */
using CCGKit;
using Fusion;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using static ServerRpcManager;

[Serializable]
public class CardDisadvantageStates : CardStates
{
    /// <summary>
    /// States applied through this object; duplicates are kept, so applying the same state twice
    /// lists it twice.
    /// </summary>
    public List<CardDisadvantageState> disadvantageStatesList = new List<CardDisadvantageState>();
    /// <summary>
    /// Starts true and is set false by CardCounterAttack, which also copies it into the outgoing
    /// CardEffectState.
    /// </summary>
    public bool canCounterAttack = true;
    public void ApplyDisadvantageEffect(RuntimeCard invokerCard,RuntimeCard targetCard, CardDisadvantageState inflictedState,float rateValue,int targetCount=0)
    {
        Debug.Log("Disadvantage Ability Invoked");
        disadvantageStatesList.Add(inflictedState);
        CardEffectState tempData = new CardEffectState();
        tempData.DisadvantageStateName = inflictedState;
        tempData.StateAdded = true;
        tempData.invokerCard = invokerCard.instanceId;
        tempData.targetCard = targetCard.instanceId;
        // Reading netId here requires the target card to have an owning player.
        tempData.targetPlayer = targetCard.ownerPlayer.netId;
        // Shackle only blocks interaction; Fear, Confusion and Fascinating also block
        // counterattack; Petrified also disables ability use. ElementalWeakness, and any state
        // with no case, changes nothing here but is still recorded and sent.
        switch (inflictedState)
        {
            case CardDisadvantageState.Shackle:
                Debug.Log("Shackle Called");
                tempData=Cardinteractability(targetCard, tempData);
                break;
            case CardDisadvantageState.Fear:
                Debug.Log("Fear Called");
                tempData=Cardinteractability(targetCard, tempData);
                tempData=CardCounterAttack(targetCard, tempData);
                break;
            case CardDisadvantageState.Petrified:
                Debug.Log("Petrified Called");
                tempData=Cardinteractability(targetCard, tempData);
                tempData=CardCounterAttack(targetCard, tempData);
                tempData=CardAbilityUse(targetCard,tempData);
                break;
            case CardDisadvantageState.Confusion:
                Debug.Log("Confusion Called");
                tempData=Cardinteractability(targetCard, tempData);
                tempData=CardCounterAttack(targetCard, tempData);
                break;
            case CardDisadvantageState.Fascinating:
                tempData=Cardinteractability(targetCard, tempData);
                tempData=CardCounterAttack(targetCard, tempData);
                break;
            case CardDisadvantageState.Aging:
               // The stat helpers send their own ability message, and their returned tempData is
               // not reassigned here, so the state message carries only the fields set above.
               ReducePhyiscalAttack(invokerCard, targetCard, tempData);
                break;
            case CardDisadvantageState.Darkness:
                ReduceHealth(invokerCard, targetCard, tempData);
                break;
            case CardDisadvantageState.DeathDeclaration:
               // DeathDeclaration only marks the target; DestroyCard is the separate call that
               // removes its life.
               CardDeath(targetCard,tempData);
                break;
            case CardDisadvantageState.ElementalWeakness:
                break;

        }
        // Runs for every state, including those with no case, so clients always learn the state
        // was added.
        SendCardState(tempData);
    }
    /// <summary>
    /// Writes this object's flag, not a field on targetCard, so every card sharing this
    /// CardDisadvantageStates instance is affected.
    /// </summary>
    CardEffectState CardCounterAttack(RuntimeCard targetCard,CardEffectState tempData)
    {
        canCounterAttack = false;
        tempData.canCounterAttack = canCounterAttack;
        return tempData;
    }
    CardEffectState CardAbilityUse(RuntimeCard targetCard, CardEffectState tempData)
    {
        // A card without creatureAbilities still reports AbilityPlayable as false to clients.
        if (targetCard.creatureAbilities != null)
            targetCard.creatureAbilities.CanUseAbility = false;
        tempData.AbilityPlayable = false;
        return tempData;
    }
    /// <summary>
    /// Damage equals the invoker's current effective Attack. Picks can repeat, in which case that
    /// ally gets the modifier twice, and on a board holding only the invoker the invoker damages
    /// itself. Example: Attack 3 and two distinct picks give each ally a -3 Life modifier and send
    /// a damage list of [-3, -3].
    /// </summary>
    public void DamageAllies(RuntimeCard invokerCard,int targetCount)
    {
        List<RuntimeCard> TargetList=GetRandomCards(invokerCard, targetCount);
        // One modifier instance is shared by every target, and its value is fixed before the loop.
        Modifier currentCardstateModifier = new Modifier(-invokerCard.namedStats["Attack"].effectiveValue);
        int[] targetCardIds = new int[TargetList.Count];
        int[] damageValueList = new int[TargetList.Count];
        
        for (int i=TargetList.Count-1;i>=0;i--)
        {
            targetCardIds[i] = TargetList[i].instanceId;
            damageValueList[i] = -invokerCard.namedStats["Attack"].effectiveValue;
            TargetList[i].namedStats["Life"].AddModifier(currentCardstateModifier);
        }
        // The invoker's own player is reported as target player, since every target comes from the
        // invoker's board.
        SetAbilityData(invokerCard.ownerPlayer.netId, invokerCard.instanceId, "DamageAllies",invokerCard.ownerPlayer.netId, targetCardIds, null,null, damageValueList);

    }
    CardEffectState ReducePhyiscalAttack(RuntimeCard invokerCard,RuntimeCard targetCard,CardEffectState tempData)
    {
        // Half of the unmodified Attack, negated and truncated toward zero by the int cast:
        // original 5 gives -2.5 and a -2 modifier, original 1 gives 0.
        float attackChange = targetCard.namedStats["Attack"].originalValue * 0.5f;
        attackChange = -attackChange;
       
        Modifier currentCardstateModifier = new Modifier((int)attackChange);
        targetCard.namedStats["Attack"].AddModifier(currentCardstateModifier);
        int[] targetCardIds = new int[] { targetCard.instanceId};
        int[] damageValueList = new int[] { (int)attackChange};
        // The change travels in the attackVals slot, whereas ReduceHealth sends it in damageVals.
        SetAbilityData(invokerCard.ownerPlayer.netId, invokerCard.instanceId, "ReduceAttackPower", targetCard.ownerPlayer.netId, targetCardIds, null,null, null, damageValueList);
        return tempData;
    }
    CardEffectState ReduceHealth(RuntimeCard invokerCard,RuntimeCard targetCard, CardEffectState tempData)
    {
        // Same rule on Life: original 9 gives -4.5, applied and sent as -4.
        float lifeChange = targetCard.namedStats["Life"].originalValue * 0.5f;
        lifeChange = -lifeChange;
        
        Modifier currentCardstateModifier = new Modifier((int)lifeChange);
        targetCard.namedStats["Life"].AddModifier(currentCardstateModifier);
        int[] targetCardIds = new int[] { targetCard.instanceId };
        int[] damageValueList = new int[] { (int)lifeChange };
        SetAbilityData(invokerCard.ownerPlayer.netId, invokerCard.instanceId, "ReduceHealth", targetCard.ownerPlayer.netId, targetCardIds, null, null, damageValueList);
        return tempData;
    }
    CardEffectState CardDeath(RuntimeCard targetCard,CardEffectState tempData)
    {
        Debug.Log("Card Death Called");
        // Adds to the target card's own list, so when this object is that card's state holder the
        // state appears twice, once from ApplyDisadvantageEffect.
        targetCard.cardDisadvantageStates.disadvantageStatesList.Add(CardDisadvantageState.DeathDeclaration);
        return tempData;
    }
    public void DestroyCard(RuntimeCard targetCard)
    {
        Debug.Log("Destroy Card Called");
        // Uses the effective value, so the modifier offsets the whole current life: effective 7
        // gives a -7 modifier.
        int lifeChange = targetCard.namedStats["Life"].effectiveValue;

        lifeChange=-lifeChange;
     
        Modifier currentCardstateModifier = new Modifier(lifeChange);
        targetCard.namedStats["Life"].AddModifier(currentCardstateModifier);
        int[] targetCardIds = new int[] { targetCard.instanceId };
        int[] damageValueList = new int[] { lifeChange };
        // The target card is reported as its own invoker.
        SetAbilityData(targetCard.ownerPlayer.netId, targetCard.instanceId, "ReduceHealth", targetCard.ownerPlayer.netId, targetCardIds, null, null, damageValueList);

    }
}

public class CardAdvantageStates : CardStates
{
    /// <summary>
    /// ApplyCardAdvantageState writes to the target card's list, which is this list only when this
    /// object belongs to the target.
    /// </summary>
    public List<CardAdvantageState> advantageStates;
    /// <summary>
    /// Only Unusal stores a duration here, keyed by state, so each state holds one entry at most.
    /// </summary>
    public Dictionary<CardAdvantageState,int> advantageStateDuration;
    public CardAdvantageStates()
    {
        advantageStates = new List<CardAdvantageState>();
        advantageStateDuration = new Dictionary<CardAdvantageState, int>();
    }
    public void ApplyCardAdvantageState(RuntimeCard invokerCard,RuntimeCard targetCard,CardAdvantageState applyState,int duration=0)
    {

        Debug.Log("ApplyCardAdvantageState Invoked");
        // The state goes to the target's list while any duration is kept on this object, so the
        // two sit together only when this object is the target's.
        targetCard.cardAdvantageStates.advantageStates.Add(applyState);
        CardEffectState tempData = new CardEffectState();
        tempData.DisadvantageStateName = CardDisadvantageState.None;
        tempData.AdvantageStateName = applyState;
        tempData.StateAdded = true;
        tempData.invokerCard = invokerCard.instanceId;
        tempData.targetCard = targetCard.instanceId;
        tempData.targetPlayer = targetCard.ownerPlayer.netId;
        switch (applyState)
        {
            case CardAdvantageState.AbilityReflex:
                Debug.Log("State is applied,nothing else required");
                break;
            case CardAdvantageState.Unusal:
                // Covers the public field having been set to null after construction.
                if (advantageStateDuration == null)
                {
                    advantageStateDuration = new Dictionary<CardAdvantageState, int>();
                 
                }
                // A second apply before the first is removed sets the duration anew.
                advantageStateDuration[CardAdvantageState.Unusal] = duration;
                Debug.Log("Unusal State applied, you will avoid damage");
                break;
            case CardAdvantageState.ActionRestore:
              // Passing true makes the card interactable again, the reverse of what the
              // disadvantage states do; the flag set is this object's isPlayable.
              tempData=  Cardinteractability(targetCard, tempData,true);
                break;
        }
        SendCardState(tempData);
    }
}
