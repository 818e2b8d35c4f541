/*
 * ReturnInteger gives ConstantValue divided by ten, truncated, when the card's element matches
 * element, and 1 otherwise; ConstantValue 25 gives 2.
 */
using UnityEngine;
using CCGKit;

[CreateAssetMenu(fileName = "FlameBuster", menuName = "CreatureAbility/FlameBuster")]
public class FlameBuster : CreatureAbilities
{
    public Element element;
    public override int ReturnInteger(RuntimeCard runtimeCard, RuntimeCard othercard)
    {
        runtimeCard.SetupElement();
        if (runtimeCard.elementType != null)
        {
            if (element == runtimeCard.elementType.CurrentElement)
            {
                return ConstantValue/10;
            }
            return 1;
        }
        return 1;
    }

}
