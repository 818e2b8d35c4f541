/*
 * ReturnInteger yields ConstantValue when the first card's weakness element equals the other
 * card's current element. It yields 2 otherwise, including when either card has no element after
 * SetupElement.
 */
using UnityEngine;
using CCGKit;

[CreateAssetMenu(fileName = "EqualJustice", menuName = "CreatureAbility/EqualJustice")]
public class EqualJustice : CreatureAbilities
{
    public override int ReturnInteger(RuntimeCard runtimeCard, RuntimeCard othercard)
    {
        runtimeCard.SetupElement();
        othercard.SetupElement();
        if (runtimeCard.elementType != null && othercard.elementType!=null )
        {
            if (runtimeCard.elementType.WeaknessElement == othercard.elementType.CurrentElement)
            {
                return ConstantValue;
            }
            return 2;
        }
        return  2;
    }
}
