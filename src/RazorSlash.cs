/*
 * Ability that passes ConstantValue to UpdateAttack for up to nbowncard owner cards and
 * -ConstantValue to UpdateLife for up to nbopponentcard opponent cards, both in target order.
 * Target order is ItemsGenerator's cards list or, when it is empty, all creatures by ascending
 * CardRank. Ability cards are skipped on both sides. checkAbilities requires at least nbowncard
 * cards on the current board and nbopponentcard on the opponent board.
 */
using CCGKit;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "RazorSlash", menuName = "CreatureAbility/RazorSlash")]
public class RazorSlash : CreatureAbilities
{
    public int nbowncard;
    public int nbopponentcard;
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

        if (boardCreature.Count > 0)
        {
            int increaseNb = 0;
            foreach (BoardCreature boardCreatureCard in boardCreature)
            {
                // The cap is tested per card rather than breaking, so the loop still walks the
                // whole list after nbowncard cards are raised.
                if (increaseNb < nbowncard)
                {
                    if (ownerCard.Contains(boardCreatureCard))
                    {
                        // The Attack test admits zero, so a card with 0 attack still counts toward
                        // nbowncard.
                        if (boardCreatureCard.card.cardType.name != "Ability" && boardCreatureCard.card.namedStats["Attack"].effectiveValue >= 0)
                        {
                            UpdateAttack(ConstantValue, boardCreatureCard.card, creature.card);
                            increaseNb++;
                        }
                    }
                }
            }
        }
        if(opponentCards.Count > 0)
        {
            int decreaseNb = 0;
            foreach (BoardCreature boardCreatureCard in boardCreature)
            {
                if (decreaseNb < nbopponentcard)
                {
                    if (opponentCards.Contains(boardCreatureCard))
                    {
                        // Life of exactly zero also qualifies, so with nbopponentcard 1 a 0-life
                        // card earlier in order takes the hit instead of a later live one.
                        if (boardCreatureCard != null && boardCreatureCard.card.cardType.name != "Ability" && (boardCreatureCard.card.namedStats["Life"].effectiveValue >= 0))
                        {
                            UpdateLife(-ConstantValue, boardCreatureCard.card, creature.card);
                            decreaseNb++;
                        }
                    }
                }
            }
        }
        // Returns false only when both lists are empty.
        if (boardCreature.Count == 0 && opponentCards.Count == 0)
        {
            return false;
        }
        return true;
    }
    public override bool checkAbilities(int currentBoardZoneCount, int opponentBoardZoneCount)
    {
        if (currentBoardZoneCount >= nbowncard && opponentBoardZoneCount >= nbopponentcard)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
