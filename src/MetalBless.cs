/*
 * Ability that passes each of up to two damaged owner cards the gap between its original and
 * current Life through UpdateLife, then passes -ConstantValue for every opponent card. Owner
 * targets follow ItemsGenerator's cards list, or all creatures in ascending CardRank when that
 * list is empty; opponent cards keep the caller's order. It reports failure only when both sides'
 * lists are empty.
 */
using CCGKit;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "MetalBless", menuName = "CreatureAbility/MetalBless")]
public class MetalBless : CreatureAbilities
{
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard, int handzoneCard = 0)
    {
        List<BoardCreature> boardCreature;
        boardCreature = ItemsGenerator.instance.cards;
        if (boardCreature.Count == 0)
        {
            if (ItemsGenerator.instance.returnAllCreature(-1).Count > 0)
            {
                List<BoardCreature> boardCreatures = ItemsGenerator.instance.returnAllCreature(-1);
                boardCreatures.Sort(
                          (BoardCreature x, BoardCreature y) => { return x.CardRank.CompareTo(y.CardRank); });
                boardCreature = boardCreatures;
            }
        }

        Increase(creature, ownerCard, boardCreature);
        Decrease(creature, opponentCards);
        if (ownerCard.Count == 0 && opponentCards.Count == 0)
        {
            return false;
        }
        return true;
    }

    private void Increase(BoardCreature thisCreature, List<BoardCreature> ownerCard, List<BoardCreature> creatures)
    {
        int increaseNb = 0;
        foreach (BoardCreature boardCreatureCard in creatures)
        {
            // The ability's own creature is never one of the two owner targets.
            if (boardCreatureCard != thisCreature)
            {
                if (ownerCard.Contains(boardCreatureCard))
                {
                    if (increaseNb >= 2)
                    {
                        return;
                    }
                    RuntimeCard rcd = boardCreatureCard.card;
                    // The amount is originalValue minus effectiveValue, e.g. 6 and 2 give +4;
                    // undamaged cards are skipped and do not count toward the two.
                    if (rcd.namedStats["Life"].originalValue > rcd.namedStats["Life"].effectiveValue)
                    {
                        UpdateLife(rcd.namedStats["Life"].originalValue - rcd.namedStats["Life"].effectiveValue, rcd, thisCreature.card);
                        increaseNb++;
                    }                    
                }
            }
        }
    }
    private void Decrease(BoardCreature thisCreature, List<BoardCreature> opponentCards)
    {
        foreach (BoardCreature boardCreatureCard in opponentCards)
        {
            // Unlike the owner side, no cap or Life check applies here.
            UpdateLife(-ConstantValue, boardCreatureCard.card, thisCreature.card);
        }
    }

}
