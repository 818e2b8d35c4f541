/*
 * Holds one library card's display state for the deck builder list. UpdateModel, which the
 * constructor also calls so pooled models can be reused, stores the card type and card pair and
 * reads series and mana. From the lock setting, game mode, league mana cap and card type it then
 * sets the lock, interactable and selected flags. The getters read properties straight from the
 * wrapped card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CCGKit;
using UnityEngine;
using Random = UnityEngine.Random;

[System.Serializable]
public class PlaceholderModel
{
    /// <summary>
    /// Static, so every model shares this remaining-copies counter used by SetCardStatus.
    /// </summary>
    private static int _cardCount;
    private Tuple<CardType, LibraryCards> _data;
    public bool IsPlaceholderActive = true;
    public bool IsButtonInteractable;

    public bool IsChildCardActive;
    public bool IsSelectedActive;
    public bool IsDeckBuilderCardLocked;

    public CardType CardType => _data.Item1;

    private LibraryCards Card => _data.Item2;
    private int _cardSeries, _cardMana;
    public string CardCategory;

    public const string SortingLayer = "default";
    public const int SortingOrder = 0;


    public int ShouldLockCard;

    /// <summary>
    /// Returns 0 when the card has no resource payment cost.
    /// </summary>
    public int GetMana()
    {
        var cost = GetCost();
        
        var manaCost = 0;
        if (cost is PayResourceCost payResourceCost)
        {
            manaCost = payResourceCost.value;
        }

        return manaCost;
    }

    public CCGKit.Cost GetCost()
    {
        // The first PayResourceCost in the card's costs, or null if there is none.
        return Card.card.costs.Find(x => x is PayResourceCost);
    }

    private int GetIntProperty()
    {
        return Card.card.GetIntProperty("Serie");
    }

    public int GetSeries()
    {
        return GetIntProperty();
    }

    public int GetMaxCopies()
    {
        return Card.card.GetIntProperty("MaxCopies");
    }

    public string GetSeriesName()
    {
        return Card.card.GetStringProperty("SerieName");
    }

    public string GetCardCategory()
    {
        return CardType.name;
    }

    public string GetCardName()
    {
        return Card.card.name;
    }

    public CCGKit.Card GetCard()
    {
        return Card.card;
    }

    public bool IsMyCard()
    {
        return IsButtonInteractable;
    }

    public void Reset()
    {
        IsSelectedActive = false;
    }

    public PlaceholderModel(Tuple<CardType, LibraryCards> data, int shouldLockCard, bool isTrialSelected)
    {
        UpdateModel(data, shouldLockCard, isTrialSelected);
    }

    public void UpdateModel(Tuple<CardType, LibraryCards> data, int shouldLockCard, bool isTrialSelected)
    {
        // A trial selection overrides the stored setting with 0 and turns on the quest-deck
        // checks.
        ShouldLockCard = shouldLockCard;

        bool isQuestDeck = false;
        if (isTrialSelected)
        {
            ShouldLockCard = 0;
            isQuestDeck = true;
        }

        _data = data;

        var card = _data.Item2.card;
        _cardSeries = GetIntProperty();
        // A pooled model may hold the mana of its previous card; a card without a cost has 0.
        _cardMana = 0;


        // Without a lock setting, or in casual all-cards mode, cards of 8 mana or more are locked:
        // a 7-mana card stays usable, an 8-mana card does not.
        if (ShouldLockCard == 0 ||
            (OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.Casual &&
             OnlineMultiplayerManager.casualModeType == OnlineMultiplayerManager.CasualMode.AllCards))
        {
            var cost = card.costs.Find(x => x is PayResourceCost) as PayResourceCost;

            if (cost != null)
            {
                _cardMana = cost.value;
            }

            var _isDeckBuilderCardLocked =
                _cardMana >= 8;

            // Quest decks also lock any card whose series name contains Prism or Genesis, whatever
            // its mana.
            if (isQuestDeck)
            {
                if (card.GetStringProperty("SerieName").Contains("Prism") ||
                    card.GetStringProperty("SerieName").Contains("Genesis"))
                {
                    _isDeckBuilderCardLocked = true;
                }
            }


            IsDeckBuilderCardLocked = _isDeckBuilderCardLocked;
            IsButtonInteractable = !_isDeckBuilderCardLocked;
        }
        else
        {
            var cost = card.costs.Find(x => x is PayResourceCost) as PayResourceCost;

            if (cost != null)
            {
                _cardMana = cost.value;
            }

            // Otherwise the league's mana cap decides: with a cap of 5, a 6-mana card is locked
            // and a 5-mana card stays usable.
            if (_cardMana >
                LeagueManager.Instance.playerLeagueData.currentLeague
                    .maxManaCard)
            {
                IsDeckBuilderCardLocked = true;
                IsButtonInteractable = false;
            }
            else
            {
                IsDeckBuilderCardLocked = false;
                IsButtonInteractable = true;
            }
        }

        // Set before the card-type check, so a usable card of type 2 keeps IsSelectedActive false
        // while becoming locked.
        IsSelectedActive = !IsButtonInteractable;

        if (card.cardTypeId == 2)
        {
            IsDeckBuilderCardLocked = true;
            IsButtonInteractable = false;
        }
    }

    /// <summary>
    /// Static and shared by all models, holding the last card name SetCardStatus counted.
    /// </summary>
    private static string _oldName = "";
    private static string _newName = "";

    /// <summary>
    /// Spaces become underscores and Tree becomes Wood, so Oak Tree is looked up as Oak_Wood in the
    /// first dictionary; result needs at least one entry, and an unknown name leaves the flags
    /// unchanged.
    /// </summary>
    private void SetCardStatus(IReadOnlyList<Dictionary<string, int>> result)
    {
        var cardName = GetCardName();
        cardName = cardName.Replace(" ", "_");
        if (cardName.Contains("Tree"))
        {
            cardName = cardName.Replace("Tree", "Wood");
        }

        if (!result[0].ContainsKey(cardName))
        {
            return;
        }

        _newName = cardName;

        // A new name loads its count, and repeated calls with the same name draw from the shared
        // counter: with a count of 2, the first two calls unlock the card and the third locks it.
        if (_oldName != _newName)
        {
            _oldName = cardName;

            _cardCount = result[0][cardName];

            if (_cardCount > 0)
            {
                _cardCount--;
                IsDeckBuilderCardLocked = false;
                IsButtonInteractable = true;
            }
            else
            {
                IsDeckBuilderCardLocked = true;
                IsButtonInteractable = false;
            }
        }
        else if (_cardCount > 0)
        {
            _cardCount--;
            IsDeckBuilderCardLocked = false;
            IsButtonInteractable = true;
        }
        else
        {
            IsDeckBuilderCardLocked = true;
            IsButtonInteractable = false;
        }
    }
}
