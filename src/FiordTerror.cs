/*
 * Cuts the attack of one opponent card by a percentage of its current attack. CheckCards hands the
 * opponent list and caster to Decrease, which walks the shared ItemsGenerator card list, or every
 * creature sorted by ascending CardRank when that list is empty, and lowers only the first
 * qualifying card. The return value only reports whether opponentCards was non-empty, not whether
 * any attack changed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using CCGKit;

[CreateAssetMenu(fileName = "FiordTerror", menuName = "CreatureAbility/FiordTerror")]
public class FiordTerror : CreatureAbilities
{
    public int percent;
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int handzoneCard = 0)
    {
       
        Decrease(opponentCards, creature);
        if (opponentCards.Count == 0)
        {
            return false;
        }
          
        return true;
    }
    /// <summary>
    /// Lowers attack of only the first opponent card in rank order that has attack above zero.
    /// </summary>
    void Decrease(List<BoardCreature> opponentCards , BoardCreature thiscreature)
    {
        var localcards = ItemsGenerator.instance.cards;
        if (localcards.Count == 0 && ItemsGenerator.instance.returnAllCreature().Count > 0)
        {
            var copy = ItemsGenerator.instance.returnAllCreature();
            copy.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
            localcards = copy;
        }
        foreach (var item in localcards)
        {
            if ( item != null && item.card.cardType.name != "Ability" && item.card.namedStats["Attack"].effectiveValue > 0 && opponentCards.Contains(item))
            {
                int attack = item.card.namedStats["Attack"].effectiveValue;
                // Example: attack 50 at percent 30 gives a reduction of 15; integer math
                // truncates.
                int reduction = attack * percent /100;
                
                // The reduction is negated so UpdateAttack lowers the stat; thiscreature is
                // dereferenced here, so a null caster fails once a card qualifies.
                UpdateAttack(-reduction, item.card, thiscreature.card);
                return;
            }

        }
    }
}
