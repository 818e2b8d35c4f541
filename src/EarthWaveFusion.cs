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

        if(invokerCard.currentEffectCreature==0)
        {
            List<RuntimeCard> opponentCards = targetPlayer.namedZones["Board"].cards;
            int[] values1 = new int[opponentCards.Count];
            int[] values2 = new int[opponentCards.Count];
            Modifier debuff = new Modifier(-DamageAmount);


            for (int i = opponentCards.Count - 1; i >= 0; i--)
            {
                values1[i] = opponentCards[i].instanceId;
                values2[i] = -DamageAmount;
                opponentCards[i].namedStats["Life"].AddModifier(debuff);
            }
            Debug.Log("Earth Wave Fusion Ability1 Invoked");
            SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, values1, null, null, values2, null);
        }
        
        if (invokerCard.currentEffectCreature > 0)
        {
            int[] values1 = new int[1];
            int[] values2 = new int[1];
            Modifier buff = new Modifier(Mathf.RoundToInt(value));
            
            invokerCard.namedStats["Attack"].AddModifier(buff);
            values1[0] = invokerCard.instanceId;
            values2[0] = Mathf.RoundToInt(value);
            
            Debug.Log("Earth Wave Fusion Ability2 Invoked");
            SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, null, values1, null, null, values2);
        }
        // The counter advances on every call, so the damage branch runs only once per card.
        invokerCard.currentEffectCreature++;
    }
}
