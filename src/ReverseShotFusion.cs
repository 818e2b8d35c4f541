/*
 * Adds a Life modifier of value, rounded to the nearest integer, to the single target card, then
 * reports that card's id and the rounded amount through SetAbilityData.
 */
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName = "ReverseShot", menuName = "CreatureAbility/Fusion/ReverseShot")]
public class ReverseShotFusion : CreatureAbilities
{
    public override void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        base.CardAbilityInvoke(invokerCard, invokerPlayer, targetCard, targetPlayer);
        int[] cardsId=new int [1];
        int[] tempVals=new int[1];

        // The modifier and the report use the same rounding, so the two agree.
        Modifier modifier = new Modifier(Mathf.RoundToInt(value), 0);
        targetCard.namedStats["Life"].AddModifier(modifier);
        cardsId[0]= targetCard.instanceId;
        tempVals[0] = Mathf.RoundToInt(value);
        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, cardsId, null, null, tempVals, null);
    }
}
