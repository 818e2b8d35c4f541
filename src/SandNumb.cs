/*
 * Lets the player pick a creature to stop. CheckCards opens the selection through GetSelectingItem
 * and remembers the casting creature. OnSelectCard sends each chosen card as a network event, and
 * GetSelectedCard applies the stop, tints the card and shows the ability message. Events are
 * queued in GameEventManager.EventlistP1 as JSON carrying an event code and the current sequence
 * id.
 */
using System.Collections.Generic;
using CCGKit;
using Newtonsoft.Json;
using UnityEngine;

[CreateAssetMenu(fileName = "SandNumb", menuName = "CreatureAbility/SandNumb")]
public class SandNumb : CreatureAbilities
{
	/// <summary>
	/// Colour passed to stopCard when a creature is marked as stopping.
	/// </summary>
	public Color enableColor;
	/// <summary>
	/// Casting creature stored by CheckCards for GetSelectedCard; GetSelectedCard finds it by
	/// search when it is unset.
	/// </summary>
	BoardCreature Creature;
	bool test;

	/// <summary>
	///                       CheckCards does the script stuff on each card
	///CheckCards returns boolean value which help when card wants to disable
	/// </summary>
	/// <param name="creature">creature that needs to be check</param>
	/// <returns>returns true for run card ability otherwise false</returns>
	public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int handzoneCard = 0)
	{
		var sortedCard = ItemsGenerator.instance.cards;
		if (sortedCard.Count == 0 && ItemsGenerator.instance.returnAllCreature().Count > 0)
		{
			var itemsToSort = ItemsGenerator.instance.returnAllCreature();
			itemsToSort.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
			sortedCard = itemsToSort;
		}
		// instantiate and active cards stopping panel
		ItemsGenerator.instance.GetSelectingItem(this);
		Creature = creature;
		// A WecanSelect event is queued only when a demo AI player exists in the scene or the
		// current opponent is the local player.
		if (FindObjectOfType<DemoAIPlayer>() != null)
        {
            var message = new WecanSelectMessage
            {
            };
            EventData evet = new EventData
            {
                obj = JsonConvert.SerializeObject(message),
                eventcode = OnlineMultiplayerManager.Instance.WecanSelect,
                eventSquenceId = GameEventManager.eventSquenceId
            };
            GameEventManager.EventlistP1.Add(evet);
            object[] param = new object[]
            {
                JsonConvert.SerializeObject(evet),
            };
            InternetCheckingManager.Instance._connectionTester.net(internet =>
            {

            });
        }

        else if (GameUI.Instance.player.gameState.currentOpponent.netId == GameUI.Instance.player.playerInfo.netId)
        {
            WecanSelectMessage message = new WecanSelectMessage
            {
            };
            EventData evet = new EventData
            {
                obj = JsonConvert.SerializeObject(message),
                eventcode = OnlineMultiplayerManager.Instance.WecanSelect,
                eventSquenceId = GameEventManager.eventSquenceId
            };
            GameEventManager.EventlistP1.Add(evet);
            object[] param = new object[]
            {
                JsonConvert.SerializeObject(evet),
            };


            InternetCheckingManager.Instance._connectionTester.net(internet =>
            {

            });
        }

        // The result depends only on whether any card list exists, not on a selection being made.
        if (sortedCard.Count == 0)
            return false;
		return true;
	}

	public override void OnSelectCard(List<BoardCreature> creaturesSelected, int playerNetId)
        {
            // Queues one SandNumSelectedCards event per selected creature, carrying its instance
            // id, card id, the player's net id and this ability's CardName.
            foreach (BoardCreature creature in creaturesSelected) {
				SandNumCardSelectessage sandNumCardSelectessage = new SandNumCardSelectessage
				{
					playerNet = playerNetId,
					cardInstanceId = creature.card.instanceId,
					cardID=creature.card.cardId,
					abilityName = CardName
				};

				EventData evet = new EventData
				{
					obj = JsonConvert.SerializeObject(sandNumCardSelectessage),
					eventcode = OnlineMultiplayerManager.Instance.SandNumSelectedCards,
					eventSquenceId = GameEventManager.eventSquenceId
				};
				GameEventManager.EventlistP1.Add(evet);
				object[] param = new object[]
				{
					JsonConvert.SerializeObject(evet),
			};


				InternetCheckingManager.Instance._connectionTester.net(internet => {

				});
			}

            
        }

        public override void GetSelectedCard(BoardCreature SelectCard)
	{
		// Sets the stopping flag that checkAbilities reads, so the ability stops being offered
		// once every opponent creature is stopped.
		SelectCard.card.isStopping = true;
		SelectCard.stopCard(true, enableColor);
		// If CheckCards has not set Creature in this instance, scans the current player's cards
		// for one whose ability has this CardName and whose board creature has not used its
		// ability. The loop has no break, so with several matches the last one is kept.
		if (Creature == null)
		{
			var passivePlayer = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].gameState.players.Find(x => x.netId == GameUI.Instance.player.gameState.currentPlayer.netId);
			foreach (var item in ItemsGenerator.instance.returnCards(passivePlayer))
			{
				item.SetupCreatureAbilitie();
				if (item.creatureAbilities != null)
				{
					if (item.creatureAbilities.CardName == CardName)
					{
						var boardCreature = ItemsGenerator.instance.cards.Find(x => x.card == item);
						if (!boardCreature.isAbilityUse)
						{
							Creature = boardCreature;
						}
					}
				}
			}

		}

		// Both calls use Creature as the casting creature.
		StopAttacking(SelectCard, Creature);
			ShowMessageAbilityUsed(Creature);
	}

	public override bool checkAbilities(int currentBoardZoneCount, int opponentBoardZoneCount)
	{
		var isBoardPopulated = false;
		// The board counts passed in are ignored; one opponent creature without isStopping is
		// enough.
		var opponentCard = ItemsGenerator.instance.OpponentCreatureCards;
		if (opponentCard.Count > 0)
		{
			foreach (var item in opponentCard)
			{
				if (item.card.isStopping == false)
                        {
					isBoardPopulated = true;
                        }
	
			}
		}
		return isBoardPopulated;
	}

}
