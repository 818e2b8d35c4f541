/*
 * UpdateMana only shows the ability-used message for the given board creature.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SmartShift", menuName = "CreatureAbility/SmartShift")]
public class SmartShift : CreatureAbilities
{

	public override void UpdateMana(BoardCreature boardCreature)
	{
		ShowMessageAbilityUsed(boardCreature);
	}
}
