/*
 * Ability that reports whether a given element matches its configured element, and returns its
 * ConstantValue and inherited value regardless of the cards passed in.
 */
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName = "PerfectSteel", menuName = "CreatureAbility/PerfectSteel")]
public class PerfectSteel : CreatureAbilities
{
    public Element element;

    public override bool EvoidElement(Element e)
    {
        if (e == element)
        {
            return true;
        }
        return false;
    }
    public override int ReturnInteger(RuntimeCard runtimeCard = null, RuntimeCard otherCard = null)
    {
        return ConstantValue;
    }

    public override float Returnfloat()
    {
        return value;
    }
}
