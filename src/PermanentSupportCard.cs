/*
 * Applies one configurable stat or draw effect, chosen by effectType, when CheckCards runs;
 * checkAbilities decides beforehand from board counts alone. CheckCards passes everything to
 * checkEffect. checkEffect walks the global card list, or all creatures sorted by ascending
 * CardRank when that list is empty, so OneCard effects hit the first eligible card in rank order.
 * Stat changes use the inherited UpdateAttack, UpdateLife and UpdateAttackAndLife, with this
 * creature's card as the source.
 */
using System.Collections.Generic;
using System.Linq;
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName = "PermanentSupportCard", menuName = "CreatureAbility/PermanentSupportCard")]
public class PermanentSupportCard : CreatureAbilities
{
	/// <summary>
	/// Amount added to the target's Attack, or subtracted from it for the Decrease effects.
	/// </summary>
	public int Attack;
	/// <summary>
	/// Amount applied to Life; it is negated for the Decrease effects and for DestroyAndDrawing.
	/// </summary>
	public int Defence;
	public effectType effectType;
	/// <summary>
	/// OneCard affects only the first eligible card in rank order. AllCard is handled only by
	/// DecreaseDefence, IncreaseAttackAndDefence and DestroyAndDrawing.
	/// </summary>
	public TargetCard targetCard;
	/// <summary>
	/// Its ToString name is compared with a card's Element string property in the OneCard path of
	/// DestroyAndDrawing.
	/// </summary>
	public SpecificCard SpecificCard;
	/// <summary>
	///                       CheckCards does the script stuff on each card
	///CheckCards returns boolean value which help when card wants to disable
	/// </summary>
	/// <param name="creature">creature that needs to be check</param>
	/// <returns>returns true for run card ability otherwise false</returns>
	public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int handzoneCard = 0)
	{
		// handzoneCard is not used; all the work happens in checkEffect.
		return checkEffect(ownerCard, opponentCards, creature);
	}
	bool checkEffect(List<BoardCreature> ownercards, List<BoardCreature> opponentcards, BoardCreature thisCreature)
	{
		var sortedCard = ItemsGenerator.instance.cards;
		// Falls back to every creature sorted by ascending CardRank, so ranks 3, 1, 2 are visited
		// as 1, 2, 3; sortedCard can still be empty if both sources are.
		if (sortedCard.Count == 0 && ItemsGenerator.instance.returnAllCreature().Count > 0)
		{
			var itemsToSort = ItemsGenerator.instance.returnAllCreature();
			itemsToSort.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
			sortedCard = itemsToSort;
		}
		switch (effectType)
		{
			// Cards with zero Attack still qualify here (>= 0), unlike DecreaseAttack, which needs
			// Attack above zero. An empty own list breaks to the final sortedCard check.
			case effectType.IncreaseAttack:
				if (ownercards.Count > 0)
				{
					if (targetCard == TargetCard.OneCard)
					{
						foreach (var card in sortedCard)
						{
							if (card != null)
							{
								if (card.card.cardType.name != "Ability" && card.card.namedStats["Attack"].effectiveValue >= 0)
								{
									if (ownercards.Contains(card))
									{

										// The break stops after the first match, so only the
										// lowest-ranked eligible own card gains Attack.
										UpdateAttack(Attack, card.card, thisCreature.card);
										break;
									}
								}
							}
						}
					}
					if (ownercards.Count == 0)
						return false;
					return true;
				}
				break;
			// For example, Defence 3 against a target with Life 5 calls UpdateLife(-3, ...);
			// targets already at Life 0 are skipped.
			case effectType.DecreaseDefence:
				if (opponentcards.Count > 0)
				{
					if (targetCard == TargetCard.OneCard)
					{
						foreach (var card in sortedCard)
						{
							if (card != null)
							{
								if (card.card.cardType.name != "Ability" && card.card.namedStats["Life"].effectiveValue > 0)
								{
									if (opponentcards.Contains(card))
									{

										UpdateLife(-Defence, card.card, thisCreature.card);
										break;
									}
								}
							}
						}
						if (opponentcards.Count == 0)
							return false;
						return true;
					}
					else if (targetCard == TargetCard.AllCard)
					{
						// Hits every opponent card with Life above zero, in the opponent list's
						// order rather than rank order, with no Ability-type filter.
						for (int i = 0; i < opponentcards.Count; i++)
						{
							if (opponentcards[i].card.namedStats["Life"].effectiveValue > 0)
							{
								UpdateLife(-Defence, opponentcards[i].card, thisCreature.card);
							}
						}

						// The result depends on the scanned card list, not on whether any card was
						// hit.
						if (sortedCard.Count == 0)
							return false;
						return true;

					}
				}
				break;
			// Only OneCard is handled, so with AllCard nothing changes and the result comes from
			// the final sortedCard check.
			case effectType.IncreaseDefence:
				if (ownercards.Count > 0)
				{
					if (targetCard == TargetCard.OneCard)
					{
						foreach (var card in sortedCard)
						{
							if (card != null)
							{
								if (card.card.cardType.name != "Ability" && card.card.namedStats["Life"].effectiveValue > 0)
								{
									if (ownercards.Contains(card))
									{

										UpdateLife(Defence, card.card, thisCreature.card);
										break;
									}
								}
							}
						}
						if (ownercards.Count == 0)
							return false;
						return true;
					}
				}
				break;
			case effectType.DecreaseAttack:
				if (opponentcards.Count > 0)
				{
					if (targetCard == TargetCard.OneCard)
					{
						foreach (var card in sortedCard)
						{
							if (card != null)
							{
								if (card.card.cardType.name != "Ability" && card.card.namedStats["Attack"].effectiveValue > 0)
								{
									if (opponentcards.Contains(card))
									{

										UpdateAttack(-Attack, card.card, thisCreature.card);
										break;
									}
								}
							}
						}
					}
					if (opponentcards.Count == 0)
						return false;
					return true;
				}
				break;
			case effectType.IncreaseAttackAndDefence:
				if (ownercards.Count > 0)
				{
					if (targetCard == TargetCard.OneCard)
					{
						foreach (var card in sortedCard)
						{
							if (card != null)
							{
								if (card.card.cardType.name != "Ability" && card.card.namedStats["Life"].effectiveValue > 0)
								{
									if (ownercards.Contains(card))
									{

										// The life amount comes first and the attack amount last;
										// Attack 2 and Defence 3 give (3, target, source, 2).
										UpdateAttackAndLife(Defence, card.card, thisCreature.card, Attack);
										break;
									}
								}
							}
						}
						if (ownercards.Count == 0)
							return false;
						return true;
					}
					else if (targetCard == TargetCard.AllCard)
					{
						// Unlike the OneCard path, every own card is buffed, with no Life or
						// Ability-type check.
						foreach (var card in ownercards)
						{
							UpdateAttackAndLife(Defence, card.card, thisCreature.card, Attack);
						}
						if (ownercards.Count == 0)
							return false;
						return true;
					}
				}
				break;
			case effectType.DecreaseattackAndDefence:
				if (opponentcards.Count > 0)
				{
					if (targetCard == TargetCard.OneCard)
					{
	
						foreach (var card in sortedCard)
						{
							if (card != null)
							{
								if (card.card.cardType.name != "Ability" && card.card.namedStats["Life"].effectiveValue > 0)
								{
									if (opponentcards.Contains(card))
									{

										UpdateAttackAndLife(-Defence, card.card, thisCreature.card, -Attack);
										break;
									}
								}
								else
								{
									if (opponentcards.Contains(card))
									{

										UpdateAttack(-Attack, card.card, thisCreature.card);
										break;
									}
								}
							}
						}
					}
					if (opponentcards.Count == 0)
						return false;
					return true;
				}
				break;
			case effectType.DrawCard:
				// Draws without looking at either card list and reports true.
				DrawCard(thisCreature);
				return true;
			case effectType.DestroyAndDrawing:
				{
					// Records whether any damage was dealt, so that a draw replaces the effect
					// when nothing was hit.
					bool isAbilityused = false;
					if (opponentcards.Count > 0)
					{
						if (targetCard == TargetCard.OneCard)
						{
							foreach (var card in sortedCard)
							{
								if (opponentcards.Contains(card))
								{
									// The config entry, looked up by cardId, supplies the Element
									// string compared with SpecificCard.
									var runtimeCard = GameManager.Instance.config.GetCard(card.card.cardId);
									string Element = runtimeCard.GetStringProperty("Element");
									if (card != null)
									{
										if (card.card.cardType.name != "Ability" && card.card.namedStats["Life"].effectiveValue > 0 && Element == SpecificCard.ToString())
										{
											UpdateLife(-Defence, card.card, thisCreature.card);
											isAbilityused = true;
											break;
										}
									}
								}
							}
						}
						else if (targetCard == TargetCard.AllCard)
						{

							for (int i = 0; i < opponentcards.Count; i++)
							{
								if (opponentcards[i].card.namedStats["Life"].effectiveValue > 0)
								{
									UpdateLife(-Defence, opponentcards[i].card, thisCreature.card);
									isAbilityused = true;
								}
							}
						}

					}
					// Draws only when no card was damaged and the current player's first zone
					// still holds cards. For example, no living opponent of the named element
					// leads to a draw.
					if (ItemsGenerator.instance.returnCurrentPlayer().zones[0].numCards > 0
						&& isAbilityused == false)
					{
						DrawCard(thisCreature);
						return true;
					}
					if (opponentcards.Count == 0)
						return false;
					return true;
				}
			// Any other effect type reports true without changing anything.
			default:
				return true;
		}
		// Reached only by cases that break; returns false only when there was no card list to
		// scan.
		if (sortedCard.Count == 0)
			return false;
		return true;
	}


	/// <summary>
	///  chek for the ability to be used
	/// </summary>
	/// <param name="currentBoardZoneCount">card number in panel</param>
	/// <param name="opponentBoardZoneCount">oppenent card number in panel</param>
	/// <returns>returns true when the ability can be used</returns>
	public override bool checkAbilities(int currentBoardZoneCount, int opponentBoardZoneCount)
	{
		bool isAbilityUsed = false;

		// Own-side buffs need a card on the current board and opponent-side debuffs need one on
		// the opponent board. Both draw effects are always allowed, and an unlisted type stays
		// false.
		switch (effectType)
		{

			case effectType.IncreaseAttack:
				if (currentBoardZoneCount > 0)
					isAbilityUsed = true;
				break;
			case effectType.DecreaseDefence:
				if (opponentBoardZoneCount > 0)
					isAbilityUsed = true;
				break;
			case effectType.IncreaseDefence:
				if (currentBoardZoneCount > 0)
					isAbilityUsed = true;
				break;
			case effectType.DecreaseAttack:
				if (opponentBoardZoneCount > 0)
					isAbilityUsed = true;
				break;
			case effectType.IncreaseAttackAndDefence:
				if (currentBoardZoneCount > 0)
					isAbilityUsed = true;
				break;
			case effectType.DecreaseattackAndDefence:
				if (opponentBoardZoneCount > 0)
					isAbilityUsed = true;
				break;
			case effectType.DrawCard:
				isAbilityUsed = true;
				break;
			case effectType.DestroyAndDrawing:
				isAbilityUsed = true;
				break;
			default:
				break;
		}
		return isAbilityUsed;
	}
}
