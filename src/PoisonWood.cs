/*
 * Ability that passes -Damage to UpdateLife, with no source card, for every opponent card that is
 * present, not an Ability card and above zero Life. CheckOnCardDestroy builds the owner and
 * opponent lists itself from all creatures, split by whether each matches the destroyed card's
 * owner, and then runs the same CheckCards path.
 */
using CCGKit;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "PoisonWood", menuName = "CreatureAbility/PoisonWood")]
public class PoisonWood : CreatureAbilities
{
    /// <summary>
    /// Set when any card is hit and returned as the result; as an instance field its value stays on
    /// the asset between calls.
    /// </summary>
    private bool abilityused;
    public int Damage;

    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int handzoneCard = 0)
    {
        foreach (BoardCreature boardCreatureCard in opponentCards)
        {
            if (boardCreatureCard != null && boardCreatureCard.card.cardType.name != "Ability" && boardCreatureCard.card.namedStats["Life"].effectiveValue > 0)
            {
                UpdateLife(-Damage, boardCreatureCard.card, null);
                abilityused = true;
            }
        }
        return abilityused;
    }

    public override bool CheckOnCardDestroy(CardOwner cardOwner)
    {
        List<BoardCreature> zones = ItemsGenerator.instance.returnAllCreature(-1);
        DemoHumanPlayer demoHumanPlayer = GameObject.FindObjectOfType<DemoHumanPlayer>();
        List<BoardCreature> ownercards = new List<BoardCreature>();
        List<BoardCreature> opponenetCards = new List<BoardCreature>();
        // For a player-owned card, Player cards are owner cards and all others opponent cards; the
        // else branch swaps the two.
        if (cardOwner == CardOwner.Player)
        {
            for (int i = 0; i < zones.Count; i++)
            {
                if(zones[i]._cardOwner == CardOwner.Player)
                {
                    ownercards.Add(zones[i]);
                }
                else
                {
                    opponenetCards.Add(zones[i]);
                }
            }
        }
        else
        {
            for (int i = 0; i < zones.Count; i++)
            {
                if (zones[i]._cardOwner == CardOwner.Player)
                {
                    opponenetCards.Add(zones[i]);
                }
                else
                {
                    ownercards.Add(zones[i]);
                }
            }
        }

        return CheckCards(null, opponenetCards , ownercards);   
    }
}
