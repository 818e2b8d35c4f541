/*
 * Cuts the attack of each opponent creature of the Decreaseelement element, returning false when
 * there are no opponents.
 */
using UnityEngine;
using System.Collections.Generic;
using CCGKit;

[CreateAssetMenu(fileName = "ElementalNerf", menuName = "CreatureAbility/ElementalNerf")]
public class ElementalNerf : CreatureAbilities
{
    public Element Decreaseelement;
    public int percentage;

    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int h = 0)
    {
        foreach (var item in opponentCards)
        {
            RuntimeCard card = item.card;
            card.SetupElement();
            if (card.elementType != null)
            {
                if (card.elementType.CurrentElement == Decreaseelement && item.card.namedStats["Attack"].effectiveValue>0)
                {
                    int value = item.card.namedStats["Attack"].effectiveValue;
                    // percentage is used as a divisor, not a percent: attack 40 with percentage 4
                    // loses 10, and a percentage of zero makes the division throw.
                    value = value / percentage;
                    UpdateAttack(-value, item.card, creature.card);
                }
            }
        }
        if (opponentCards.Count == 0)
        {
            return false;
        }
        return true;
    }

}
