/*
 * Applies value as a Life modifier to every card on the target player's board and reports it. It
 * then heals each other card on the invoker's own board by healValue and reports that separately.
 */
using UnityEngine;
using CCGKit;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "CureToRestore", menuName = "CreatureAbility/Fusion/CureToRestore")]
public class CureToRestoreFusion : CreatureAbilities
{
    public int healValue=10;

    public override  void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        Debug.Log("Cure To Restore Invoked");
        base.CardAbilityInvoke(invokerCard, invokerPlayer, targetCard, targetPlayer);

        // This list is taken from the invoker card's owner, not from the invokerPlayer argument.
        List<RuntimeCard> invokerCards = invokerCard.ownerPlayer.namedZones["Board"].cards;

        //Damge Part
        List<RuntimeCard> cards = targetPlayer.namedZones["Board"].cards;
        int[] values1 = new int[cards.Count];
        int[] values2 = new int[cards.Count];
        Modifier debuff = new Modifier(Mathf.RoundToInt(value));
        for (int i = cards.Count - 1; i >= 0; i--)
        {
            values1[i] = cards[i].instanceId;
            values2[i] = Mathf.RoundToInt(value);
            cards[i].namedStats["Life"].AddModifier(debuff);
        }
        Debug.Log("DamgePart Sent");
        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, values1, null, null, values2, null);

        //Heal part
        if(invokerCards.Count <= 1)
        {
            // With one card or none, there is nothing besides the invoker to heal, so no heal
            // report is sent.
            return;
        }
        // Sized for every board card but the invoker, and the index check below keeps writes
        // inside it. If the invoker is not on this board, the last other card has no slot and is
        // not healed.
        values1 = new int[invokerCards.Count - 1];
        values2 = new int[invokerCards.Count - 1];

        Modifier buff = new Modifier(healValue);
        int index = 0;
        for (int i = 0; i < invokerCards.Count; i++)
        {
            if (invokerCards[i] != invokerCard && index < values1.Length)
            {
                values1[index] = invokerCards[i].instanceId;
                values2[index] = Mathf.RoundToInt( healValue);
                invokerCards[i].namedStats["Life"].AddModifier(buff);
                index++;
            }
            
        }

        Debug.Log("Heal Part Sent");
        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, null, values1, values2, null, null);
    }
}
