/*
 * Runs three buffs on the invoking player's board in a fixed order, and each is reported by its
 * own SetAbilityData call. First, one random card gets a flat Life boost. Next, every Water card
 * gets value added to Attack and to Life. Last, another random card gets a Life modifier equal to
 * that card's current effective Life.
 */
using UnityEngine;
using System.Collections.Generic;
using CCGKit;

[CreateAssetMenu(fileName = "ColdAnger", menuName = "CreatureAbility/Fusion/ColdAnger")]
public class ColdAngerFusion : CreatureAbilities
{
    public int RandomBoost = 10;
    public override  void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        base.CardAbilityInvoke(invokerCard, invokerPlayer, targetCard, targetPlayer);

        List<RuntimeCard> cardList = invokerPlayer.namedZones["Board"].cards;

        // Random.Range with int bounds excludes the upper bound, so the index is drawn from the
        // list's positions.
        int index = Random.Range(0, cardList.Count);

        Modifier buff = new Modifier(RandomBoost);

        cardList[index].namedStats["Life"].AddModifier(buff);

        int[] values1 = new int[1];
        int[] values2 = new int[1];
        values1[0] = cardList[index].instanceId;
        values2[0] = RandomBoost;

        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, null, values1, values2, null, null);

        // Two separate Modifier objects are made, so the Attack and Life stats each hold their
        // own. Both are rounded from value, so 7.6 gives 8.
        Modifier lifeBuff = new Modifier(Mathf.RoundToInt(value));
        Modifier attackBuff = new Modifier(Mathf.RoundToInt(value));

        List<RuntimeCard> waterCards = new List<RuntimeCard>();    
        foreach (RuntimeCard card in cardList)
        {

            if (card.elementType.CurrentElement == Element.Water)
            {
                waterCards.Add(card);
                card.namedStats["Attack"].AddModifier(attackBuff);
                card.namedStats["Life"].AddModifier(lifeBuff);
            }

        }

        values1 = new int[waterCards.Count];
        values2 = new int[waterCards.Count];
        int[] values3 = new int[waterCards.Count];
        for (int i = 0; i < waterCards.Count; i++)
        {
            values1[i] = waterCards[i].instanceId;
            values2[i] = Mathf.RoundToInt(value);
            values3[i] = Mathf.RoundToInt(value);
        }


        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, null, values1, values2, null, values3);

        cardList = invokerPlayer.namedZones["Board"].cards;

        values1 = new int[1];
        int[] values4 = new int[1];
        // This draw is independent of the first, so the same card can be picked twice.
        index = Random.Range(0, cardList.Count);
        values1[0] = cardList[index].instanceId;
        // This is read after the earlier buffs, so Life gained in the first two steps is counted
        // in the amount added here.
        values4[0] = cardList[index].namedStats["Life"].effectiveValue;

        Modifier doublingBuff = new Modifier(cardList[index].namedStats["Life"].effectiveValue);

        cardList[index].namedStats["Life"].AddModifier(doublingBuff);

        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, values1, null, null, values4, null);
    }
}
