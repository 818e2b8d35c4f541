/*
 * Raises the invoker's Mana base value by value, capped so effective Mana reaches at most 10, and
 * reports the applied change through SetAbilityData. When effective Mana is already 10 or more,
 * nothing is changed or reported.
 */
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName ="SmartShift",menuName ="CreatureAbility/Fusion/SmartShiftFusion")]
public class SmartShiftFusion : CreatureAbilities
{
    public override void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        base.CardAbilityInvoke(invokerCard, invokerPlayer, targetCard, targetPlayer);
        int changeInMana = 0;
        if (invokerPlayer.namedStats["Mana"].effectiveValue >= 10)
            return;
        // Example: at Mana 6, value 3 adds 3 because 3 < 4, while value 5 adds only the 4 that
        // remain below 10.
        if (value < 10 - invokerPlayer.namedStats["Mana"].effectiveValue)
        {
            Debug.Log("Less then 10");
            changeInMana = (int)value;
            // The base increases by value, which is what gets reported as changeInMana.
            invokerPlayer.namedStats["Mana"].baseValue += changeInMana;
        }
        else
        {
            Debug.Log("More than 10");
            changeInMana = 10 - invokerPlayer.namedStats["Mana"].effectiveValue;
            invokerPlayer.namedStats["Mana"].baseValue += (10-invokerPlayer.namedStats["Mana"].effectiveValue);
        }
        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, null, null, null, null,null,changeInMana,0,0,0);
    }
}
