/*
 * Heals up to cardCount of the owner's damaged creatures, each by HealValue capped at its missing
 * Life. It walks the search list, which is the cached cards or, when the cache is empty, all
 * creatures sorted by ascending CardRank. It heals every owner creature whose displayed Life is
 * below its original until cardCount heals are done. checkAbilities always allows it.
 */
using CCGKit;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName ="HerbHeal",menuName ="CreatureAbility/HerbHeal")]
public class HerbHeal : CreatureAbilities
{
    public int HealValue;
    /// <summary>
    /// The number of heals after which the scan stops. With 0, the first pass of the loop returns
    /// false.
    /// </summary>
    public int cardCount;
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard, int handzoneCard=0)
    {
        {
            List<BoardCreature> cachedCreatures = ItemsGenerator.instance.cards;
            if (!(cachedCreatures.Count > 0))
                if (ItemsGenerator.instance.returnAllCreature().Count > 0)
                {
                    List<BoardCreature> temp = ItemsGenerator.instance.returnAllCreature();
                    temp.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
                    cachedCreatures = temp;
                }
            int healedCount = 0;
            foreach (var card in cachedCreatures)
            {
                // This check runs at the top of each pass, so after the cardCount-th heal the
                // result is returned on the next element. If that heal was on the last element,
                // the code after the loop returns true instead.
                if (healedCount == cardCount)
                {
                    if (healedCount == 0)
                        return false;
                    else
                        return true;
                }
                if (ownerCard.Contains(card))
                {
                    var cd = card.card;
                    // The heal is sized from the displayed health text, while the message below is
                    // built from the effective stat.
                    int life = int.Parse(card.healthText.text);
                    ItemsGenerator.instance.WriteMessage((cd.namedStats["Life"].originalValue - cd.namedStats["Life"].effectiveValue).ToString());
                    if (cd.namedStats["Life"].originalValue > life)
                    {
                        // When HealValue covers the gap, only the gap is applied. Otherwise the
                        // full HealValue is applied.
                        if(HealValue>=cd.namedStats["Life"].originalValue - life)
                        {
                            // Example: original 10, shown Life 7 and HealValue 5 give a gap of 3
                            // within HealValue, so 3 is applied.
                            UpdateLife(cd.namedStats["Life"].originalValue - life, card.card, creature.card);
                            healedCount++;
                        }
                        else
                        {
                            UpdateLife(HealValue, card.card, creature.card);
                            healedCount++;
                        }
                    }
                }
            }
            // Reached only when fewer than cardCount heals happened: true when any did.
            if (cachedCreatures.Count == 0)
                return false;
            return healedCount > 0;
        }
    }
    public override bool checkAbilities(int currentBoardZoneCount, int opponentBoardZoneCount)
    {
        return true;
    }
}
