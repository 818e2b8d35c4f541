/*
 * Picks one random card from the target player's board, adds a Life modifier of value that carries
 * duration, and reports that card and amount in one SetAbilityData call.
 */
using UnityEngine;
using CCGKit;
using System.Collections.Generic;

/// <summary>
/// Puts a timed Life modifier, lasting duration, on one random enemy board card. It does nothing
/// when that board is empty.
/// </summary>
[CreateAssetMenu(fileName = "HeatAndHeal", menuName = "CreatureAbility/Fusion/HeatAndHeal")]
public class HeatAndHealFusion : CreatureAbilities
{
    public int reduceAmount = 10;

    public override  void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        base.CardAbilityInvoke(invokerCard, invokerPlayer, targetCard, targetPlayer);
        Debug.Log("HeatAndHeal Invoked");
        List<RuntimeCard> cardList = targetPlayer.namedZones["Board"].cards;
        if (cardList.Count <=0)
        {
            return;
        }
        // Int bounds exclude the maximum, so a board of 3 gives indices 0 to 2. The empty-board
        // return above keeps this range from being empty.
        int randomIndex = UnityEngine.Random.Range(0, cardList.Count);
        int[] values1 = new int[1];
        Debug.Log("cardList=" + cardList.Count);
        Debug.Log("randomCardVal=" + randomIndex);
        values1[0] = cardList[randomIndex].instanceId;
        int[] values2 = new int[1];

        values2[0] = Mathf.RoundToInt(value);

        // The reported amount is the rounded value without the duration. Example: value 9.6 gives
        // 10 both here and in the report.
        Modifier debuff1 = new Modifier(Mathf.RoundToInt(value), duration);
        cardList[randomIndex].namedStats["Life"].AddModifier(debuff1);

        Debug.Log("After Cards=" + targetPlayer.namedZones["Board"].cards.Count);
        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, values1, null, null, values2, null);

    }
}
