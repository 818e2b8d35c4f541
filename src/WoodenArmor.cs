/*
 * ReturnInteger ignores both cards and always returns the configured ConstantValue, so both
 * arguments may be left null.
 */
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName = "WoodenArmor", menuName = "CreatureAbility/WoodenArmor")]
public class WoodenArmor : CreatureAbilities
{
	/// <param name="runtimeCard">own card</param>
	/// <param name="othercard">opponent card</param>
	public override int ReturnInteger(RuntimeCard runtimeCard = null, RuntimeCard othercard = null)
	{
		return ConstantValue;
	}

}
