/*
 * Puts a Life modifier of value, rounded and lasting duration, on targetNumber distinct random
 * cards in the target player's Board zone, or on all of them when fewer exist. The ids and amounts
 * are reported in one SetAbilityData call.
 */
using CCGKit;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName ="WaveOfLuck",menuName ="CreatureAbility/Fusion/WaveOfLuckFusion")]
public class WaveOfLuckFusion : CreatureAbilities
{
    /// <summary>
    /// Defaults to 1.
    /// </summary>
    public int targetNumber = 1;
    public override void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        base.CardAbilityInvoke(invokerCard, invokerPlayer, targetCard, targetPlayer);
        var cards = targetPlayer.namedZones["Board"].cards;

        int selectedCount = 0;
        Dictionary<int, RuntimeCard> slectedTargets = new Dictionary<int, RuntimeCard>();
        var finalTargets = new List<RuntimeCard>();
        int index = 0;
        // The clamp goes to a local, so later invokes keep the configured count.
        int targets = targetNumber;
        if (cards.Count < targets)
            targets = cards.Count;
        // Random indices are redrawn until enough distinct ones are held; the dictionary rejects
        // repeats, and the clamp keeps the loop finite. An empty board gives 0 targets, so the
        // loop is skipped and empty arrays are reported.
        while (selectedCount != targets)
        {
           
            index = Random.Range(0,cards.Count);
            if (!slectedTargets.ContainsKey(index))
            {
                slectedTargets.Add(index, cards[index]);
                finalTargets.Add(cards[index]);
                selectedCount++;
            }
        }
        // duration is passed as the modifier's second argument, where the other fusions pass 0.
        // One instance is shared by all targets.
        Modifier modifier = new Modifier(Mathf.RoundToInt(value), duration);
        int[] cardsId = new int[finalTargets.Count];
        int[] tempVals = new int[finalTargets.Count];
        // Index i fills slot i, so ids and amounts keep pick order.
        for (int i = finalTargets.Count - 1; i >= 0; i--)
        {
            cardsId[i] = finalTargets[i].instanceId;
            tempVals[i] = Mathf.RoundToInt(value);
            finalTargets[i].namedStats["Life"].AddModifier(modifier);
        }
        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, cardsId, null,null, tempVals,null);
    }
}
