/*
 * When the opponent card's element equals evoidElement, raises the own card's Attack by
 * ConstantValue and returns 0. Otherwise, including when there is no element type, it returns -1
 * and changes nothing.
 */
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName = "WoodMixer", menuName = "CreatureAbility/WoodMixer")]
public class WoodMixer : CreatureAbilities
{
	public Element evoidElement;//specific element 
	/// <param name="ownCard">own card</param>
	/// <param name="opponentcard">opponent card</param>
	public override int ReturnInteger(RuntimeCard ownCard, RuntimeCard opponentcard)
	{
		opponentcard.SetupElement();
		if(opponentcard.elementType != null)
        {
			if(evoidElement == opponentcard.elementType.CurrentElement)
			{
				UpdateAttack(ConstantValue, ownCard, opponentcard);
				return 0;
			}

		}
		return -1;

	}	

}
