/*
 * A creature ability that lowers the Life of one opposing creature whose effective Attack is below
 * the caster's. CheckCards chooses a search list and hands it to Decrease. Decrease walks that
 * list in order and applies only the first match.
 */
using CCGKit;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "GrungeMetal", menuName = "CreatureAbility/GrungeMetal")]
public class GrungeMetal : CreatureAbilities
{
    #region Variables;
    public int maxAttack;
    #endregion
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int handzoneCard = 0)
    {
        // The cached list is used as is when it has entries. Otherwise the full creature list is
        // fetched and sorted by ascending CardRank, so the lowest-ranked candidate is tried first.
        List<BoardCreature> cachedCreatures = ItemsGenerator.instance.cards;
        if (!(cachedCreatures.Count > 0))
            if (ItemsGenerator.instance.returnAllCreature().Count > 0)
            {
                List<BoardCreature> temp = ItemsGenerator.instance.returnAllCreature();
                temp.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
                cachedCreatures = temp;
            }
        Decrease(opponentCards, creature, cachedCreatures);
        // The result depends only on whether any opponent creatures were passed, not on whether
        // Decrease hit anything.
        if (opponentCards.Count == 0)
            return false;
        return true;
    }
    /// <summary>
    /// Returns after the first qualifying target, so at most one creature is hit per call.
    /// </summary>
    void Decrease(List<BoardCreature> opponentCards, BoardCreature thiscreature, List<BoardCreature> creatures)
    {
        foreach (var card in creatures)
        {
                if (opponentCards.Contains(card))
                {
                    // The comparison is strict: with caster Attack 5, a target at 5 is skipped and
                    // one at 4 loses ConstantValue Life.
                    if (card.card.namedStats["Attack"].effectiveValue < thiscreature.card.namedStats["Attack"].effectiveValue)
                    {
                        UpdateLife(-ConstantValue, card.card, thiscreature.card);
                        return;
                    }
                }
        }
    }
}
