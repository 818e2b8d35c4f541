/*
 * Raises one allied creature's attack by ConstantValue, then damages one opponent creature whose
 * card kind ranks above cardclass. Both steps walk the same list and stop at their first match, so
 * list order decides the targets. With the CardRank fallback, the lowest rank comes first.
 */
using System.Collections.Generic;
using UnityEngine;
using CCGKit;
using System;

[CreateAssetMenu(fileName = "EarthBringer", menuName = "CreatureAbility/EarthBringer")]
public class EarthBringer : CreatureAbilities
{
    public CardKind cardclass;
    public int Damage;
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard, int h = 0)
    {
        var localcards = ItemsGenerator.instance.cards;
        if (localcards.Count == 0 && ItemsGenerator.instance.returnAllCreature().Count > 0)
        {
            var copy = ItemsGenerator.instance.returnAllCreature();
            copy.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
            localcards = copy;
        }

        Increase(ownerCard, creature, localcards);
        DecreaseOpponentCard(opponentCards, creature, localcards);
        if (localcards.Count == 0)
        {
            return false;
        }
        return true;
    }
    void DecreaseOpponentCard(List<BoardCreature>opponentCards,BoardCreature creature, List<BoardCreature> creatures)
    {
        foreach (var item in creatures)
        {
            // Only a live, non-ability opponent can be damaged; cardKind is read after
            // SetupElement and compared by the enum's order.
            if ( item != null && item.card.cardType.name != "Ability" && item.card.namedStats["Life"].effectiveValue > 0 && opponentCards.Contains(item))
            {
                var c = item.card;
                c.SetupElement();
                if (c.cardKind > cardclass)
                {
                    UpdateLife(-Damage, item.card, creature.card);
                    return;
                }
            }


        }
    }
    void Increase(List<BoardCreature> ownerCard, BoardCreature creature ,List<BoardCreature> creatures)
    {
        foreach (var item in creatures)
        {
            // Unlike the damage step, the buff does not check life, so a creature with no life
            // left can still be chosen.
            if (item != null && item.card.cardType.name != "Ability" && ownerCard.Contains(item))
            {
                UpdateAttack(ConstantValue, item.card, creature.card);
                return;
            }


        }
    }

}
