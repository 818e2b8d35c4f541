/*
 * Hits distinct random cards in the target player's Board zone with a Life modifier of value, then
 * hits one more random card with a fixed loss of ExtraDamageAmount. Up to TargetCardNumber
 * different cards are picked first. Each stage is reported through its own SetAbilityData call.
 */
using CCGKit;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName ="RingofConditions",menuName ="CreatureAbility/Fusion/RingofConditions")]
public class RingofConditionsFusion : CreatureAbilities
{
    /// <summary>
    /// Defaults to 2. Fewer cards are picked when the board holds fewer.
    /// </summary>
    public int TargetCardNumber=2;
    public int ExtraDamageAmount=20;
    public override void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        base.CardAbilityInvoke(invokerCard, invokerPlayer, targetCard, targetPlayer);

        var cards = targetPlayer.namedZones["Board"].cards;

        Dictionary<int, RuntimeCard> targetCards = new Dictionary<int, RuntimeCard>();
        List<RuntimeCard> selectedCards = new List<RuntimeCard>();
        int pickedCount = 0;
        int index = 0;
        // The clamp goes to a local, so a small board leaves TargetCardNumber as configured for
        // later invokes of this asset.
        int targetCardNumber = TargetCardNumber;
        if (cards.Count < targetCardNumber)
            targetCardNumber = cards.Count;
        // Indices are redrawn until enough distinct ones are found: the dictionary keys reject
        // repeats, and the clamp above keeps the loop finite. Random.Range with int bounds
        // excludes the upper bound, so every index is a valid board slot.
        while(pickedCount < targetCardNumber)
        {
            index = Random.Range(0, cards.Count);

            if (!targetCards.ContainsKey(index))
            {
                targetCards.Add(index, cards[index]);

                selectedCards.Add(cards[index]);
                pickedCount++;
            }
        }

        Modifier modifier = new Modifier(Mathf.RoundToInt(value), 0);
        // targetCards and selectedCards grow together, so their counts match.
        int[] cardsId = new int[targetCards.Count];
        int[] tempVals = new int[targetCards.Count];
        // Index i fills slot i, so ids and amounts keep pick order.
        for (int i = selectedCards.Count - 1; i >= 0; i--)
        {         
            cardsId[i] = selectedCards[i].instanceId;
            tempVals[i] = Mathf.RoundToInt(value);
            selectedCards[i].namedStats["Life"].AddModifier(modifier);
        }
        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, cardsId, null, null, tempVals, null);
        // The extra target is drawn independently, so it may be a card already hit above. An empty
        // board has none.
        if (cards.Count == 0)
            return;
        index = Random.Range(0, cards.Count);
        // ExtraDamageAmount is taken off the card's Life.
        modifier = new Modifier(-ExtraDamageAmount, 0);
        cardsId = new int[1];
        tempVals = new int[1];
        cardsId[0] = cards[index].instanceId;
        tempVals[0] = -ExtraDamageAmount;
        cards[index].namedStats["Life"].AddModifier(modifier);
        // This second report carries only the extra hit.
        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, cardsId, null, null, tempVals, null);

    }
}
