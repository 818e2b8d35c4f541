using System.Collections.Generic;
using System.Linq;
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName = "StoneHail", menuName = "CreatureAbility/StoneHail")]
public class StoneHail : CreatureAbilities
{
	/// <summary>
	///                       CheckCards does the script stuff on each card
	///CheckCards returns boolean value which help when card wants to disable
	/// </summary>
	/// <param name="creature">creature that needs to be check</param>
	/// <returns>returns true for run card ability otherwise false</returns>
	public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int handzoneCard = 0)
	{

		DammageCards(opponentCards, creature);

		// The result depends only on the opponent list being non-empty, not on a hit.
		if (opponentCards.Count == 0)
			return false;
		return true;
	}


	/// <summary>
	/// At most one hit: the first living opponent creature in rank order whose effective Attack is
	/// exactly 10 loses ConstantValue life.
	/// </summary>
	public void DammageCards(List<BoardCreature> opponentCards, BoardCreature creature)
	{
		var sortedCard = ItemsGenerator.instance.cards;
		if (sortedCard.Count == 0 && ItemsGenerator.instance.returnAllCreature().Count > 0)
		{
			var itemsToSort = ItemsGenerator.instance.returnAllCreature();
			itemsToSort.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
			sortedCard = itemsToSort;
		}
		foreach (var card in sortedCard)
		{
			if (opponentCards.Contains(card))
			{
				RuntimeCard runtimecard = card.card;


				if (runtimecard.namedStats["Attack"].effectiveValue == 10 && runtimecard.namedStats["Life"].effectiveValue > 0)
				{
					UpdateLife(-ConstantValue, runtimecard, creature.card);
					break;
				}
			}
		}
	}
}
