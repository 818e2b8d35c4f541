/*
 * A fusion asset whose ReturnInteger ignores both cards and returns the configured ConstantValue
 * every time.
 */
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName ="SandStorm",menuName ="CreatureAbility/Fusion/SandStorm")]
public class SandStormFusion : CreatureAbilities
{
    public int currentincrement=2;
    public override int ReturnInteger(RuntimeCard runtimeCard, RuntimeCard othercard)
    {
        return ConstantValue;
    }
}
