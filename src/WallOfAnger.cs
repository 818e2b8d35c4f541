/*
 * ReturnInteger sets up the own card's element, then returns ConstantValue when it matches the
 * configured element, or 0 otherwise, including when the card has no element type.
 */
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName = "WallOfAnger", menuName = "CreatureAbility/WallOfAnger")]
public class WallOfAnger : CreatureAbilities
{
	public Element element;// specific element
	/// <param name="runtimeCard">own card</param>
	/// <param name="othercard">opponent card</param>
	public override int ReturnInteger(RuntimeCard runtimeCard, RuntimeCard othercard)
	{
		runtimeCard.SetupElement();
		if (runtimeCard.elementType != null && runtimeCard.elementType.CurrentElement == element)
		{
			{
				return ConstantValue;
			}
		}
		return 0;
	}
}
