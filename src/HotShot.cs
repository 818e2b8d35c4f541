/*
 * Deals ConstantValue damage to the first opposing creature, in search-list order, whose effective
 * Life is above zero and at most value, and reports whether it did. The search list is the cached
 * cards, or all creatures sorted by ascending CardRank when the cache is empty.
 */
using CCGKit;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "HotShot", menuName = "CreatureAbility/HotShot")]
public class HotShot : CreatureAbilities
{
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards,List<BoardCreature> ownerCard=null, int h=0)
    {
        List<BoardCreature> cachedCreatures = ItemsGenerator.instance.cards;
        if (!(cachedCreatures.Count > 0))
            if (ItemsGenerator.instance.returnAllCreature().Count > 0)
            {
                List<BoardCreature> temp = ItemsGenerator.instance.returnAllCreature();
                temp.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
                cachedCreatures = temp;
            }
        bool damaged = DammageCards(opponentCards,creature,cachedCreatures);

        // The result is whether damage happened; an empty searched list damages nothing.
        if (cachedCreatures.Count == 0)
            return false;
        return damaged;
    }
    /// <summary>
    /// Returns true right after the first hit, and false when no opposing creature in the list
    /// qualifies.
    /// </summary>
    public bool DammageCards(List<BoardCreature> opponentCards,BoardCreature creature,List<BoardCreature> creatures)
    {
        foreach(var card in creatures)
        {
            if (opponentCards.Contains(card))
            {
                // Example: with value 3, targets at Life 2 or 3 qualify, while one at 4 or at 0 is
                // skipped.
                if (card.card.namedStats["Life"].effectiveValue>0 && card.card.namedStats["Life"].effectiveValue<=value)
                {
                    UpdateLife(-ConstantValue, card.card, creature.card);
                    return true;
                }
                
            }
            
        }
        return false;
    }
}
