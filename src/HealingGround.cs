/*
 * Raises the Attack and Life of each creature in ownerCard by ConstantValue, with the caster's
 * card as the source. checkAbilities allows the ability only when the owner's board zone count is
 * above zero.
 */
using CCGKit;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "HealingGround", menuName = "CreatureAbility/HealingGround")]
public class HealingGround : CreatureAbilities
{
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard, int handzoneCard=0)
    {
        if (ownerCard.Count > 0)
        {
            foreach (var card in ownerCard)
            {
                UpdateAttackAndLife(ConstantValue,card.card,creature.card, ConstantValue);
            }
                 
        }
        // False only for an empty owner list, in which case nothing was changed.
        if(ownerCard.Count==0)
            return false;
        return true;
    }
    public override bool checkAbilities(int currentBoardZoneCount, int opponentBoardZoneCount)
    {
        return currentBoardZoneCount > 0;
    }
}
