using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName = "ReverseGuard", menuName = "CreatureAbility/ReverseGuard")]
public class ReverseGuard : CreatureAbilities
{
    public int normalDamage = 2;
    public Element DecreaseElement;
    public  Element SecondElement;
    /// <summary>
    /// Returns ConstantValue when the card's element matches either DecreaseElement or
    /// SecondElement, otherwise normalDamage.
    /// </summary>
    public override int ReturnInteger(RuntimeCard runtimeCard, RuntimeCard othercard)
    {
        Debug.Log("ReverseGuard" + ConstantValue);
        runtimeCard.SetupElement();
        if (runtimeCard.elementType != null)
        {
            if (DecreaseElement == runtimeCard.elementType.CurrentElement || SecondElement == runtimeCard.elementType.CurrentElement)
         {

            return ConstantValue;

          }
        }
            return normalDamage;        
    }
}
