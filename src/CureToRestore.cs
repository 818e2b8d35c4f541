/*
 * Heals each living creature on the owner's side back up to its original life, measured against
 * the health text shown on its board object rather than the stat value. CheckOnCardDestroy splits
 * all creatures into the owner's side and the other side, relative to the given CardOwner, and
 * then runs the same healing pass.
 */
using UnityEngine;
using System.Collections.Generic;
using CCGKit;

[CreateAssetMenu(fileName = "CureToRestore", menuName = "CreatureAbility/CureToRestore")]
public class CureToRestore : CreatureAbilities
{

    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int handzoneCard = 0)
    {
        var used = false;
        foreach (var item in ownerCard)
        {
            if (item.card.cardType.name == "Creature")
            {
                var card = item.card;
                // int.Parse throws if the health text is not a plain integer.
                int shownLife = int.Parse(item.healthText.text);
                ItemsGenerator.instance.WriteMessage((card.namedStats["Life"].originalValue - card.namedStats["Life"].effectiveValue).ToString());
                if (card.namedStats["Life"].originalValue > shownLife && item.card.namedStats["Life"].effectiveValue > 0)
                {
                    // Example: original 40 with 25 shown heals by 15.
                    var change = card.namedStats["Life"].originalValue - shownLife;
                    UpdateLife(change, item.card, null);
                    used = true;
                }
            }
               

        }

        return used;
    }
    public override bool CheckOnCardDestroy(CardOwner cardOwner )
    {
        List<BoardCreature> oppenentCard = new List<BoardCreature>();
        List<BoardCreature> playerCard = new List<BoardCreature>();
        var allcards = ItemsGenerator.instance.returnAllCreature();
        if (cardOwner == CardOwner.Player)
        {
            for (int i = 0; i < allcards.Count; i++)
            {
                if (allcards[i]._cardOwner == CardOwner.Player)
                    playerCard.Add(allcards[i]);
                else
                    oppenentCard.Add(allcards[i]);
            }
        }
           
        else
        {
            
            for (int i = 0; i < allcards.Count; i++)
            {
                if (allcards[i]._cardOwner == CardOwner.Player)
                    oppenentCard.Add(allcards[i]);
                else
                    playerCard.Add(allcards[i]);
            }
            
        }
       

        // CheckCards never reads its creature argument and heals with a null source.
        return CheckCards(null, oppenentCard, playerCard);
    }
}
