using System.Collections.Generic;
using System.Linq;
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName = "StoneCannon", menuName = "CreatureAbility/StoneCannon")]
public class StoneCannon : CreatureAbilities
{
	public CardKind firstclass;
	public CardKind secondclass;

	/// <summary>
	///                       CheckCards does the script stuff on each card
	///CheckCards returns boolean value which help when card wants to disable
	/// </summary>
	/// <param name="creature">creature that needs to be check</param>
	/// <returns>returns true for run card ability otherwise false</returns>
	public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int handzoneCard = 0)
	{
		return Decrease(opponentCards, creature);
	}

	/// <summary>
	/// Damages by ConstantValue only the first opponent creature in rank order that is alive, has
	/// isAttacked set and whose cardKind equals firstclass or secondclass.
	/// </summary>
	private bool Decrease(List<BoardCreature> opponentCards, BoardCreature thiscreature)
	{
		var sortedCard = ItemsGenerator.instance.cards;
		if (sortedCard.Count == 0 && ItemsGenerator.instance.returnAllCreature().Count > 0)
		{
			var itemsToSort = ItemsGenerator.instance.returnAllCreature();
			itemsToSort.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
			sortedCard = itemsToSort;
		}

		foreach (var crature in sortedCard)
		{
			if (opponentCards.Contains(crature))
			{
				RuntimeCard runtimecard = crature.card;

				if (runtimecard.namedStats["Life"].effectiveValue > 0 && crature.isAttacked)
				{
					// Runs before cardKind is compared.
					runtimecard.SetupElement();
					if (runtimecard.cardKind == firstclass || runtimecard.cardKind == secondclass)
					{
						UpdateLife(-ConstantValue, crature.card, thiscreature.card);
						break;
					}
				}
			}
		}

		// True for any non-empty opponent list, whether or not a card was hit.
		if (opponentCards.Count == 0)
			return false;

		return true;
	}
}
