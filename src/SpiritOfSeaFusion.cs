/*
 * Adds a Life modifier of value, rounded to the nearest integer, to the invoker's own card, then
 * reports the card id and the same rounded amount through SetAbilityData.
 */
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName ="SpiritOfSeaFusion",menuName ="CreatureAbility/Fusion/SpiritOfSea")]
public class SpiritOfSeaFusion : CreatureAbilities
{
    public override void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        base.CardAbilityInvoke(invokerCard, invokerPlayer, targetCard, targetPlayer);
        int[] cardsId;
        int[] tempVals;
        Debug.Log("Spirt of Sea invoked");
        cardsId = new int[1];
        tempVals = new int[1];
        Modifier modifier = new Modifier(Mathf.RoundToInt(value), 0);
        invokerCard.namedStats["Life"].AddModifier(modifier);
        tempVals[0] = Mathf.RoundToInt(value);
        cardsId[0] = invokerCard.instanceId;
        // The slot for target-card ids is left null; the id and amount go in the next two slots.
        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, null, cardsId, tempVals, null,null);
    }
}
