/*
 * A reactive ability whose ReturnInteger ignores both cards and returns the configured
 * ConstantValue.
 */
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName ="HolyTears",menuName ="CreatureAbility/HolyTears")]
public class HolyTears : CreatureAbilities
{
    public override int ReturnInteger(RuntimeCard runtimeCard, RuntimeCard othercard)
    {
        return ConstantValue;
    }
}
