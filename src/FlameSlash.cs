/*
 * ReturnInteger gives ConstantValue for the first EventTime calls on a card, counted in that
 * card's currentEffectCreature, and 0 after that; with EventTime 1, only the first call returns
 * ConstantValue.
 */
using UnityEngine;
using CCGKit;

[CreateAssetMenu(fileName = "FlameSlash", menuName = "CreatureAbility/new first attack")]
public class FlameSlash : CreatureAbilities
{
    public int DecreaseValue;
    public int EventTime = 1;

    public override int ReturnInteger(RuntimeCard runtimeCard = null, RuntimeCard otherCard = null)
    {
        if (runtimeCard.currentEffectCreature < EventTime)
        {
            runtimeCard.currentEffectCreature++;  
           return ConstantValue;
        }
        return 0;
    }
}
