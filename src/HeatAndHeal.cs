/*
 * Deals ConstantValue damage to one opposing creature and heals one owner creature by up to
 * increaseValue in the same call. Both helpers scan the same search list: the cached cards, or all
 * creatures sorted by ascending CardRank when the cache is empty. Each helper acts on its first
 * match only, and DammageCards runs before IncreaseOwnCard.
 */
using CCGKit;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName ="HeatAndHeal",menuName ="CreatureAbility/HeatAndHeal")]
public class HeatAndHeal : CreatureAbilities
{
    /// <summary>
    /// The most Life IncreaseOwnCard restores in one call.
    /// </summary>
    public int increaseValue;
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard, int h=0)
    {
        List<BoardCreature> cachedCreatures = ItemsGenerator.instance.cards;
        if (!(cachedCreatures.Count > 0))
            if (ItemsGenerator.instance.returnAllCreature().Count > 0)
            {
                List<BoardCreature> temp = ItemsGenerator.instance.returnAllCreature();
                temp.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
                cachedCreatures = temp;
            }
        DammageCards(opponentCards,creature,cachedCreatures);
        IncreaseOwnCard(ownerCard,creature, cachedCreatures);
        // Returns false only when both lists are empty; otherwise it returns true whether or not
        // either helper acted.
        if (ownerCard.Count == 0 && opponentCards.Count == 0)
            return false;
        return true;
    }
    void DammageCards(List<BoardCreature> opponentCards,BoardCreature creature,List<BoardCreature> creatures)
    {
        foreach (var card in creatures)
        {               
            if (opponentCards.Contains(card))
            {
                // Only creatures with effective Life above zero are hit, and the damage is not
                // capped by the Life they have left.
                if (card.card.namedStats["Life"].effectiveValue > 0)
                {
                    UpdateLife(-ConstantValue, card.card, creature.card);
                    return;
                }
            }               
        }      
    }
    void IncreaseOwnCard(List<BoardCreature> ownerCard,BoardCreature creature,List<BoardCreature> creatures)
    {
        foreach (var card in creatures)
        {                
            if(ownerCard.Contains(card))
            {
                // Current Life is parsed from the displayed health text rather than read from
                // namedStats, so the text must hold a plain integer or int.Parse throws.
                int life = int.Parse(card.healthText.text);
                if (life > 0)
                {
                    if (card.card.namedStats["Life"].originalValue>life)
                    {
                        // Example: original 8 and shown Life 5 give a difference of 3.
                        // increaseValue 2 applies 2; increaseValue 4 applies the 3.
                        int difference = card.card.namedStats["Life"].originalValue - life;
                        if (increaseValue<difference)
                        {
                            UpdateLife(increaseValue, card.card, creature.card);
                            return;
                        }
                        else
                        {
                            UpdateLife(difference, card.card, creature.card);
                            return;
                        }
                    }                       
                }                   
            }         
        }
    }
}
