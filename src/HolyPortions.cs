/*
 * Heals up to countCard of the owner's damaged creatures other than the caster, each by
 * ConstantValue capped at its missing Life. CheckCards builds the search list (the cached cards,
 * or all creatures sorted by ascending CardRank when the cache is empty) and returns what Increase
 * returns.
 */
using CCGKit;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName ="HolyPortions",menuName ="CreatureAbility/HolyPortions")]
public class HolyPortions : CreatureAbilities
{
    /// <summary>
    /// The number of heals after which Increase stops and returns true.
    /// </summary>
    public int countCard;

    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard, int handzoneCard = 0)
    {
        List<BoardCreature> cachedCreatures = ItemsGenerator.instance.cards;
        if (!(cachedCreatures.Count > 0))
            if (ItemsGenerator.instance.returnAllCreature().Count > 0)
            {
                List<BoardCreature> temp = ItemsGenerator.instance.returnAllCreature();
                temp.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
                cachedCreatures = temp;
            }
        return Increase(ownerCard, creature, cachedCreatures); 
    }
    bool Increase(List<BoardCreature> ownerCard, BoardCreature creature, List<BoardCreature> creatures)
    {
        int counter = 0;
        foreach (var card in creatures)
        {
            // Checked before each card, so with countCard 0 the first pass returns true without
            // healing.
            if(countCard==counter)
            {
                return true;
            }
            // The caster is skipped even when it is in ownerCard and damaged.
            if(ownerCard.Contains(card) && card != creature)
            {
                var life = int.Parse(card.healthText.text);
                var cd = card.card;
                if(cd.namedStats["Life"].originalValue>life)
                {
                    // Example: original 9 and displayed 4 give dif 5. ConstantValue 2 heals 2;
                    // ConstantValue 6 heals 5.
                    var dif = cd.namedStats["Life"].originalValue - life;
                    if(ConstantValue<dif)
                    {
                        UpdateLife(ConstantValue,card.card,creature.card);
                        counter++;
                        continue;
                    }
                    else
                    {
                        UpdateLife(dif, card.card, creature.card);
                        counter++;
                        continue;
                    }
                }
            }
        }
        // After a full scan, the result reflects only whether ownerCard had entries, not how many
        // heals happened.
        if (ownerCard.Count == 0)
            return false;
        return true;
    }
}
