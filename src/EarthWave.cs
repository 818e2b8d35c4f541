/*
 * Deals ConstantValue damage to every opponent creature that still has life, with the caster as
 * source. CheckCards returns false only when the opponent list is empty, and then no damage is
 * dealt.
 */
using System.Collections.Generic;
using UnityEngine;
using CCGKit;
using System;

[CreateAssetMenu(fileName = "EarthWave", menuName = "CreatureAbility/EarthWave")]
public class EarthWave : CreatureAbilities
{
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int handzoneCard = 0)
    {
        if (ItemsGenerator.instance.cards.Count == 0 && ItemsGenerator.instance.OpponentCreatureCards.Count>0)
        {
            var copy = ItemsGenerator.instance.returnAllCreature();
            copy.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
        }
        Decrease(opponentCards, creature);
        if (opponentCards.Count == 0)
        {
            return false;
        }
        return true;
    }
    void Decrease(List<BoardCreature> opponentCards , BoardCreature thiscreature)
    {
        
        foreach (var item in opponentCards)
        {
            // Creatures at zero life or below are skipped, so they take no further damage.
            if (item.card.namedStats["Life"].effectiveValue > 0)
            {
                UpdateLife(-ConstantValue, item.card, thiscreature.card);

            }
        }
    }


}
