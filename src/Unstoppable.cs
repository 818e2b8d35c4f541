/*
 * ReturnInteger gives the ability's ConstantValue whatever cards are passed, so both arguments may
 * be omitted or null.
 */
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName = "Unstoppable", menuName = "CreatureAbility/Unstoppable")]
public class Unstoppable : CreatureAbilities
{
	/// <param name="runtimeCard">own card</param>
	/// <param name="otherCard">opponent card</param>
	public override int ReturnInteger(RuntimeCard runtimeCard = null, RuntimeCard otherCard = null)
	{
		return ConstantValue;
	}

}
