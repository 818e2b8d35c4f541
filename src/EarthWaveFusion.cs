/*
 * Takes a fixed amount of Life from every card on the target player's board on the card's first
 * invoke, and on later invokes adds value to the invoker's own Attack. The per-card
 * currentEffectCreature counter picks the branch and is advanced on each call. Each branch applies
 * its modifiers and then reports the affected ids and amounts in one SetAbilityData call.
 */
using UnityEngine;
using CCGKit;
using System.Collections.Generic;

/// <summary>
/// The first invoke damages all enemy cards. Every later invoke instead raises the invoker's own
/// Attack by value.
/// </summary>
[CreateAssetMenu(fileName = "EarthWave", menuName = "CreatureAbility/Fusion/EarthWave")]
public class EarthWaveFusion : CreatureAbilities
{
    public int DamageAmount = 10;
    public override  void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        Debug.Log("Earth Wave Fusion Invoked");
        base.CardAbilityInvoke(invokerCard, invokerPlayer, targetCard, targetPlayer);
        Debug.Log("EW Effective Creature=="+invokerCard.currentEffectCreature);

        // A counter below zero matches neither branch, so that call only advances it.
        if(invokerCard.currentEffectCreature==0)
        {
            List<RuntimeCard> opponentCards = targetPlayer.namedZones["Board"].cards;
            int[] targetCardIds = new int[opponentCards.Count];
            int[] damageVals = new int[opponentCards.Count];
            // DamageAmount is negated here, so the default 10 takes 10 Life from each card. This
            // branch ignores value.
            Modifier debuff = new Modifier(-DamageAmount);


            for (int i = opponentCards.Count - 1; i >= 0; i--)
            {
                targetCardIds[i] = opponentCards[i].instanceId;
                damageVals[i] = -DamageAmount;
                opponentCards[i].namedStats["Life"].AddModifier(debuff);
            }
            Debug.Log("Earth Wave Fusion Ability1 Invoked");
            SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, targetCardIds, null, null, damageVals, null);
        }
        
        // This is checked separately from the first branch, but the counter is raised only after
        // both, so one call runs at most one branch.
        if (invokerCard.currentEffectCreature > 0)
        {
            int[] invokerCardIds = new int[1];
            int[] attackVals = new int[1];
            Modifier buff = new Modifier(Mathf.RoundToInt(value));
            
            invokerCard.namedStats["Attack"].AddModifier(buff);
            invokerCardIds[0] = invokerCard.instanceId;
            attackVals[0] = Mathf.RoundToInt(value);
            
            Debug.Log("Earth Wave Fusion Ability2 Invoked");
            SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, null, invokerCardIds, null, null, attackVals);
        }
        // The counter advances on every call, so the damage branch runs only once per card.
        invokerCard.currentEffectCreature++;
    }
}
