/*
 * EvoidElement is true for every element except the configured Element, and ReturnInteger always
 * returns DamageValue, whatever the cards.
 */
using UnityEngine;
using CCGKit;

[CreateAssetMenu(fileName = "FlameReflector", menuName = "CreatureAbility/FlameReflector")]
public class FlameReflector : CreatureAbilities
{

    public Element Element;
    public int DamageValue;

    public override bool EvoidElement(Element e)
    {
        // Logs the same comparison result that the method returns.
        Debug.Log("FlameReflector" + (Element != e).ToString());
        if (Element != e)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public override int ReturnInteger(RuntimeCard runtimeCard, RuntimeCard othercard)
    {
       
            Debug.Log("FlameReflector" + DamageValue.ToString());
        return DamageValue;

    }


}
