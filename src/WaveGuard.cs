using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "WaveGuard", menuName = "CreatureAbility/WaveGuard")]
public class WaveGuard : CreatureAbilities
{
	public int nbCard;
	/// <summary>
	///                       CheckCards does the script stuff on each card
	///CheckCards returns boolean value which help when card wants to disable
	/// </summary>
	/// <param name="creature">creature that needs to be check</param>
	/// <returns>returns true for run card ability otherwise false</returns>
	public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard, int handzoneCard = 0)
	{
		var sortedCard = ItemsGenerator.instance.cards;
		if (sortedCard.Count == 0 && ItemsGenerator.instance.returnAllCreature().Count > 0)
		{
			var itemsToSort = ItemsGenerator.instance.returnAllCreature();
			itemsToSort.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
			sortedCard = itemsToSort;
		}
		// The first living own card in rank order loses ConstantValue; later damaged own cards are
		// restored to full until nbCard cards are affected. With nbCard 3: one hit, up to two
		// heals.
		int cardCount = 0;
		foreach (var card in sortedCard)
		{
			if (ownerCard.Contains(card))
			{
				if (cardCount >= nbCard)
					break;
				if (cardCount == 0)
				{
					if (card.card.namedStats["Life"].effectiveValue > 0)
					{
						UpdateLife(-ConstantValue, card.card, creature.card);
						cardCount++;
					}
				}
				else
				{
					// Missing life; undamaged cards are skipped and do not count toward nbCard.
					int missingLife = card.card.namedStats["Life"].originalValue - card.card.namedStats["Life"].effectiveValue;
					if (missingLife > 0)
					{
						UpdateLife(missingLife, card.card, creature.card);
						cardCount++;
					}
				}

			}
		}
		if (ownerCard.Count == 0)
			return false;
		return true;
	}
	public override bool checkAbilities(int currentBoardZoneCount, int opponentBoardZoneCount)
	{
		// Needs at least nbCard own cards on the board.
		return currentBoardZoneCount>=nbCard;
	}
	
}
