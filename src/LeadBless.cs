/*
 * Ability that passes its life and attack amounts to UpdateAttackAndLife for each owner board card
 * that is not an Ability card, and reports whether the owner had any cards.
 */
using CCGKit;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "LeadBless", menuName = "CreatureAbility/LeadBless")]
public class LeadBless : CreatureAbilities
{
    /// <summary>
    /// Handed to UpdateAttackAndLife for each eligible card: life in the amount slot, attack as the
    /// last argument.
    /// </summary>
    public int life;
    public int attack;
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int handzoneCard = 0)
    {
        return checkEffect(ownerCard, opponentCards, creature);
    }

    private bool checkEffect(List<BoardCreature> ownercards, List<BoardCreature> opponentcards, BoardCreature thisCreature)
    {      
        if (ownercards.Count > 0)
        {
            foreach (BoardCreature boardCreatureCard in ownercards)
            {
                if (boardCreatureCard.card.cardType.name != "Ability")
                {
                    UpdateAttackAndLife(life, boardCreatureCard.card, thisCreature.card, attack);
                }
            }
        }
        if (ownercards.Count == 0)
        {
            return false;
        }
        return true;
    }

    public override bool checkAbilities(int currentBoardZoneCount, int opponentBoardZoneCount)
    {
        return true;
    }
}
