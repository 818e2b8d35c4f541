/*
 * Heals one allied creature that has lost at least 20 life, then damages up to two opponent
 * creatures by DamageCard. Targets come in list order, with a fallback to all creatures sorted by
 * ascending CardRank. checkAbilities allows use only when the own board has cards and the opponent
 * board has at least two.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using CCGKit;

[CreateAssetMenu(fileName = "EvolveRush", menuName = "CreatureAbility/EvolveRush")]
public class EvolveRush : CreatureAbilities
{
    public int DamageCard;
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int handzoneCard = 0)
    {
        var localcards = ItemsGenerator.instance.cards;
        if (localcards.Count == 0 && ItemsGenerator.instance.returnAllCreature().Count > 0)
        {
            var copy = ItemsGenerator.instance.returnAllCreature();
            copy.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
            localcards = copy;
        }
        checkEffect(ownerCard, opponentCards, creature, localcards);
        if (localcards.Count == 0)
        {
            return false;
        }

        return true;
    }

    void checkEffect(List<BoardCreature> ownercards, List<BoardCreature> opponentcards, BoardCreature thisCreature, List<BoardCreature> creatures)
    {
        foreach (var item in creatures)
        {
            // Example: original 60 with effective 40 qualifies and effective 41 does not; only the
            // first such ally is healed by ConstantValue.
            if ( item != null && item.card.cardType.name != "Ability" && item.card.namedStats["Life"].originalValue >= (item.card.namedStats["Life"].effectiveValue + 20) && ownercards.Contains(item))
            {
              
                UpdateLife(ConstantValue, item.card, thisCreature.card);
                break;
            }


        }
        var hits = 0;
        foreach (var item in creatures)
        {
            // This pass checks original life, not effective life, so opponents already at zero
            // life can still take a hit.
            if ( item != null && item.card.cardType.name != "Ability" && item.card.namedStats["Life"].originalValue > 0 )
            { 
                // The stop check runs at the next qualifying entry after two hits.
                if (hits == 2)
                    break;
                if (opponentcards.Contains(item))
                {
                    UpdateLife(-DamageCard, item.card, thisCreature.card);
                    hits++;
                }
            }


        }
    }
    public override bool checkAbilities(int currentBoardZoneCount, int opponentBoardZoneCount)
    {
        if (currentBoardZoneCount > 0 && opponentBoardZoneCount >= 2)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
