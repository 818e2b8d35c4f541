/*
 * Damages up to nbCard opponent creatures by Dammage, in list order with the ascending CardRank
 * fallback. checkAbilities allows use only when the opponent board holds at least nbCard cards.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using CCGKit;

[CreateAssetMenu(fileName = "FlameRain", menuName = "CreatureAbility/FlameRain")]
public class FlameRain : CreatureAbilities
{
    public int Dammage;
    public int nbCard;
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard, int handzoneCard = 0)
    {
        var localcards = ItemsGenerator.instance.cards;
        if (localcards.Count == 0 && ItemsGenerator.instance.returnAllCreature().Count > 0)
        {
            var copy = ItemsGenerator.instance.returnAllCreature();
            copy.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
            localcards = copy;
        }
        int hits = 0;
        foreach (var item in localcards)
        {
            if ( item != null && item.card.cardType.name != "Ability" && item.card.namedStats["Life"].effectiveValue > 0)
            {
                // Once the limit is reached, the method returns true at the next live, non-ability
                // entry and skips the empty-opponent check; with nbCard 0, the first such entry
                // returns at once with no damage.
                if (hits >= nbCard)
                {
                    return true;
                }
                if (opponentCards.Contains(item))
                {
                    UpdateLife(-Dammage, item.card, creature.card);
                    hits ++;
                }
                
            }
           
        }
        // Reached when the list runs out before the limit.
        if (opponentCards.Count == 0 )
        {
            return false;
        }
        return true;
    }
    public override bool checkAbilities(int currentBoardZoneCount,int opponentBoardZoneCount)
    {
        if (opponentBoardZoneCount >= nbCard)
        {
            return true;
        }
        return false;
    }
}
