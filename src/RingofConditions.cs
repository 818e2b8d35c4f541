/*
 * Ability that acts on opponent cards in target order: ItemsGenerator's cards list or, when it is
 * empty, all creatures by ascending CardRank. When the opponent has at most nbCardCount cards, the
 * first live non-Ability one is first hit for its full displayed health and dropped from the list.
 * Then up to nbCardCount live opponent cards take -ConstantValue, and the next one takes its full
 * displayed health. The result only reports whether the opponent list was non-empty.
 */
using CCGKit;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "RingofConditions", menuName = "CreatureAbility/RingofConditions")]
public class RingofConditions : CreatureAbilities
{
    public int nbCardCount;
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

        DecreaseOpponentCard(opponentCards, creature, boardCreature);
        if(opponentCards.Count == 0)
        {
            return false;
        }
        return true;
    }

    private void DecreaseOpponentCard(List<BoardCreature> opponentCards, BoardCreature creature, List<BoardCreature> creatures)
    {
        int decreaseNb = 0;

        if (opponentCards.Count <= nbCardCount)
        {
            BoardCreature destroyedCreature = DestroyCard(opponentCards, creature, creatures);
            if(destroyedCreature != null)
            {
                // Removing it keeps the loop below from hitting the same card again; the list may
                // be ItemsGenerator's own cards list.
                creatures.Remove(destroyedCreature);
            }
        }

        foreach (BoardCreature boardCreatureCard in creatures)
        {
            if (boardCreatureCard != null)
            {
                if (boardCreatureCard.card.cardType.name != "Ability" && boardCreatureCard.card.namedStats["Life"].effectiveValue > 0 && opponentCards.Contains(boardCreatureCard))

                {
                    // After nbCardCount cards take ConstantValue, the next eligible card gets its
                    // whole health; with nbCardCount 2 and four live targets, the first two take
                    // ConstantValue, the third its full health, and the fourth nothing.
                    if (decreaseNb >= nbCardCount)
                    {
                        // Health comes from the parsed healthText label, not namedStats; int.Parse
                        // throws if the text is not a whole number.
                        int life = int.Parse(boardCreatureCard.healthText.text);
                        UpdateLife(-life, boardCreatureCard.card, creature.card);
                        break;
                    }
                    UpdateLife(-ConstantValue, boardCreatureCard.card, creature.card);
                    decreaseNb++;
                }
            }
        }
    }

    private BoardCreature DestroyCard(List<BoardCreature> opponentCards, BoardCreature creature, List<BoardCreature> creatures)
    {       
        foreach (BoardCreature boardCreatureCard in creatures)
        {
            if (boardCreatureCard != null)
            {
                if (boardCreatureCard.card.cardType.name != "Ability" && boardCreatureCard.card.namedStats["Life"].effectiveValue > 0 && opponentCards.Contains(boardCreatureCard))

                {
                    int life = int.Parse(boardCreatureCard.healthText.text);
                    UpdateLife(-life, boardCreatureCard.card, creature.card);
                    return boardCreatureCard;
                }
            }
        }
        return null;
    }
}
