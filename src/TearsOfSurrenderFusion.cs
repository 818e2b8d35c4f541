/*
 * Adds a Life modifier to every card in the invoker's own Board zone. Each amount is computed from
 * that card's original Life, its effective Life and value. All ids and amounts are reported in one
 * SetAbilityData call.
 */
using CCGKit;
using UnityEngine;
[CreateAssetMenu(fileName ="TearsOfSurrender",menuName ="CreatureAbility/Fusion/TearsOfSurrender")]
public class TearsOfSurrenderFusion : CreatureAbilities
{
    public override void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        base.CardAbilityInvoke(invokerCard, invokerPlayer, targetCard, targetPlayer);
        var cards = invokerPlayer.namedZones["Board"].cards;
        int[] cardsId =new int[cards.Count];
        int[] tempVals = new int[cards.Count];
        // index moves alongside the foreach, so the arrays follow board order.
        int index = 0;
        foreach (var card in cards)
        {
            int originalLife = card.namedStats["Life"].originalValue;
            int currentLife=card.namedStats["Life"].effectiveValue;
            // Only (int)value is divided by 100, with integer division, before the subtractions.
            // Example: original 10, current 4 and value 250 give 10 - 2 - 4 = 4.
            int modifiedValue = originalLife - ((int)value) / 100 - currentLife;
            Modifier modifier = new Modifier(modifiedValue,0);
            card.namedStats["Life"].AddModifier(modifier);
            cardsId[index] = card.instanceId;
            tempVals[index] = modifiedValue;
            index++;
        }
        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, null, cardsId, tempVals, null, null);
    }
}
