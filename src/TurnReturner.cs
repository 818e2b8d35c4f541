using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "TurnReturner", menuName = "CreatureAbility/TurnReturner")]
public class TurnReturner : CreatureAbilities
{
	/// <summary>
	///                       CheckCards does the script stuff on each card
	///CheckCards returns boolean value which help when card wants to disable
	/// </summary>
	/// <param name="creature">creature that needs to be check</param>
	/// <returns>returns true for run card ability otherwise false</returns>
	public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard, int handzoneCard = 0)
	{
		var currentPlayer = ItemsGenerator.instance.returnCurrentPlayer();
		// RuntimeCards of the current player; Contains below compares these, not board creatures.
		var runtimecardPlayer = ItemsGenerator.instance.returnCards(currentPlayer);
		var sortedCard = ItemsGenerator.instance.cards;
		if (sortedCard.Count == 0 && ItemsGenerator.instance.returnAllCreature().Count > 0)
		{
			var itemsToSort = ItemsGenerator.instance.returnAllCreature();
			itemsToSort.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
			sortedCard = itemsToSort;
		}
		foreach (var card in sortedCard)
		{
			// Only Ability-type cards owned by the current player are considered.
			if (card.card.cardType.name == ("Ability"))
				if (runtimecardPlayer.Contains(card.card))
				{
					var abilityCard = card.card;
					// Missing life: original 8, effective 5 gives 3, which restores the card to 8.
					var missingLife = abilityCard.namedStats["Life"].originalValue - abilityCard.namedStats["Life"].effectiveValue;
					if (missingLife > 0)
					{
						UpdateLife(missingLife, card.card, creature.card);
						// Only the first damaged one in rank order is restored.
						break;
					}

				}
		}
		// False only when the current player has no cards at all.
		if (runtimecardPlayer.Count == 0)
			return false;
		return true;
	}

	/// <summary>
	/// checking the conditions for the show the ability function
	/// </summary>
	/// <param name="currentBoardZoneCount">getting the current player no of cards in panel</param>
	/// <param name="opponentBoardZoneCount">getting the opponent player no of cards in panel</param>
	/// <returns>returns the true for ablity being usepd</returns>
	public override bool checkAbilities(int currentBoardZoneCount, int opponentBoardZoneCount)
	{
		// Ignores board counts; available when the current player has at least one Ability-type
		// card.
		var currentPlayer = ItemsGenerator.instance.returnCurrentPlayer();
		var runtimecardPlayer = ItemsGenerator.instance.returnCards(currentPlayer);

		int abilityCardCount = 0;
		foreach (var card in runtimecardPlayer)
		{
			if (card.cardType.name == ("Ability"))
			{
				abilityCardCount++;
			}

		}
		return abilityCardCount>0;
	}

}
