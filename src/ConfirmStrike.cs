/*
 * Creature ability that deals ConstantValue damage to up to nbcard living opposing cards, in the
 * order of ItemsGenerator's card list or, when that is empty, of every creature by ascending
 * CardRank.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ConfirmStrike", menuName = "CreatureAbility/ConfirmStrike")]
public class ConfirmStrike : CreatureAbilities
{
    /// <summary>
    /// Cap on how many opposing cards are hit; with 0 the first opposing card found ends the call
    /// with no damage.
    /// </summary>
    public int nbcard;

    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard, int h = 0)
    {
        CCGKit.GameState gameState = ItemsGenerator.instance.returnGameState();
        UpdatePlayerLife(0, gameState.currentOpponent, creature, false);

        List<BoardCreature> tempcard = ItemsGenerator.instance.cards;
        if (tempcard.Count == 0 && ItemsGenerator.instance.returnAllCreature(-1).Count > 0)
        {


            List<BoardCreature> creatures = ItemsGenerator.instance.returnAllCreature(-1);
            creatures.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));

            
            tempcard = creatures;
        }
        int hits = 0;
        foreach (BoardCreature element in tempcard)
        {
            if (opponentCards.Contains(element))
            {
                // The cap is checked before each further hit, so reaching nbcard returns true only
                // once another opposing card is met; otherwise the loop ends and falls through.
                if (hits >= nbcard)
                    return true;
                if (element.card.namedStats["Life"].effectiveValue > 0)
                {
                    UpdateLife(-ConstantValue, element.card, creature.card);
                    hits++;
                }
            }
        }
        // Returns false only when the opponent has no cards, even if nothing was hit.
        if (opponentCards.Count == 0)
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
