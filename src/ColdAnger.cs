/*
 * Creature ability that heals one damaged friendly card, boosts friendly cards sharing its element
 * and damages one opposing card. CheckCards builds the candidate list from ItemsGenerator. When
 * the generator's list is empty, it falls back to every creature sorted by ascending CardRank. It
 * then runs RestoreCard before DestroyOpponentCard over that same list. It returns false only when
 * there are no candidates, in which case neither step changes anything.
 */
using CCGKit;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

[CreateAssetMenu(fileName = "ColdAnger", menuName = "CreatureAbility/ColdAnger")]
public class ColdAnger : CreatureAbilities
{
    /// <summary>
    /// Compared with each friendly card's CurrentElement to choose which allies receive the bonus.
    /// </summary>
    public Element element;
    /// <summary>
    /// Applied as a negative life change to one opposing card per use.
    /// </summary>
    public int Damage;
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards,List<BoardCreature> ownerCard, int h = 0)
    {
        List<BoardCreature> tempcard = ItemsGenerator.instance.cards;
        
        if (tempcard.Count == 0 && ItemsGenerator.instance.returnAllCreature(-1).Count > 0)
        {

            List<BoardCreature> creatures = ItemsGenerator.instance.returnAllCreature(-1);
            // Ascending rank sets which card each step reaches first.
            creatures.Sort((x, y) => x.CardRank.CompareTo(y.CardRank));

     
           tempcard = creatures;
        }


        RestoreCard(ownerCard, creature, tempcard);
        DestroyOpponentCard(opponentCards, creature, tempcard);
        if (tempcard.Count == 0)
        {
            return false;
        }
        return true;
    }
    void DestroyOpponentCard(List<BoardCreature> opponentCards, BoardCreature creature, List<BoardCreature> creatures)
    {
        // Only the first card in list order that belongs to the opponent, is not an Ability card
        // and is still alive takes damage; the loop stops after it.
        foreach (BoardCreature element in creatures)
        {
            if (element != null)
            {
                if (element.card.cardType.name== "Ability")
                {
                    continue;
                }
                // Cards at zero or negative effective life are skipped.
                if (!(element.card.namedStats["Life"].effectiveValue>0))
                {
                    continue;
                }
                    if (opponentCards.Contains(element))
                    {
                    UpdateLife(-Damage, element.card, creature.card);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Gives every other friendly non-Ability card of the matching element ConstantValue as both
    /// amounts of UpdateAttackAndLife.
    /// </summary>
    void IncreaseFamily(List<BoardCreature> ownerCard, BoardCreature creature, List<BoardCreature> creatures)
    {
        foreach (BoardCreature element in creatures)
        {
            if (element != null)
            {
                if (element.card.cardType.name == "Ability")
                {
                    continue;
                }
                if (ownerCard.Contains(element))
                {
                    RuntimeCard tempCard = element.card;
                    tempCard.SetupElement();
                    if (tempCard.elementType != null && element != creature && tempCard.elementType.CurrentElement == this.element)
                    {
                        UpdateAttackAndLife(ConstantValue, element.card, creature.card, ConstantValue);

                    }

                }
            }
        }
    }
    void RestoreCard(List<BoardCreature> ownerCard, BoardCreature creature, List<BoardCreature> creatures)
    {
        // First pass: find the first friendly non-Ability card whose shown health is below its
        // original Life, and heal the smaller of ConstantValue and the missing amount. Example:
        // original 8 and shown 5 with ConstantValue 2 heals 2; with ConstantValue 4 it heals 3.
        int healthToAdd = 0;
        BoardCreature tempcreature = null;
        foreach (BoardCreature element in creatures)
        {
            if (element != null)
            {
                if (ownerCard.Contains(element) && element != null && element.card.cardType.name != "Ability")
                {
                    // Health is read from the card's displayed text, so that text must hold a
                    // plain integer or int.Parse throws.
                    int hp = int.Parse(element.healthText.text);
                    if ((element.card.namedStats["Life"].originalValue > hp))
                    {
                        int remaining = element.card.namedStats["Life"].originalValue - hp;
                        if (ConstantValue < remaining)
                        {
                            tempcreature = element;
                            healthToAdd = ConstantValue;
                            
                            break;
                        }
                        else
                        {
                            tempcreature = element;
                            healthToAdd = remaining;
                            break;
                        }
                    }
                }
            }
        }
        // Second pass: each other friendly card of this element gets the ConstantValue bonus. If
        // it is also the wounded card, the heal is folded into the first amount so that card gets
        // a single update.
        bool isSame = false;
        foreach (BoardCreature element in creatures)
        {
            if (element != null)
            {
                if (element.card.cardType.name == "Ability")
                {
                    continue;
                }
                if (ownerCard.Contains(element))
                {
                    RuntimeCard tempCard = element.card;
                    tempCard.SetupElement();
                    if (tempCard.elementType != null && element != creature && tempCard.elementType.CurrentElement == this.element)
                    {

                        if (tempcreature != null && element == tempcreature)
                        {
                            UpdateAttackAndLife(ConstantValue + healthToAdd, element.card, creature.card, ConstantValue);

                            isSame = true;
                        }
                        else
                        {
                            UpdateAttackAndLife(ConstantValue, element.card, creature.card, ConstantValue);
                        }


                    }


                }
            }
        }
        // The wounded card was not one of the element allies, so it is healed on its own here.
        if (!isSame && tempcreature != null)
        {
            UpdateLife(healthToAdd, tempcreature.card, creature.card);
        }
    }
}
