using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName = "WoodAbsorb", menuName = "CreatureAbility/WoodAbsorb")]
public class WoodAbsorb : CreatureAbilities
{
	public Element element;
  /// <summary>
  /// when the opponent card has the given element, our card restores its lost life, at most ConstantValue
  /// </summary>
  /// <param name="runtimeCard">own card</param>
  /// <param name="opponentcard">opponent card</param>
	public override void UpdateLifeAfterEvent(RuntimeCard runtimeCard,RuntimeCard opponentcard)
	{
		// Element is set up on the opponent card before it is compared; with no elementType
		// nothing happens.
		opponentcard.SetupElement();
		if (opponentcard.elementType != null)
		{
			if (element == opponentcard.elementType.CurrentElement)
			{
				if (runtimeCard.namedStats["Life"].originalValue > runtimeCard.namedStats["Life"].effectiveValue)
				{
					int diffrence = runtimeCard.namedStats["Life"].originalValue - runtimeCard.namedStats["Life"].effectiveValue;
					// Heal capped at the missing life: original 10, effective 4 heals 3 with
					// ConstantValue 3, or 6 with 8.
					if (ConstantValue < diffrence)
					{
						UpdateLife(ConstantValue, runtimeCard,opponentcard);
					}
					else
					{
						UpdateLife(diffrence, runtimeCard,opponentcard);
					}
				}
			}
		}
		
    }
}
