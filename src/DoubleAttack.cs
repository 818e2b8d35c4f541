/*
 * Lets a caster grant a double attack to a chosen creature, through a selection flow that spans
 * several calls. CheckCards registers this ability as the current selection with ItemsGenerator
 * and remembers the caster. Against the demo AI, or when the local player is the current opponent,
 * it also queues a WecanSelect event. OnSelectCard queues one SandNumSelectedCards event per
 * chosen card, and GetSelectedCard applies the effect, searching for the caster when none is
 * stored.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using CCGKit;
using Newtonsoft.Json;

[CreateAssetMenu(fileName = "DoubleAttack", menuName = "CreatureAbility/DoubleAttack")]
public class DoubleAttack : CreatureAbilities
{
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int handzoneCard = 0)
    {
        var localcards = ItemsGenerator.instance.cards;
        // When the ranked list is empty, this falls back to every creature sorted by ascending
        // CardRank; here the list only decides the return value.
        if (localcards.Count == 0 && ItemsGenerator.instance.returnAllCreature().Count > 0)
        {
            var copy = ItemsGenerator.instance.returnAllCreature();
            copy.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
            localcards = copy;
        }
        ItemsGenerator.instance.GetSelectingItem(this);
        Creature =  creature;

        // Only the presence of a DemoAIPlayer in the scene is checked, and the queued event
        // carries the current GameEventManager sequence id.
        if (GameObject.FindObjectOfType<DemoAIPlayer>()!=null)
        {
            WecanSelectMessage selectMessage = new WecanSelectMessage();
           


            EventData eventData = new EventData { obj = JsonConvert.SerializeObject(selectMessage), eventcode = OnlineMultiplayerManager.Instance.WecanSelect, eventSquenceId = GameEventManager.eventSquenceId };
            GameEventManager.EventlistP1.Add(eventData);
            object[] content = new object[] { JsonConvert.SerializeObject(eventData) };

        }
        else
        {
            // Net ids are compared so the event is queued only on the client whose player is the
            // current opponent.
            if (GameUI.Instance.player.gameState.currentOpponent.netId == GameUI.Instance.player.playerInfo.netId)
            {
                WecanSelectMessage selectMessage = new WecanSelectMessage();
                EventData eventData = new EventData { obj = JsonConvert.SerializeObject(selectMessage), eventcode = OnlineMultiplayerManager.Instance.WecanSelect, eventSquenceId = GameEventManager.eventSquenceId };
                GameEventManager.EventlistP1.Add(eventData);
                object[] content = new object[] { JsonConvert.SerializeObject(eventData) };
            }
        }
        

        if (localcards.Count == 0)
        {
            return false;
        }
        return true;
    }

    public override void OnSelectCard(List<BoardCreature> creaturesSelected,int playerNetId)
    {

        foreach (var item in creaturesSelected)
        {
            SandNumCardSelectessage sandNumCardSelectessage = new SandNumCardSelectessage();
            sandNumCardSelectessage.playerNet = playerNetId;
            sandNumCardSelectessage.cardInstanceId = item.card.instanceId;
            sandNumCardSelectessage.cardID = item.card.cardId;
            sandNumCardSelectessage.abilityName = CardName;
            EventData eventData1 = new EventData { obj = JsonConvert.SerializeObject(sandNumCardSelectessage), eventcode = OnlineMultiplayerManager.Instance.SandNumSelectedCards, eventSquenceId = GameEventManager.eventSquenceId };
            GameEventManager.EventlistP1.Add(eventData1);
            object[] content = new object[] { JsonConvert.SerializeObject(eventData1) };

            // The connection check's callback is empty, so its result does not affect the queued
            // events.
            InternetCheckingManager.Instance._connectionTester.net((internet) => { });
        }


       
    }
    public UnityEngine.Color enableColor;
    /// <summary>
    /// Caster stored by CheckCards and cleared at the end of GetSelectedCard; null means the caster
    /// must be searched for.
    /// </summary>
    BoardCreature Creature;
    bool test;
    public override void GetSelectedCard(BoardCreature SelectCard)
    {
        SelectCard.card.isDoubleAttack = true;
        SelectCard.DoubleAttack(true,enableColor);
        if (Creature == null)
        { // for sending opponent card
            // Searches the current player's cards for one whose ability has this CardName and
            // whose board creature has not used its ability yet; if several match, the last one
            // found wins.
            var currentPlayer = OnlineMultiplayerManager.Instance.AllMainDemoHumanPlayer[0].gameState.players.Find(x => x.netId == GameUI.Instance.player.gameState.currentPlayer.netId);
            var cards = ItemsGenerator.instance.returnCards(currentPlayer);
            foreach (var item in cards)
            {
                item.SetupCreatureAbilitie();
                if (item.creatureAbilities != null)
                {
                    if (item.creatureAbilities.CardName == CardName)
                    {
                        var boardCreature = ItemsGenerator.instance.returnCardInstanceid(item);
                        if (!boardCreature.isAbilityUse)
                            Creature = boardCreature;
                    }
                }
            }
        }

        // Passes ConstantValue, the selected card and the caster to UpdateNumberofAttack; the
        // caster is still null if the search found no match.
        UpdateNumberofAttack(ConstantValue, SelectCard, Creature);
        ShowMessageAbilityUsed(Creature);
        // The caster is found again at the next use.
        Creature = null;
     
    }
    public override bool checkAbilities(int currentBoardZoneCount, int opponentBoardZoneCount)
    {
       var cards = ItemsGenerator.instance.playerCreatureCards;
       var response = false;
        if (cards.Count > 0)
        {
            foreach (var item in cards)
            {  if (item.card.isDoubleAttack == false && item.isPlayable && item.card.isStopping == false)
                {
                    response = true;
                } 
            }
        }
        return response;
    }
}
