/*
 * Decides whether an incoming ability is ignored. Once the invoker's effect counter has reached
 * duration, each call increments it, and it reports and returns true when the target's element
 * equals IgnoreElement.
 */
using UnityEngine;
using CCGKit;

[CreateAssetMenu(fileName = "ForestsWill", menuName = "CreatureAbility/Fusion/ForestsWill")]
public class ForestsWillFusion : CreatureAbilities
{

    public override bool  AbiltyInvoke(RuntimeCard invokerCard, RuntimeCard targetCard, Element IgnoreElement)
    {
        base.AbiltyInvoke(invokerCard, targetCard, IgnoreElement);

        if (invokerCard.currentEffectCreature < duration)
        {
            return false;
        }
        invokerCard.currentEffectCreature++;
        if (targetCard.elementType.CurrentElement == IgnoreElement)
        {
            SetAbilityData(invokerCard.ownerPlayer.netId, invokerCard.instanceId, CardName, null, null, null, null, null);
            return true;
        }

        return false;
    }
}
