/*
 * Heals one of the owner's damaged creatures by ConstantValue, capped so that Life never rises
 * above its original value. CheckCards builds the search list: the cached cards, or all creatures
 * sorted by ascending CardRank when the cache is empty. Increase then takes the first owner
 * creature in that order whose effective Life is below its original.
 */
using CCGKit;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName ="HealingHerb",menuName ="CreatureAbility/HealingHerb")]
public class HealingHerb : CreatureAbilities
{
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard, int handzoneCard=0)
    {
        List<BoardCreature> cachedCreatures = ItemsGenerator.instance.cards;
        if (!(cachedCreatures.Count>0))
            if (ItemsGenerator.instance.returnAllCreature().Count > 0)
            {
                List<BoardCreature> temp = ItemsGenerator.instance.returnAllCreature();
                temp.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
                cachedCreatures = temp;
            }
        // The return reflects only whether ownerCard had entries, not whether a heal was applied.
        Increase(ownerCard,creature,cachedCreatures);
        if (ownerCard.Count == 0)
            return false;
        return true;
    }
    /// <summary>
    /// Both heal branches return, so at most one creature is healed per call.
    /// </summary>
    void Increase(List<BoardCreature> ownerCard,BoardCreature creature,List<BoardCreature> creatures)
    {
        
       
        foreach(var card in creatures)
        {
            if (ownerCard.Contains(card))
            {
                if (card.card.namedStats["Life"].originalValue > card.card.namedStats["Life"].effectiveValue)
                {
                    // Example: original 10 and effective 6 give a gap of 4. ConstantValue 3
                    // applies 3; ConstantValue 5 applies only the gap of 4.
                    if (ConstantValue < card.card.namedStats["Life"].originalValue - card.card.namedStats["Life"].effectiveValue)
                    {
                        UpdateLife(ConstantValue,card.card,creature.card);
                        return;
                    }
                    else
                    {
                        UpdateLife(card.card.namedStats["Life"].originalValue - card.card.namedStats["Life"].effectiveValue, card.card, creature.card);
                        return;
                    }

                }
            }
        }
        
    }
}
