using System.Collections.Generic;
using System.Linq;
using CCGKit;
using TMPro;
using UnityEngine;

/// <summary>
/// The deck builder: the decks of the current mode as buttons, the selected deck's cards in the
/// left-side slots, adding library cards within the deck size and copy limits, and the filter
/// counters.
/// </summary>
public class DeckBuilderScene : BaseScene
{
    public static DeckBuilderScene Singleton;

    public GameObject deckListContent;
    public GameObject deckButtonPrefab;
    public Transform leftsideCardholder;
    public GameObject cardListItemPrefab;
    public DeckFilter deckFilter;
    public DeckSectionInfo deckSectionInfo;
    public TMP_InputField deckNameInputField;
    public List<SerieOfttogle> serieToggles = new List<SerieOfttogle>();
    /// <summary>Count labels by mana cost; the last one also counts the higher costs.</summary>
    public List<TextMeshProUGUI> manaCountTexts = new List<TextMeshProUGUI>();

    public DeckButton currentDeckButton;
    public DeckInfo currentDeckInfo;
    public bool AbilityCardUnlock;
    /// <summary>Set while the deck has changes that leaving would discard.</summary>
    public bool showdiscardpopup;
    public bool showdiscardpopupAuto;

    protected override void Awake()
    {
        Singleton = this;
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
        // The library: the player's crafted cards, with their card types.
        var config = GameManager.Instance.config;
        LeagueManager.Instance.DataCards = CardRepository.GetLibraryCards(false)
            .Select(c => System.Tuple.Create(config.cardTypes.Find(t => t.id == c.card.cardTypeId), c)).ToList();
        LibraryCardRecyclableDataSource.Singleton.ShowAllCards();
        foreach (Deck deck in ModeDecks()) AddDeckButton(deck);
        DeckButton first = deckListContent.GetComponentInChildren<DeckButton>();
        if (first != null) first.OnButtonPressed();
    }

    static IEnumerable<Deck> ModeDecks() => GameManager.Instance.playerDecks.Where(d => d.gameMode == OnlineMultiplayerManager.mode.ToString()
        && (OnlineMultiplayerManager.mode != OnlineMultiplayerManager.GameMode.Casual || d.casualModeType == OnlineMultiplayerManager.casualModeType.ToString()));

    /// <summary>The element a card's keywords give, None without one.</summary>
    public static Element GetElement(Card card)
    {
        foreach (var k in card.keywords)
        {
            if (k.valueId == (int)Keywords.Fire) return Element.Fire;
            if (k.valueId == (int)Keywords.Water) return Element.Water;
            if (k.valueId == (int)Keywords.Tree) return Element.Tree;
            if (k.valueId == (int)Keywords.Earth) return Element.Earth;
            if (k.valueId == (int)Keywords.Metal) return Element.Metal;
        }
        return Element.None;
    }

    static CardClass GetClass(Card card) => System.Enum.TryParse(card.GetStringProperty("Kind"), out CardClass c) ? c : CardClass.V1;

    static int GetMana(Card card) => card.costs.Find(x => x is PayResourceCost) is PayResourceCost cost ? cost.value : 0;

    // ---- decks

    /// <summary>A new empty deck of the current mode and league, named "NEW DECK", "NEW DECK 1", …</summary>
    public void CreateNewDeck()
    {
        string baseName = CustomLocalization.Instance.GetText("NEW DECK"), name = baseName;
        for (int i = 1; ModeDecks().Any(d => d.name == name); i++) name = baseName + " " + i;
        var deck = new Deck
        {
            name = name,
            cardSerie = CardSerie.MIXDECK,
            deckSize = LeagueManager.Instance.GetDeckSize(),
            league = LeagueManager.Instance.GetLeague(LeagueManager.Instance.playerLeagueData.currentLeague.name.ToString()),
            gameMode = OnlineMultiplayerManager.mode.ToString(),
            casualModeType = OnlineMultiplayerManager.casualModeType.ToString()
        };
        GameManager.Instance.playerDecks.Add(deck);
        AddDeckButton(deck);
    }

    /// <summary>Adds a deck button before the list's last child, the create button.</summary>
    DeckButton AddDeckButton(Deck deck)
    {
        GameObject go = Instantiate(deckButtonPrefab, deckListContent.transform);
        go.transform.SetSiblingIndex(Mathf.Max(0, deckListContent.transform.childCount - 2));
        DeckButton button = go.GetComponent<DeckButton>();
        button.SetDeck(deck);
        NewDecksInputNaviagtorController navigation = GetComponent<NewDecksInputNaviagtorController>();
        if (navigation != null && navigation.inputNav != null) button.navigatable = navigation.AddDeck(button);
        return button;
    }

    /// <summary>
    /// After a deck left the decks: the deck list rows are rebuilt, and its button goes with its
    /// navigator entry; an open deck closes.
    /// </summary>
    void RemoveDeckButton(Deck deck)
    {
        DeckBuilderSceneManager.singleton.LoadDeckList();
        foreach (DeckButton button in deckListContent.GetComponentsInChildren<DeckButton>(true).Where(b => b.deck == deck))
        {
            if (button.navigatable != null) GetComponent<NewDecksInputNaviagtorController>().RemoveDeck(button.navigatable);
            if (button == currentDeckButton)
            {
                currentDeckButton = null;
                currentDeckInfo = null;
                ActivateAllPlayerDeckCards();
            }
            Destroy(button.gameObject);
        }
    }

    /// <summary>Deletes a deck from the decks, decks.json and the server, with its row and button.</summary>
    public void DeleteDeck(Deck deck)
    {
        DeckBuilderSceneManager.singleton.RemoveDeck(deck, false);
        RemoveDeckButton(deck);
    }

    /// <summary>
    /// Leaving a deck with unsaved changes asks first: Yes discards them (the deck comes back in its
    /// place as it was last saved, a deck last saved empty goes) and opens the other deck, No stays.
    /// </summary>
    void OfferDiscard(DeckButton next)
    {
        OpenPopup<PopupTwoButtons>("PopupTwoButtons", popup =>
        {
            popup.text.text = CustomLocalization.Instance.GetText("Discard the changes to this deck?");
            popup.buttonText.text = "Yes";
            popup.button2Text.text = "No";
            popup.button.onClickEvent.AddListener(() =>
            {
                popup.Close();
                Deck deck = currentDeckButton.deck;
                int place = GameManager.Instance.playerDecks.IndexOf(deck);
                DeckBuilderSceneManager.singleton.RemoveDeck(deck, true);
                // RemoveDeck clears the stored deck when it puts it back in its place.
                if (DeckBuilderSceneManager.singleton.selectedDeck == null)
                {
                    currentDeckButton.SetDeck(GameManager.Instance.playerDecks[place]);
                    DeckBuilderSceneManager.singleton.LoadDeckList();
                }
                else RemoveDeckButton(deck);
                SelectDeck(next);
            });
            popup.button2.onClickEvent.AddListener(() => popup.Close());
        });
    }

    /// <summary>
    /// Opens a deck: its cards fill the left side, the library marks and the counters follow it and
    /// its name is highlighted.
    /// </summary>
    public void SelectDeck(DeckButton button)
    {
        if (showdiscardpopup && currentDeckButton != null && button != currentDeckButton)
        {
            OfferDiscard(button);
            return;
        }
        currentDeckButton = button;
        currentDeckInfo = button.GetComponent<DeckInfo>();
        if (currentDeckInfo == null) currentDeckInfo = button.gameObject.AddComponent<DeckInfo>();
        currentDeckInfo.deck = button.deck;
        if (deckNameInputField != null) deckNameInputField.text = button.deck.name;
        if (DeckBuilderSceneManager.singleton != null) DeckBuilderSceneManager.singleton.selectedDeck = new StoredDeck(button.deck);
        ActivateAllPlayerDeckCards();
        DeckBuilderUIManager.Instance.OnFilterToggleStatusChange(true);
        foreach (DeckButton b in deckListContent.GetComponentsInChildren<DeckButton>(true))
            b.nameText.color = b == button ? new Color32(157, 255, 0, 255) : Color.white;
        UpdateCounters();
    }

    /// <summary>With true, leaving the deck asks whether to discard its changes.</summary>
    public void ShowExitPopUp(bool show) => showdiscardpopup = show;

    public void EnableAllDeckButtons()
    {
        foreach (DeckButton b in deckListContent.GetComponentsInChildren<DeckButton>(true)) b.triggerBtnObject.interactable = true;
    }

    public void DisableOtherDeckButtons()
    {
        foreach (DeckButton b in deckListContent.GetComponentsInChildren<DeckButton>(true)) b.triggerBtnObject.interactable = b == currentDeckButton;
    }

    /// <summary>Takes the deck name from the name field.</summary>
    public void OnDeckNameInputFieldEndedEdit()
    {
        if (currentDeckButton == null || deckNameInputField == null || string.IsNullOrWhiteSpace(deckNameInputField.text)) return;
        currentDeckButton.deck.name = deckNameInputField.text;
        currentDeckButton.SetDeck(currentDeckButton.deck);
    }

    /// <summary>Takes the name and saves the decks.</summary>
    public void savedeckname()
    {
        OnDeckNameInputFieldEndedEdit();
        if (DeckBuilderSceneManager.singleton != null) DeckBuilderSceneManager.singleton.SaveDeckWithoutValidation();
    }

    // ---- cards

    IEnumerable<CardPlaceHolderForDeckCardsRef> Slots() =>
        leftsideCardholder.GetComponentsInChildren<CardPlaceHolderForDeckCardsRef>(true);

    /// <summary>
    /// Adds a library card to the open deck when the deck is below its size and holds fewer than the
    /// card's "MaxCopies" (0: no limit); the card then shows in the first free left-side slot and is
    /// marked selected in the library.
    /// </summary>
    public void AddCardToDeck(Card card, GameObject cardObject, Transform placeholder, Transform previousParent)
    {
        if (currentDeckInfo == null) return;
        Deck deck = currentDeckInfo.deck;
        CardPlaceHolderForDeckCardsRef slot = Slots().FirstOrDefault(s => s.cardListItem == null);
        if (slot == null || !CanAdd(deck, card)) return;

        deck.cards.Add(NewEntry(card));
        // The dragged card hangs on the main canvas now; its library cell is where it came from.
        PlaceholderLibraryCardItem cell = previousParent.GetComponentInParent<PlaceholderLibraryCardItem>();
        PlaceCard(card, slot, cardObject, cell != null ? cell.model : null);
        _CardViewImage view = cardObject.GetComponent<_CardViewImage>();
        if (view != null) view.Selected.enabled = true;
        if (DeckBuilderSceneManager.singleton != null) DeckBuilderSceneManager.singleton.isDeckSaved = false;
        showdiscardpopup = true;
        UpdateCounters();
    }

    /// <summary>The deck is below its size and holds fewer than the card's "MaxCopies" (0: no limit).</summary>
    static bool CanAdd(Deck deck, Card card)
    {
        int maxCopies = card.GetIntProperty("MaxCopies");
        return deck.GetNumCards() < deck.deckSize && (maxCopies <= 0 || deck.cards.Where(x => x.id == card.id).Sum(x => x.amount) < maxCopies);
    }

    /// <summary>One copy of the card, with its attack and life.</summary>
    static DeckEntry NewEntry(Card card) => new DeckEntry
    {
        id = card.id, amount = 1,
        attack = card.stats.Find(x => x.name == "Attack")?.baseValue ?? 0,
        life = card.stats.Find(x => x.name == "Life")?.baseValue ?? 0
    };

    /// <summary>
    /// Fills the open deck from the usable library cards within the same limits, shows it and hands
    /// it back.
    /// </summary>
    public Deck AutoBuildDeck()
    {
        Deck deck = currentDeckInfo.deck;
        foreach (PlaceholderModel model in LibraryCardRecyclableDataSource.Singleton.DataCards.Where(m => m.IsMyCard() && !m.IsSelectedActive))
            if (CanAdd(deck, model.GetCard())) deck.cards.Add(NewEntry(model.GetCard()));
        ActivateAllPlayerDeckCards();
        UpdateCounters();
        return deck;
    }

    /// <summary>Shows the card in the slot; its library model, if any, is marked selected.</summary>
    void PlaceCard(Card card, CardPlaceHolderForDeckCardsRef slot, GameObject displayed, PlaceholderModel model)
    {
        CardListItem item = Instantiate(cardListItemPrefab, slot.transform).GetComponent<CardListItem>();
        item.card = card;
        item.deckInfo = currentDeckInfo;
        item.deckButton = currentDeckButton;
        item.displayedCardGameObject = displayed;
        item.PlaceholderModel = model;
        if (model != null) model.IsSelectedActive = true;
        item.InitData(deckFilter, deckSectionInfo, this);
        item.UpdateCardInfo();
        slot.cardListItem = item;
        if (slot.boxCollider2D != null) slot.boxCollider2D.enabled = false;
    }

    /// <summary>
    /// Shows the open deck's cards in the left-side slots, one slot a copy, each on a free library
    /// model of that card.
    /// </summary>
    public void ActivateAllPlayerDeckCards()
    {
        foreach (CardPlaceHolderForDeckCardsRef slot in Slots())
        {
            if (slot.cardListItem != null)
            {
                if (slot.cardListItem.PlaceholderModel != null) slot.cardListItem.PlaceholderModel.IsSelectedActive = false;
                Destroy(slot.cardListItem.gameObject);
            }
            slot.cardListItem = null;
            if (slot.boxCollider2D != null) slot.boxCollider2D.enabled = true;
        }
        if (currentDeckInfo == null) return;
        var free = new Queue<CardPlaceHolderForDeckCardsRef>(Slots());
        foreach (DeckEntry entry in currentDeckInfo.deck.cards)
        {
            for (int i = 0; i < entry.amount && free.Count > 0; i++)
            {
                PlaceholderModel model = LibraryCardRecyclableDataSource.Singleton.DataCards
                    .FirstOrDefault(m => m.IsMyCard() && !m.IsSelectedActive && m.GetCard().id == entry.id);
                PlaceCard(model != null ? model.GetCard() : GameManager.Instance.config.GetCard(entry.id), free.Dequeue(), null, model);
            }
        }
        changeLeftsideCardGlow();
    }

    /// <summary>The free slots within the deck size glow.</summary>
    public void changeLeftsideCardGlow()
    {
        int size = currentDeckInfo != null ? currentDeckInfo.deck.deckSize : 0, i = 0;
        foreach (CardPlaceHolderForDeckCardsRef slot in Slots())
        {
            if (slot.glowBackgroudnImage != null) slot.glowBackgroudnImage.enabled = slot.cardListItem == null && i < size;
            i++;
        }
    }

    /// <summary>
    /// Shows in the library only the cards that pass both the element toggles (support toggles pass
    /// the non-creature cards) and the class toggles.
    /// </summary>
    public void ActivateAndDeactivateRequiredLibraryCardsBasedOnActiveToggles(List<ToggleOptions> elementToggles, List<ToggleOptions> classToggles, bool reload)
    {
        var source = LibraryCardRecyclableDataSource.Singleton;
        var shown = source.DataCards.Where(m =>
        {
            Card card = m.GetCard();
            bool creature = card.cardTypeId == 0;
            bool elementOk = elementToggles.Any(t => creature ? t.filterToggleType == ToogleType.ElementType && t.element == GetElement(card) : t.filterToggleType == ToogleType.SupportType);
            bool classOk = !creature || classToggles.Any(t => t.cardClass == GetClass(card));
            return elementOk && classOk;
        }).ToList();
        if (reload) source.ReloadData(shown);
    }

    // ---- counters

    void UpdateCounters()
    {
        if (currentDeckInfo != null)
        {
            currentDeckInfo.UpdateDeckInfo();
            if (deckSectionInfo != null)
            {
                deckSectionInfo.UpdateCardsCount(currentDeckInfo.deck);
                deckSectionInfo.UpdateElementCount(currentDeckInfo.deck);
            }
        }
        SeriesFilterCountUpdateNew();
        changeLeftsideCardGlow();
    }

    IEnumerable<Card> LibraryCards() => LibraryCardRecyclableDataSource.Singleton.DataCards.Select(m => m.GetCard());

    IEnumerable<Card> DeckCards() => currentDeckInfo == null ? Enumerable.Empty<Card>()
        : currentDeckInfo.deck.cards.SelectMany(e => Enumerable.Repeat(GameManager.Instance.config.GetCard(e.id), e.amount));

    /// <summary>A series toggle is usable when the open deck holds a card of that series.</summary>
    public void SeriesFilterCountUpdateNew()
    {
        foreach (SerieOfttogle serie in serieToggles)
        {
            serie.isDeckAvailable = DeckCards().Any(c => c.GetIntProperty("Serie") == (int)serie.cardSerie);
            if (serie.toogle != null) serie.toogle.interactable = serie.isDeckAvailable;
        }
    }

    /// <summary>Owned (usable) library cards against all cards.</summary>
    public void updateCardsToggleCount()
    {
        var ui = DeckBuilderUIManager.Instance;
        ui.ownedCardsCount.text = LibraryCardRecyclableDataSource.Singleton.DataCards.Count(m => m.IsMyCard()).ToString();
        ui.allCardsCount.text = LeagueManager.Instance.DataCards.Count.ToString();
    }

    public void ManaFilterCountUpdate() => ShowManaCounts(LibraryCards());

    public void ManaFilterCountUpdatePlayerCards() => ShowManaCounts(DeckCards());

    public void ElementFilterCountUpdate() => ShowElementCounts(LibraryCards());

    public void ElementFilterCountUpdatePlayerCards() => ShowElementCounts(DeckCards());

    void ShowManaCounts(IEnumerable<Card> cards)
    {
        var list = cards.ToList();
        for (int i = 0; i < manaCountTexts.Count; i++)
        {
            bool last = i == manaCountTexts.Count - 1;
            manaCountTexts[i].text = list.Count(c => last ? GetMana(c) >= i : GetMana(c) == i).ToString();
        }
    }

    void ShowElementCounts(IEnumerable<Card> cards)
    {
        var list = cards.ToList();
        var ui = DeckBuilderUIManager.Instance;
        ui.Fire.text = list.Count(c => GetElement(c) == Element.Fire).ToString();
        ui.Water.text = list.Count(c => GetElement(c) == Element.Water).ToString();
        ui.tree.text = list.Count(c => GetElement(c) == Element.Tree).ToString();
        ui.Earth.text = list.Count(c => GetElement(c) == Element.Earth).ToString();
        ui.Metal.text = list.Count(c => GetElement(c) == Element.Metal).ToString();
    }
}
