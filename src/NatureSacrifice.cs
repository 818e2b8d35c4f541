/*
 * Ability that walks owner cards with Life above zero in target order, passing -Damage to
 * UpdateLife for the first and ConstantValue as both attack and life to UpdateAttackAndLife for
 * each later one, up to nbcount cards in all. Target order is ItemsGenerator's cards list or, when
 * it is empty, all creatures by ascending CardRank. checkAbilities requires at least three cards
 * on the current board.
 */
using CCGKit;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NatureSacrifice", menuName = "CreatureAbility/NatureSacrifice")]
public class NatureSacrifice : CreatureAbilities
{
    public int nbcount;
    public int Damage;
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int handzoneCard = 0)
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
        // Counts affected cards; with nbcount 3 the first live card takes Damage, the next two get
        // ConstantValue, and a fourth live card triggers the early return.
        int nb = 0;
        foreach (BoardCreature boardCreatureCard in boardCreature)
        {
            if (ownerCard.Contains(boardCreatureCard))
            {
                if (boardCreatureCard.card.namedStats["Life"].effectiveValue > 0)
                {
                    if (nb >= nbcount)
                    {
                        return true;
                    }
                    if(nb == 0)
                    {
                       UpdateLife(-Damage, boardCreatureCard.card, creature.card);
                        nb++;                       
                    }
                    else
                    {
                        UpdateAttackAndLife(ConstantValue, boardCreatureCard.card, creature.card, ConstantValue);                      
                        nb++;                        
                    }                   
                }
            }
        }       
        // Reached when fewer than nbcount live owner cards exist; the result then depends only on
        // whether ownerCard was empty.
        if (ownerCard.Count == 0)
        {
            return false;
        }
        return true;
    }

    public override bool checkAbilities(int currentBoardZoneCount, int opponentBoardZoneCount)
    {
        if (currentBoardZoneCount >= 3)
        {
            return true;
        }
        else
        {
            return false;   
        }
    }
}
