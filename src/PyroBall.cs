/*
 * Ability that passes -ConstantValue to UpdateLife for the first opponent card, in target order,
 * whose element type is set and differs from NoElement, and stops after that one card. Target
 * order is ItemsGenerator's cards list or, when it is empty, all creatures by ascending CardRank.
 */
using CCGKit;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "PyroBall", menuName = "CreatureAbility/PyroBall")]
public class PyroBall : CreatureAbilities
{
    public Element NoElement;
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int handzoneCard = 0)
    {
        return DammageCards(opponentCards, creature);
    }

    public bool DammageCards(List<BoardCreature> opponentCards, BoardCreature creature)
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
        foreach (BoardCreature boardCreatureCard in boardCreature)
        {
            if (opponentCards.Contains(boardCreatureCard))
            {
                RuntimeCard rcd = boardCreatureCard.card;
                // SetupElement is called only for cards above zero Life, so the element test below
                // sees whatever elementType a card at zero or below already has.
                if (rcd.namedStats["Life"].effectiveValue > 0)
                {
                    rcd.SetupElement();
                }
                if (rcd.elementType != null && rcd.elementType.CurrentElement != NoElement)
                {
                    UpdateLife(-ConstantValue, rcd, creature.card);
                    break;
                }
            }
        }
        // The result reflects whether the target list was empty, not whether a card was hit.
        if (boardCreature.Count == 0)
        {
            return false;
        }
        return true;
    }
}
