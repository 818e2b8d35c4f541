/*
 * Raises or lowers the invoker's own Attack by value percent once, guarded by its
 * currentEffectCreature counter, and reports the change through SetAbilityData.
 */
using UnityEngine;
using CCGKit;

[CreateAssetMenu(fileName = "InfernoBarrage", menuName = "CreatureAbility/Fusion/InfernoBarrage")]
public class InfernoBarrageFusion : CreatureAbilities
{
    public int eventTime;
    public override  void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        base.CardAbilityInvoke(invokerCard, invokerPlayer, targetCard, targetPlayer);

        Debug.Log("EffectCreature=="+invokerCard.currentEffectCreature);

        if(invokerCard.currentEffectCreature >0)
        {
            return;
        }

        int Attack = invokerCard.namedStats["Attack"].effectiveValue;

        Debug.Log("Starting Value="+Attack);
        // The added amount is Attack times value over 100. Attack 40 with value 25 gives 50, and
        // minus 40 leaves a modifier of 10; a negative value gives a negative modifier.
        float newMod = Attack * ((value + 100f) / 100f);
        Debug.Log("New Value="+newMod);
        newMod -= Attack;

        Modifier debuff = new Modifier(Mathf.RoundToInt(newMod));
        invokerCard.namedStats["Attack"].AddModifier(debuff);

        Debug.Log("Check Value="+ invokerCard.namedStats["Attack"].effectiveValue);

        int[] values1 = new int[1];
        values1[0] = invokerCard.instanceId;
        int[] values2 = new int[1];
        values2[0] = Mathf.RoundToInt(newMod);

        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, null, values1, null, null, values2);

        // The counter is incremented last, so the early return above blocks every later call while
        // it stays above 0.
        invokerCard.currentEffectCreature++;
    }
}
