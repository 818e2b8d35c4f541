/*
 * Damages up to two opponent creatures, then buffs cards in the owner list that have attacked or
 * used an ability, but only when the current player has more than four board cards. DammageCards
 * runs first and IncreaseEffect second. The result is false only when the opponent list is empty,
 * so it shows whether opponents were passed, not whether any damage landed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using CCGKit;



[CreateAssetMenu (fileName = "CrystalCharger", menuName = "CreatureAbility/CrystalCharger")]
public class CrystalCharger : CreatureAbilities
{
   /// <summary>
   /// Attack and life added to each qualifying ally in IncreaseEffect.
   /// </summary>
   public int increaseattack = 20;
    public int increasehealth = 10;
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard = null, int h = 0)
    {
        // the first 2 cards will be dammaged
       var sortedCards = ItemsGenerator.instance.cards;
        
        // FIRST EFFECT
        DammageCards(opponentCards, creature ,sortedCards);
       
       // SECOND EFFECT
        var currentPlayer = ItemsGenerator.instance.returnCurrentPlayer();

        if (currentPlayer != null)
        {
            var boardCardCount = ItemsGenerator.instance.returnCards(currentPlayer).Count;

            if (boardCardCount > 4)
            {
                IncreaseEffect(ownerCard, creature, sortedCards);
            }
               

        }

        if (opponentCards.Count == 0)
        {
            return false;
        }
        
         return true;
    }
    public void DammageCards(List<BoardCreature> opponentCards, BoardCreature creature,List<BoardCreature> creatures)
    {
        int count = 0;

        // With no ranked list available, this falls back to every creature sorted by ascending
        // CardRank, so the lowest-ranked opponents are hit first.
        if (creatures.Count == 0 && ItemsGenerator.instance.returnAllCreature().Count>0)
        {
            var copy = ItemsGenerator.instance.returnAllCreature();
            copy.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));
            creatures = copy;
        }
       
        foreach (var item in creatures)
        {
            // Null, dead and ability-type entries are skipped and don't count toward the two hits;
            // the stop check runs only when the next qualifying entry is reached.
            if (item != null && item.card.cardType.name != "Ability" && item.card.namedStats["Life"].effectiveValue > 0)
            {
                if (count == 2)
                    return;
                if (opponentCards.Contains(item))
                {
                    UpdateLife(-ConstantValue, item.card, creature.card);
                    count++;
                }
            }
        }
        Debug.Log("we will dammage cards");
    }
    public void IncreaseEffect(List<BoardCreature> playercards, BoardCreature creature, List<BoardCreature> creatures)
    {
        // if attack is done by any players cards 
        var cards = playercards.FindAll(x => x.isAttacked == true);
        // At least four of the passed cards must have attacked before any buff is given. Each
        // other qualifying card, not the caster, then gets increasehealth life and increaseattack
        // attack.
        if(cards.Count >= 4)
        {
            foreach (var item in playercards)
            {
                // We updated player cards to increase their attack if these cards have a attacked once or used their ability
                    if (item != creature)
                    {
                        if (item.isAttacked || item.isAbilityUse)
                        {
                            UpdateAttackAndLife(increasehealth, item.card, creature.card, increaseattack);
                        }
                    }
                    
            }

        }
    }
}
