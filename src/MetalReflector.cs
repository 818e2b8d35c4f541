/*
 * Ability that returns ConstantValue when the card's element, after SetupElement, equals
 * DecreaseElement, and normalDamage otherwise, including when the card has no element type.
 */
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName = "MetalReflector", menuName = "CreatureAbility/MetalReflector")]
public class MetalReflector : CreatureAbilities
{
    public int normalDamage = 2;
    public Element DecreaseElement;
    public override int ReturnInteger(RuntimeCard runtimeCard, RuntimeCard othercard)
    {
        Debug.Log("MetalReflector" + ConstantValue);
        runtimeCard.SetupElement();
        if (runtimeCard.elementType != null && DecreaseElement == runtimeCard.elementType.CurrentElement)
        {                     
            return ConstantValue;           
        }
        return normalDamage;
    }
}
