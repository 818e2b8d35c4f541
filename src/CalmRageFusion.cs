/*
 * Scales one Life modifier by how many allies share the invoker's element, then applies it to
 * every card on the target player's board. The base amount is value. The matching count comes from
 * the invoker card's owner's board. The final figure is reported through SetAbilityData as one id
 * and one damage entry per target card.
 */
using UnityEngine;
using CCGKit;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "CalmRage", menuName = "CreatureAbility/Fusion/CalmRage")]
public class CalmRageFusion : CreatureAbilities
{
    public int MatchElementsAmount;
    public int BoostAmount=10;

    public override  void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        base.CardAbilityInvoke(invokerCard, invokerPlayer, targetCard, targetPlayer);

        float AbilityDamage = value;

        List<RuntimeCard> cardList = invokerCard.ownerPlayer.namedZones["Board"].cards;

        int MatchedElements = 0;
        Debug.Log("Element of invoker Card=" + invokerCard.elementType.CurrentElement);
        foreach (RuntimeCard eachCardElementCheck in cardList)
        {
            Debug.Log("Element of Card=" + eachCardElementCheck.elementType.CurrentElement);
            // Only cards other than the invoker count, so an invoker alone on its board gives 0
            // matches.
            if (eachCardElementCheck.elementType.CurrentElement == invokerCard.elementType.CurrentElement && eachCardElementCheck!=invokerCard)
            {
                MatchedElements++;
            }
        }
        Debug.Log("Matched Elements=" + MatchedElements);

        // With MatchElementsAmount left at its default of 0, the boost always applies. Example:
        // value 30, threshold 2 and two matches gives 40.
        if (MatchedElements >= MatchElementsAmount) {
            AbilityDamage += BoostAmount;
        }
        Debug.Log("Damage=" + AbilityDamage);
        // A single Modifier instance is shared by every target card's Life stat.
        Modifier debuff = new Modifier(Mathf.RoundToInt(AbilityDamage));


        List<RuntimeCard> cards = targetPlayer.namedZones["Board"].cards;
        int[] targetCardIds = new int[cards.Count];
        int[] damageValues = new int[cards.Count];
        for (int i = 0; i < cards.Count; i++)
        {
            targetCardIds[i] = cards[i].instanceId;
            damageValues[i] = Mathf.RoundToInt(AbilityDamage);
        }

        for (int i = cards.Count - 1; i >= 0; i--)
        {
            cards[i].namedStats["Life"].AddModifier(debuff);
        }

        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, targetCardIds, null, null, damageValues, null);
    }
}
