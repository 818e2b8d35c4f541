/*
 * Adds one life modifier to every card on the target player's board and reports the affected ids
 * and amounts through SetAbilityData. The modifier is the base value, plus BonusAttack when enough
 * cards on the invoker owner's board share the invoker's element. Nothing happens when the target
 * board is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using CCGKit;

[CreateAssetMenu (fileName = "Awakening", menuName = "CreatureAbility/Fusion/Awakening")]
public class AwakeningFusion : CreatureAbilities
{
    public int BonusAttack = 10;
    public int CommonElementCount = 1;
    
    public override void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        base.CardAbilityInvoke(invokerCard,invokerPlayer,targetCard, targetPlayer);

        List<RuntimeCard> cardSet = targetPlayer.namedZones["Board"].cards;
        if(cardSet.Count <= 0)
        {
            return;
        }

        List<RuntimeCard> invokerCards =  invokerCard.ownerPlayer.namedZones["Board"].cards;
        int cardCountOfSameElement = 0;
        
        // The invoker itself is counted if it sits on its owner's board, so with the default
        // CommonElementCount of 1 the bonus then always applies.
        foreach (RuntimeCard boardCard in invokerCards)
        {
            if(boardCard.elementType.CurrentElement == invokerCard.elementType.CurrentElement)
            {
                cardCountOfSameElement ++;
            }
        }

        // With the defaults, value 5 and one matching card give 15, and with no match it stays 5.
        int adjustedValue = (int)value;
        if(cardCountOfSameElement >= CommonElementCount)
        {
            adjustedValue += BonusAttack;
        }

        Modifier mod = new Modifier(adjustedValue, 0);

        int[] cardInstanceIds = new int[cardSet.Count];
        int[] cardLifeModifTargets = new int[cardSet.Count];

        for(int i = cardSet.Count - 1; i >= 0; i--)
        {
            cardInstanceIds[i] = cardSet[i].instanceId;
            cardLifeModifTargets[i] = adjustedValue;
            cardSet[i].namedStats["Life"].AddModifier(mod);
        }

        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, cardInstanceIds, null, null, cardLifeModifTargets, null, 0, 0, 0, 0);
    }
}
