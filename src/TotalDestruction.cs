using System.Collections.Generic;
using System.Linq;
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName = "TotalDestruction", menuName = "CreatureAbility/TotalDestruction")]
public class TotalDestruction : CreatureAbilities
{
	/// <summary>
	///                       CheckCards does the script stuff on each card
	///CheckCards returns boolean value which help when card wants to disable
	/// </summary>
	/// <param name="creature">creature that needs to be check</param>
	/// <returns>returns true for run card ability otherwise false</returns>
	public override bool CheckCards(BoardCreature creature,List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int handzoneCard = 0)
	{
		// Rank-sorted fallback used only when the board list is empty.
		var sortedCard = ItemsGenerator.instance.cards;
		if (sortedCard.Count == 0 && ItemsGenerator.instance.returnAllCreature().Count > 0)
		{
			var itemsToSort = ItemsGenerator.instance.returnAllCreature();
			itemsToSort.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
			sortedCard = itemsToSort;
		}
		// No break: every living opponent creature in rank order loses ConstantValue life.
		// Opponent creatures missing from sortedCard are not hit.
		foreach (var cards in sortedCard)
		{
			if (opponentCards.Contains(cards))
			{
				RuntimeCard runtimecard = cards.card;
				if (runtimecard.namedStats["Life"].effectiveValue > 0)
				{
					UpdateLife(-ConstantValue, cards.card, creature.card);
				}
			}
		}
		// False only for an empty opponent list.
		if (opponentCards.Count == 0)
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
		// Offered even with no opponent creatures on the board.
		return true;
	}
}
