/*
 * ReturnInteger yields ConstantValue for at most currentincrement calls per card, counted in
 * currentEffectCreature, then -1; the default 2 gives ConstantValue, ConstantValue, -1.
 */
using CCGKit;
using TMPro;
using UnityEngine;

[CreateAssetMenu(fileName = "SandStorm", menuName = "CreatureAbility/SandStorm")]
public class SandStorm : CreatureAbilities
{
    public int currentincrement=2;    

    public override int ReturnInteger(RuntimeCard runtimeCard, RuntimeCard othercard)
    {
        if(runtimeCard.currentEffectCreature < currentincrement)
        {
            runtimeCard.currentEffectCreature++;
            return ConstantValue;
        }
        return -1;
    }

    

}
