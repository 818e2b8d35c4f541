using System.Collections.Generic;
using System.Linq;
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName = "TearsOfSurrender", menuName = "CreatureAbility/TearsOfSurrender")]
public class TearsOfSurrender : CreatureAbilities
{
	public int percent;
	/// <summary>
	///                       CheckCards does the script stuff on each card
	///CheckCards returns boolean value which help when card wants to disable
	/// </summary>
	/// <param name="creature">creature that needs to be check</param>
	/// <returns>returns true for run card ability otherwise false</returns>
	public override bool CheckCards(BoardCreature creature,List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int handzoneCard = 0)
	{
		var sortedCard = ItemsGenerator.instance.cards;
		if (sortedCard.Count == 0 && ItemsGenerator.instance.returnAllCreature().Count > 0)
		{
			var itemsToSort = ItemsGenerator.instance.returnAllCreature();
			itemsToSort.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
			sortedCard = itemsToSort;
		}
		foreach (var cards in sortedCard)
		{
			if (ownerCard.Contains(cards))
			{
				RuntimeCard runtimecard = cards.card;
				// Current life is parsed from the health label.
				int currentlife = int.Parse(cards.healthText.text);
				// Half of the original life, rounded down: 9 gives 4.
				var halfOriginalLife = runtimecard.namedStats["Life"].originalValue / 2;
				var result = halfOriginalLife - currentlife;
				// Cards at full life are skipped.
				if (currentlife != runtimecard.namedStats["Life"].originalValue)
				{
					// At or below half, the card regains half its original life: original 10,
					// current 3 becomes 8.
					if (cards.card.namedStats["Life"].effectiveValue > 0 && result >= 0)
					{
						UpdateLife(halfOriginalLife, cards.card, creature.card);
					}
					else
					{
						// Above half it regains twice the half minus current life: original 10,
						// current 7 regains 3; original 9, current 7 regains 1.
						var passResult = halfOriginalLife - Mathf.Abs(result);
						UpdateLife(passResult, cards.card, creature.card);
					}
				   
				}
			}
		}
		if (ownerCard.Count == 0)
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
		return currentBoardZoneCount >= 1;
	}
}
