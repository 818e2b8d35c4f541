/*
 * A fusion ability whose effect depends on how often it has run, tracked in the invoker's
 * currentEffectCreature. On the first invoke it puts a Life modifier of value, rounded, on every
 * card in the target player's Board zone. On each later invoke it raises the invoker's Attack by
 * AttackBoostPercentage percent of its current effective Attack. Each effect is reported through
 * SetAbilityData.
 */
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName = "MetalBless", menuName = "CreatureAbility/Fusion/MetalBless")]
public class MetalBlessFusion : CreatureAbilities
{
    /// <summary>
    /// Applied to the effective Attack at the time of each later invoke, so successive boosts
    /// compound.
    /// </summary>
    public int AttackBoostPercentage=20;

    public override void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        base.CardAbilityInvoke(invokerCard, invokerPlayer, targetCard, targetPlayer);
        Debug.Log("Metal Bless Invoked");
        int[] cardsId;
        int[] tempVals;
        if (invokerCard.currentEffectCreature == 0)
        {
            Debug.Log("Metal Bless Invoked");
            var cards = targetPlayer.namedZones["Board"].cards;
            cards.ConvertAll(book => new RuntimeCard());
            cardsId = new int[cards.Count];
            tempVals=new int[cards.Count];
            // A single modifier instance is added to every board card.
            Modifier modifier = new Modifier(Mathf.RoundToInt(value), 0);
            Debug.Log("Metal Bless Target Card Count="+cards.Count);
            // The loop runs from the end, but index i fills slot i, so cardsId and tempVals keep
            // board order.
            for (int i = cards.Count - 1; i >= 0; i--)
            {
                cardsId[i] = cards[i].instanceId;
                tempVals[i] = Mathf.RoundToInt(value);
                cards[i].namedStats["Life"].AddModifier(modifier);
                Debug.Log("Metal Bless I Val=" + i+"Card Count="+ cards.Count);
            }
            SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, cardsId, null,null, tempVals,null);
        }
        // Uses the counter as it was on entry, so the first invoke never also boosts Attack.
        if (invokerCard.currentEffectCreature > 0)
        {
            cardsId = new int[1];
            tempVals = new int[1];
            int currentAttackPower = invokerCard.namedStats["Attack"].effectiveValue;
            Debug.Log("currentAttackPower=" + currentAttackPower);
            Debug.Log("AttackBoostPercentage=" + AttackBoostPercentage);
            float val = AttackBoostPercentage + 100;
            Debug.Log("Val="+val);
            // Example: Attack 12 at 20 gives 12 × 1.2 = 14.4, rounded to 14, so diff is 2. Attack
            // 2 gives 2.4, rounded to 2, so diff is 0.
            val /= 100;
            val = currentAttackPower * val;

            Debug.Log("Val=" + val);

            int diff = (Mathf.RoundToInt(val)) - currentAttackPower;

            Debug.Log("Diff=" + diff);
            Modifier modifier = new Modifier(diff, 0);
            invokerCard.namedStats["Attack"].AddModifier(modifier);
            cardsId[0] = invokerCard.instanceId;
            tempVals[0] = diff;
            Debug.Log("tempVals="+tempVals);
            SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, null, cardsId, null, null, tempVals);
        }
        invokerCard.currentEffectCreature++;
    }
}
