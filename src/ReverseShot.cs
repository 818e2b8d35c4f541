/*
 * Weakens one opposing creature's attack. It takes ItemsGenerator's card list, or all creatures
 * sorted by ascending CardRank when that list is empty, and hands it to DecreaseOpponentCard,
 * which lowers the attack of the first qualifying opponent. The return value only tells whether
 * that candidate list had any entries.
 */
using CCGKit;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ReverseShot", menuName = "CreatureAbility/ReverseShot")]
public class ReverseShot : CreatureAbilities
{
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard, int handzoneCard = 0)
    {
        List<BoardCreature> boardCreature;
        boardCreature = ItemsGenerator.instance.cards;
        // The fallback list is sorted so lower ranks are checked, and hit, first.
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

        DecreaseOpponentCard(opponentCards, creature, boardCreature);
        // True is returned even when no opponent qualified, as long as the candidate list was
        // non-empty.
        if (boardCreature.Count == 0)
        {
            return false;
        }
        return true;
    }

    private void DecreaseOpponentCard(List<BoardCreature> opponentCards, BoardCreature creature, List<BoardCreature> creatures)
    {
        foreach (BoardCreature boardCreatureCard in creatures)
        {
            // Null entries are skipped rather than ending the search.
            if (boardCreatureCard != null)
            {
                // Only the first opponent creature with positive attack, in rank order, loses
                // ConstantValue attack.
                if (boardCreatureCard.card.cardType.name != "Ability" && boardCreatureCard.card.namedStats["Attack"].effectiveValue > 0 && opponentCards.Contains(boardCreatureCard))

                {
                    UpdateAttack(-ConstantValue, boardCreatureCard.card, creature.card);
                    break;
                }
            }
        }
    }
}
