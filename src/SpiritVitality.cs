using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SpiritVitality", menuName = "CreatureAbility/SpiritVitality")]
public class SpiritVitality : CreatureAbilities
{
	public int Hell;

	/// <summary>
	///                       CheckCards does the script stuff on each card
	///CheckCards returns boolean value which help when card wants to disable
	/// </summary>
	/// <param name="creature">creature that needs to be check</param>
	/// <returns>returns true for run card ability otherwise false</returns>
	public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard, int handzoneCard = 0)
	{
		if (ownerCard.Count > 0)
		{
			foreach (var owner in ownerCard)
			{
				// Current life comes from the health label, so it must parse as an integer.
				int currentLife = int.Parse(owner.healthText.text);
				int maxlife = owner.card.namedStats["Life"].originalValue;

				if (currentLife != maxlife)
				{
					// Heals Hell, capped at the missing life: max 10, current 6, Hell 3 heals 3,
					// Hell 5 heals 4.
					if (Hell < maxlife - currentLife)
						UpdateLife(Hell, owner.card, creature.card);
					else
						UpdateLife(owner.card.namedStats["Life"].originalValue - currentLife, owner.card, creature.card);
				}
			}
		}

		if (ownerCard.Count == 0)
			return false;
		return true;
	}

	public override bool checkAbilities(int currentBoardZoneCount, int opponentBoardZoneCount)
	{
		return true;
	}
}
