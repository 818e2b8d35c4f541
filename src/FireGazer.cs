/*
 * Heals one of its owner's creatures by its missing life, capped at ConstantValue. CheckCards
 * builds the candidate order from the shared ItemsGenerator list, or from every creature sorted by
 * ascending CardRank when that list is empty, and passes it with the owner list and caster to
 * checkEffect. checkAbilities allows use whenever the current board zone holds any card.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using CCGKit;

[CreateAssetMenu(fileName = "FireGazer", menuName = "CreatureAbility/FireGazer")]
public class FireGazer : CreatureAbilities
{

    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int handzoneCard = 0)
    {
        var localcards = ItemsGenerator.instance.cards;
        if (localcards.Count == 0 && ItemsGenerator.instance.returnAllCreature().Count > 0)
        {
            var copy = ItemsGenerator.instance.returnAllCreature();
            copy.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
            localcards = copy;
        }
        checkEffect(ownerCard, opponentCards, creature, localcards);
        // The result depends only on ownerCard count, so ownerCard must be non-null.
        if (ownerCard.Count == 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Heals the first living owned card that is below original life, capped at ConstantValue,
    /// using the displayed health text as current life.
    /// </summary>
    void checkEffect(List<BoardCreature> ownercards, List<BoardCreature> opponentcards, BoardCreature thisCreature, List<BoardCreature> creatures)
    {
        foreach (var item in creatures)
        {
           
            if ( item != null && item.card.cardType.name != "Ability" && item.card.namedStats["Life"].effectiveValue > 0 && ownercards.Contains(item))
            {
                var card = item.card;
                // int.Parse throws if the health label is not a plain integer.
                int shownLife = int.Parse(item.healthText.text);
                if (card.namedStats["Life"].originalValue > shownLife)
                {   var change = card.namedStats["Life"].originalValue - shownLife;
                    // Example: original 60 and shown 35 give a change of 25; with ConstantValue 15
                    // the heal is 15, with 30 it is 25, so the heal never lifts shown life past
                    // the original.
                    if (ConstantValue < change)
                    {
                        UpdateLife(ConstantValue, item.card, thisCreature.card);

                    }
                    else
                    {
                        UpdateLife(change, item.card, thisCreature.card);

                    }
                    return;

                }
            }

        }

    }
    /// <summary>
    /// The opponent count is ignored.
    /// </summary>
    public override bool checkAbilities(int currentBoardZoneCount, int opponentBoardZoneCount)
    {
        if (currentBoardZoneCount > 0)
        {
            return true;
        }
        return false;
    }
}
