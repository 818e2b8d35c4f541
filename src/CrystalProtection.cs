/*
 * Resists exactly one element: EvoidElement reports true only when the given element equals
 * ResstenceElement.
 */
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName = "CrystalProtection", menuName = "CreatureAbility/CrystalProtection")]
public class CrystalProtection : CreatureAbilities
{
    public Element ResstenceElement;
    public override bool EvoidElement(Element e)
    {
        Debug.Log("CrystalProtection");
        if (ResstenceElement == e)
        {
            return true;
        }
        else
        {
            return false;
        }
    }   
}
