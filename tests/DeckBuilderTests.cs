/*
 * Tests of the deck builder that build the _DeckBuilder scene by hand and then drive it through
 * its public methods. Open seeds the crafted cards, the player's decks, the game mode and a league
 * manager. It then loads the scene, whose builder Build fills the shared fields scene, ui,
 * manager, nameEdit and slots. Most tests call Engine.Fresh first and end by checking that
 * Host.Exceptions stayed empty. The save test starts from a BackendFixture instead, and the last
 * two tests work on models and views without loading the scene at all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CCGKit;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Your.Namespace.Here.UniqueStringHereToAvoidNamespaceConflicts.Grids;
using Xunit;
using GameMode = OnlineMultiplayerManager.GameMode;

/// <summary>
/// The deck builder (issue 9, jobs F1–F10): the player as the home scene leaves them (a league of 4
/// cards a deck and mana up to 2, crafted cards, decks), then the _DeckBuilder scene as it holds
/// its objects.
/// </summary>
public class DeckBuilderTests
{
    /// <summary>
    /// Set by Build when _DeckBuilder loads, so it is only usable after Open returns; the same
    /// holds for ui, manager and nameEdit.
    /// </summary>
    DeckBuilderScene scene;
    DeckBuilderUIManager ui;
    DeckBuilderSceneManager manager;
    EditInputField nameEdit;
    /// <summary>
    /// The six deck slots of the current Build, in order Slot0 to Slot5; AddToDeck always drops
    /// onto slots[0].
    /// </summary>
    readonly List<CardPlaceHolderForDeckCardsRef> slots = new List<CardPlaceHolderForDeckCardsRef>();

    /// <summary>
    /// Every deck made here has size 4 and the Bronze league, matching the league's maxDeckCards of
    /// 4 set in Open; each id becomes one entry of amount 1, so NewDeck("A", "League", 0, 1) holds
    /// cards 0 and 1 once each.
    /// </summary>
    static Deck NewDeck(string name, string mode, params int[] cards) => new Deck
    {
        name = name, gameMode = mode, casualModeType = "AllCards", deckSize = 4, league = DecksLeague.Bronze,
        cards = cards.Select(id => new DeckEntry { id = id, amount = 1 }).ToList()
    };

    /// <summary>
    /// The UID joins id, attack and life, so Craft(0, 5, 6) gives "0A5L6" while the three plain
    /// copies of card 0 all share "0A2L2".
    /// </summary>
    static UserCraftCardSet.CraftCard Craft(int id, int attack, int life) => new UserCraftCardSet.CraftCard { id = id, UID = id + "A" + attack + "L" + life, attack = attack, life = life };

    /// <summary>Crafted: card 0 four times (one stronger copy), 1, 2, 3 (mana 3), the spell 5 and the ability 7.</summary>
    void Open(GameMode mode, params Deck[] decks)
    {
        // The user data manager is created only once and survives between tests; its crafted sets
        // are replaced below instead.
        if (UserDataManager.Instance == null) Host.Load(() => new GameObject("UserDataManager").AddComponent<UserDataManager>());
        // Nine crafted entries, which the library test later counts as nine data cards and nine
        // cells.
        UserDataManager.Instance.userCraftCardSets = new List<UserCraftCardSet> { new UserCraftCardSet { data = new List<UserCraftCardSet.CraftCard>
            { Craft(0, 2, 2), Craft(0, 2, 2), Craft(0, 2, 2), Craft(0, 5, 6), Craft(1, 2, 3), Craft(2, 1, 4), Craft(3, 3, 4), Craft(5, 0, 0), Craft(7, 3, 3) } } };
        GameManager.Instance.Initialize();
        // The decks are set after Initialize, so the scene sees exactly these decks when it loads.
        GameManager.Instance.playerDecks = decks.ToList();
        // The mode picks which decks the list shows: in League mode NewDeck("C", "Casual") is left
        // out.
        OnlineMultiplayerManager.mode = mode;
        // With ShouldLockCards at 1, a card costing more than the league's mana limit is locked,
        // as the lock test shows for mana 3 against a limit of 2.
        PlayerPrefs.SetInt("ShouldLockCards", 1);
        var keep = new GameObject("LeagueManager");
        // The object is inactive when the component is added, so Unity does not run the
        // component's Awake; the instance is assigned by hand on the next lines instead.
        keep.SetActive(false);
        // Kept across the scene load so LeagueManager.Instance stays valid inside _DeckBuilder.
        UnityEngine.Object.DontDestroyOnLoad(keep);
        LeagueManager.Instance = keep.AddComponent<LeagueManager>();
        // Bronze1 allows 4 cards a deck and mana up to 2, the limits the copy, deck-size and lock
        // tests rely on.
        LeagueManager.Instance.playerLeagueData = new PlayerLeagueData { currentLeague = new GameLeague { name = GameLeaguesNames.Bronze1, maxDeckCards = 4, maxManaCard = 2 } };
        // LoadScene has no scene asset to read, so Host calls Build to create the objects of
        // _DeckBuilder.
        Host.SceneBuilders["_DeckBuilder"] = Build;
        SceneManager.LoadScene("_DeckBuilder");
        // Lets the loaded scene start and the library grid fill before the test reads the shared
        // fields.
        Host.RunFor(0.6f);
    }

    /// <summary>
    /// Creates a named object holding one component; a null parent leaves it at the root, and
    /// worldPositionStays false keeps local values.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Each navigatable button gets its own image and two sprites, so the arrow-key test can tell
    /// the glowing item from the normal ones by image.sprite.
    /// </summary>
    static Navigatable Nav(string name) => new Navigatable { Buttonobject = new Buttonproperties { ButtonObject = Add<Button>(name), image = Add<Image>(name), glowSprite = new Sprite(), NormalSprite = new Sprite() } };

    /// <summary>
    /// Builds the scene in dependency order: the scene and its slots first, then the manager, the
    /// UI manager, the library grid and its source, and last the name field, which needs the
    /// scene's input field.
    /// </summary>
    void Build()
    {
        var root = new GameObject("DeckBuilder");
        // Only three items are given here; once loaded, the arrow-key test expects four, with an
        // EditInputField at index 2.
        root.AddComponent<Advanced_InputNavigator>().NavigatableObjects = new List<Navigatable> { Nav("Back"), Nav("Check"), Nav("Create") };
        root.AddComponent<NewDecksInputNaviagtorController>();
        scene = root.AddComponent<DeckBuilderScene>();
        scene.deckButtonPrefab = Host.Prefab("DeckButton", p =>
        {
            Add<Image>("Frame", p.transform);
            Add<Image>("Icon", p.transform);
            Host.Fill(p.AddComponent<DeckButton>());
        });
        scene.cardListItemPrefab = Host.Prefab("CardListItem", p => Host.Fill(p.AddComponent<CardListItem>()));
        scene.deckFilter = Add<DeckFilter>("Filter");
        scene.deckSectionInfo = Host.Fill(Add<DeckSectionInfo>("Section"));
        scene.leftsideCardholder = new GameObject("LeftSide").transform;
        // Build runs again on every load of _DeckBuilder, so slots from an earlier load are
        // dropped first.
        slots.Clear();
        for (int i = 0; i < 6; i++)
        {
            var slot = Add<CardPlaceHolderForDeckCardsRef>("Slot" + i, scene.leftsideCardholder);
            // The tag and the 90 by 90 colliders make the slots findable as drop targets; spaced
            // 100 apart at height 500, they do not overlap.
            slot.tag = "_CardPlaceHolderForDeckCards";
            slot.transform.position = new Vector3(100 * i, 500, 0);
            slot.boxCollider2D = slot.gameObject.AddComponent<BoxCollider2D>();
            slot.boxCollider2D.size = new Vector2(90, 90);
            slots.Add(Host.Fill(slot));
        }
        // Four mana count texts, the four values the check and build modes are tested against.
        for (int i = 0; i < 4; i++) scene.manaCountTexts.Add(Add<TextMeshProUGUI>("Mana" + i));
        Host.Fill(scene);
        // deckListContent is not set by hand, so the create button is added only after
        // Host.Fill(scene).
        Add<Button>("CreateDeck", scene.deckListContent.transform);

        manager = root.AddComponent<DeckBuilderSceneManager>();
        // The prefab field is private, so it is set by reflection before Host.Fill(manager).
        Set(manager, "deckListItemPrefab", Host.Prefab("DeckListItem", p => Host.Fill(p.AddComponent<DeckInfo>())));
        Host.Fill(manager);
        // The images let the delete-mode test compare the two buttons' sprites.
        manager.addNewButton.image = manager.addNewButton.gameObject.AddComponent<Image>();
        manager.deleteButton.image = manager.deleteButton.gameObject.AddComponent<Image>();

        ui = root.AddComponent<DeckBuilderUIManager>();
        ui.deckBuilderScene = scene;
        var toggles = new GameObject("BuildToggles").transform;
        Add<TextMeshProUGUI>("Label", toggles);
        ui.buildDeckToggle = Add<Toggle>("Build", toggles);
        ui.CardSelectionListRectTransform = Add<ScrollRect>("CardSelectionList").gameObject;
        ui.creatureCardViewPrefab = Preview("CreaturePreview");
        ui.spellCardViewPrefab = Preview("SpellPreview");
        ui.abilityCardViewPrefab = Preview("AbilityPreview");
        // Five element toggles, one support toggle, then one class toggle per CardClass value;
        // index 0 is the Fire element, which the library test switches on to leave only card 0.
        ui.allElementAndClassToggles = new[] { Element.Fire, Element.Water, Element.Tree, Element.Earth, Element.Metal }.Select(e => Option(ToogleType.ElementType, e, 0))
            .Append(Option(ToogleType.SupportType, 0, 0)).Concat(Enum.GetValues<CardClass>().Select(c => Option(ToogleType.ClassType, 0, c))).ToList();
        // Both active lists start empty, so no filter applies until a toggle changes.
        ui.cardElementActiveToggles = new List<ToggleOptions>();
        ui.cardKindActiveToggles = new List<ToggleOptions>();
        Host.Fill(ui);

        var grid = Add<LibraryCardGridAdapter>("LibraryGrid");
        ((RectTransform)grid.transform).sizeDelta = new Vector2(1000, 1000);
        grid.Parameters.CellPrefab = (RectTransform)Host.Prefab("LibraryCell", p =>
        {
            ((RectTransform)p.transform).sizeDelta = new Vector2(100, 100);
            var cell = p.AddComponent<PlaceholderLibraryCardItem>();
            cell.cardView = Host.Fill(Add<_CardViewImage>("Card", p.transform));
            // The drag handler sits on the card view's own object and links back to the scene,
            // which AddToDeck and the drag test both use.
            cell.deckBuilderCard = cell.cardView.gameObject.AddComponent<DeckBuilderCard>();
            cell.deckBuilderCard.scene = scene;
            cell.lockedObject = new GameObject("Locked");
        }).transform;
        var library = Host.Fill(Add<LibraryCardRecyclableDataSource>("Library"));
        // The grid link is private, so it is set the way the scene would set it.
        Set(library, "adapterLibraryCard", grid);

        nameEdit = Add<EditInputField>("NameEdit");
        // Reuses the scene's input field, which exists only after Host.Fill(scene).
        nameEdit.deckName = scene.deckNameInputField;
        nameEdit.DeckNameBig = Add<TextMeshProUGUI>("DeckNameBig").gameObject;
        Host.Fill(nameEdit);
    }

    /// <summary>A private serialized link, as the scene sets it.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(target, value);

    /// <summary>
    /// A preview prefab with a sorting group, a close button and a preview manager; the preview
    /// test reads the sorting group's order of 1000.
    /// </summary>
    static GameObject Preview(string name) => Host.Prefab(name, p =>
    {
        p.AddComponent<SortingGroup>();
        Add<_OnDeletePreviewButtonClick>("Close", p.transform);
        // Host.Fill runs first, since bottom_Tottori is only read once the manager is filled.
        Add<TextMeshProUGUI>("Label", Host.Fill(p.AddComponent<CardPreviewUIManager>()).bottom_Tottori.transform);
    });

    static ToggleOptions Option(ToogleType type, Element element, CardClass cardClass)
    {
        var option = Add<ToggleOptions>(type + " " + element + " " + cardClass);
        option.toggle = option.gameObject.AddComponent<Toggle>();
        (option.filterToggleType, option.element, option.cardClass) = (type, element, cardClass);
        return option;
    }

    /// <summary>
    /// FindObjectsOfType returns only active objects, so cells hidden by a filter drop out of the
    /// count.
    /// </summary>
    static IEnumerable<PlaceholderLibraryCardItem> Cells() => UnityEngine.Object.FindObjectsOfType<PlaceholderLibraryCardItem>();

    /// <summary>
    /// Skips cells whose model is already in the deck, so repeated calls for card 0 take a new copy
    /// each time; First throws when no free copy is left.
    /// </summary>
    static PlaceholderLibraryCardItem Cell(int cardId) => Cells().First(c => c.model.GetCard().id == cardId && !c.model.IsSelectedActive);

    /// <summary>What the drag of the card ends in: AddCardToDeck with the card's cell as its previous parent.</summary>
    void AddToDeck(int cardId)
    {
        // A cell whose card is already chosen is never picked, see Cell.
        PlaceholderLibraryCardItem cell = Cell(cardId);
        // The cell's transform is passed as the previous parent, where the drag test sees the card
        // return after the drop.
        scene.AddCardToDeck(cell.model.GetCard(), cell.deckBuilderCard.gameObject, slots[0].transform, cell.transform);
    }

    // F1: the list shows the current mode's decks; delete mode swaps the buttons; back goes home.
    [Fact]
    public void DeckListShowsTheModesDecksAndSwitchesDeleteMode()
    {
        // Resets the player and gives the test a new persistent data folder.
        Engine.Fresh();
        // In League mode the Casual deck C is hidden, leaving A and B in their list order.
        Open(GameMode.League, NewDeck("A", "League"), NewDeck("C", "Casual"), NewDeck("B", "League"));

        Assert.Equal(new[] { "A", "B" }, manager.deckListContent.GetComponentsInChildren<DeckInfo>().Select(i => i.nameText.text));
        manager.ClickOnDeleteButton();
        // Delete mode: the delete button turns pink, the add button black, and new decks cannot be
        // added.
        Assert.Equal((manager.pinkButtonImage, manager.blackButtonImage, false), (manager.deleteButton.image.sprite, manager.addNewButton.image.sprite, manager.addNewDeckButton.interactable));
        manager.ClickOnAddDeckButton();
        Assert.Equal((manager.pinkButtonImage, true), (manager.addNewButton.image.sprite, manager.addNewDeckButton.interactable));
        manager.BackToHome();
        // One step lets the scene change to _Home take effect.
        Host.Step();
        Assert.Equal("_Home", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Exceptions);
    }

    // F2: new decks are numbered, take the league's size and open; the create button makes and
    // opens one.
    [Fact]
    public void NewDecksAreNumberedSizedByTheLeagueAndOpened()
    {
        Engine.Fresh();
        Open(GameMode.League);

        // The second new deck gets " 1" added to its name, and the third, made through the create
        // button, gets " 2".
        manager.CreateNewDeck();
        manager.CreateNewDeck();
        Assert.Equal(new[] { "NEW DECK", "NEW DECK 1" }, GameManager.Instance.playerDecks.Select(d => d.name));
        Assert.All(GameManager.Instance.playerDecks, d => Assert.Equal((4, DecksLeague.Bronze, "League"), (d.deckSize, d.league, d.gameMode)));
        Assert.Equal("NEW DECK 1", manager.selectedDeck.name);

        // The create button is added at run time, so its scene link is set by hand.
        var create = scene.gameObject.AddComponent<CreateDeckButton>();
        create.scene = scene;
        create.OnButtonPressed();
        Assert.Equal("NEW DECK 2", scene.currentDeckButton.deck.name);
        Assert.Equal(GameManager.Instance.playerDecks[2], scene.currentDeckInfo.deck);
        Assert.Empty(Host.Exceptions);
    }

    // F3: after deck A, deck B opens; a library card that A uses, dragged onto a deck slot, joins B
    // and its library model is marked.
    [Fact]
    public void DraggingALibraryCardOntoASlotAddsItToTheDeck()
    {
        Engine.Fresh();
        Open(GameMode.League, NewDeck("A", "League", 1), NewDeck("B", "League"));
        // The second button is deck B; the run lets B open before its library is read.
        scene.deckListContent.GetComponentsInChildren<DeckButton>()[1].OnButtonPressed();
        Host.RunFor(0.6f);
        // Card 1 is used by deck A but not by B, so its cell is free to drag.
        PlaceholderLibraryCardItem cell = Cell(1);
        DeckBuilderCard card = cell.deckBuilderCard;

        // The mouse is held for the whole drag and released only after OnEndDrag.
        Input.PressMouse(0);
        card.OnBeginDrag(null);
        Host.RunFor(0.1f);
        // The mouse ends over slots[2], yet the assertions below find the card in slots[0].
        Input.mousePosition = slots[2].transform.position;
        card.OnDrag(null);
        // While dragging, the card sits under the main canvas.
        Assert.Equal(ui.mainCanvas.transform, card.transform.parent);
        card.OnEndDrag(null);
        Input.ReleaseMouse(0);

        Assert.Equal(1, scene.currentDeckInfo.deck.cards.Single().id);
        Assert.Same(cell.model, slots[0].cardListItem.PlaceholderModel);
        Assert.True(cell.model.IsSelectedActive && cell.cardView.Selected.enabled);
        // After the drop the dragged card goes back under its own cell.
        Assert.Equal(cell.transform, card.transform.parent);
        // One card out of the deck size of 4.
        Assert.Equal("1/4", scene.deckSectionInfo.cardsCountText.text);
        Assert.Empty(Host.Exceptions);
    }

    // F3 rules: at most "MaxCopies" (3) of a card, at most the deck size (4) cards.
    [Fact]
    public void AddingStopsAtTheCopyLimitAndTheDeckSize()
    {
        Engine.Fresh();
        Open(GameMode.League, NewDeck("A", "League"));

        // Four tries with card 0 give three cards, since a fourth copy is refused.
        for (int i = 0; i < 4; i++) AddToDeck(0);
        Assert.Equal(3, scene.currentDeckInfo.deck.GetNumCards());
        AddToDeck(1);
        // The deck is already full with 0, 0, 0, 1, so card 2 is refused.
        AddToDeck(2);
        Assert.Equal(new[] { 0, 0, 0, 1 }, scene.currentDeckInfo.deck.cards.Select(c => c.id));
        Assert.Equal(4, slots.Count(s => s.cardListItem != null));
        Assert.Empty(Host.Exceptions);
    }

    // F3/F7 rules: what locks a library card, and a locked card does not drag.
    [Fact]
    public void LockedCardsFollowTheLeagueTheTrialAndTheCardType()
    {
        Engine.Fresh();
        Open(GameMode.League, NewDeck("A", "League"));
        // Clones card 0 and sets its type, a single mana cost and its SerieName property, leaving
        // the config's card as it was.
        Card Made(int type, int mana, string serie)
        {
            var card = (Card)GameManager.Instance.config.GetCard(0).Clone();
            card.cardTypeId = type;
            card.costs = new List<Cost> { new PayResourceCost { value = mana } };
            card.properties = card.properties.Select(p => p.name == "SerieName" ? new StringProperty { name = p.name, value = serie } : p).ToList();
            return card;
        }
        // Builds a library model with the given lock flag and trial state and reads only its lock.
        bool Locked(int type, int mana, string serie = "Ultraman", int shouldLock = 1, bool trial = false) =>
            new PlaceholderModel(Tuple.Create(new CardType(), new LibraryCards(Made(type, mana, serie), 1, 0)), shouldLock, trial).IsDeckBuilderCardLocked;

        // League limit 2: mana 2 stays open, mana 3 is locked.
        Assert.Equal(new[] { false, true }, new[] { Locked(0, 2), Locked(0, 3) });
        // With the lock flag at 0, mana 7 stays open and mana 8 is locked.
        Assert.Equal(new[] { false, true }, new[] { Locked(0, 7, shouldLock: 0), Locked(0, 8, shouldLock: 0) });
        // In a trial, both named series are locked even at mana 1, while the default series stays
        // open at mana 5.
        Assert.Equal(new[] { true, true, false }, new[] { Locked(0, 1, "Ultraman-Genesis", trial: true), Locked(0, 1, "Prism", trial: true), Locked(0, 5, trial: true) });
        // A card of type 2 is locked even at mana 1.
        Assert.True(Locked(2, 1));
        OnlineMultiplayerManager.mode = GameMode.Casual;
        // In Casual mode the league's mana limit no longer locks mana 3.
        Assert.False(Locked(0, 3));

        // This cell was filled while the mode was still League, so card 3, at mana 3, still shows
        // as locked.
        PlaceholderLibraryCardItem cell = Cells().First(c => c.model.GetCard().id == 3);
        Assert.True(cell.lockedObject.activeSelf && cell.deckBuilderCard.isCardLocked);
        // A locked card ignores the start of a drag, so nothing reaches the deck.
        cell.deckBuilderCard.OnBeginDrag(null);
        Host.RunFor(0.1f);
        Assert.False(cell.deckBuilderCard.isDragging);
        Assert.Empty(scene.currentDeckInfo.deck.cards);
    }

    // F4: the delete button and a double tap take a card out of the deck and free its library model.
    [Fact]
    public void DeleteAndDoubleTapRemoveTheCard()
    {
        Engine.Fresh();
        // Opening the deck fills slots 0 and 1 with cards 0 and 1 and marks their library models.
        Open(GameMode.League, NewDeck("A", "League", 0, 1));
        CardListItem first = slots[0].cardListItem, second = slots[1].cardListItem;
        PlaceholderModel model = first.PlaceholderModel;
        Assert.True(model.IsSelectedActive);

        first.OnDeleteButtonPressed();
        Assert.Equal(new[] { 1 }, scene.currentDeckInfo.deck.cards.Select(c => c.id));
        // Removing a card frees its library model and marks the deck unsaved.
        Assert.False(model.IsSelectedActive || manager.isDeckSaved);
        // The freed slot's collider is on again, so it can take a drop.
        Assert.True(slots[0].boxCollider2D.enabled);

        // Two taps one frame apart count as a double tap.
        second.DetactDoubleClick();
        Host.Step();
        second.DetactDoubleClick();
        Host.RunFor(0.5f);
        Assert.Empty(scene.currentDeckInfo.deck.cards);
        Assert.Null(ui.currentCardPreview);
        // Unity's == treats a destroyed object as null, which Assert.Null would not.
        Assert.True(slots[1].cardListItem == null);
        Assert.Empty(Host.Exceptions);
    }

    // F5: leaving a changed deck offers to discard the changes (the deck comes back in its place, so
    // it stays the default deck); saving writes decks.json and uploads the decks; in delete mode a
    // deck's delete button deletes the deck, its row and its button.
    [Fact]
    public void SavingDiscardingAndDeletingDecks()
    {
        // Uses a backend instead of Engine.Fresh, since saving and deleting upload the decks.
        using var backend = new BackendFixture();
        backend.SignIn();
        // Loads the popups so leaving a changed deck can ask about discarding.
        Scenes.Popups();
        Open(GameMode.League, NewDeck("A", "League", 1), NewDeck("B", "League"));
        string file = Path.Combine(Application.persistentDataPath, "decks.json"), reply = null;
        // The upload's log line containing "create-update-deck" marks that the backend answered.
        Application.logMessageReceived += (text, stack, type) => { if (text.Contains("create-update-deck")) reply = text; };
        DeckButton[] buttons = scene.deckListContent.GetComponentsInChildren<DeckButton>();
        // Deck A is open first, so card 0 joins A and leaves it changed.
        AddToDeck(0);
        buttons[1].OnButtonPressed();
        // Presses the popup's button, which discards A's change and opens B.
        scene.currentPopup.GetComponent<PopupTwoButtons>().button.onClickEvent.Invoke();
        Assert.Equal(new[] { 1 }, buttons[0].deck.cards.Select(c => c.id));
        Assert.Same(buttons[1], scene.currentDeckButton);
        // The discarded deck goes back into its place, so the same object stays the default deck.
        Assert.Same(buttons[0].deck, GameManager.Instance.defaultDeck);

        AddToDeck(0);
        // Saves B with card 0; the file now holds B by name.
        manager.SaveDeckWithoutValidation();
        Assert.Contains("\"name\":\"B\"", File.ReadAllText(file));
        reply = null;
        // Waits up to 10 seconds for the upload's log line.
        Assert.True(Host.RunUntil(() => reply != null, 10));

        manager.ClickOnDeleteButton();
        // In delete mode, B's deck button deletes deck B.
        buttons[1].OnDeleteButtonPressed();
        reply = null;
        Assert.True(Host.RunUntil(() => reply != null, 10));
        // Destroyed, so only Unity's == sees it as null.
        Assert.True(buttons[1] == null);
        Assert.Equal(new[] { "A" }, manager.deckListContent.GetComponentsInChildren<DeckInfo>().Select(i => i.nameText.text));
        // Deleting the file and signing in again brings the decks back from the backend with only
        // A, so the deletion reached it.
        File.Delete(file);
        backend.SignIn();
        Assert.Equal("A", (string)Newtonsoft.Json.Linq.JArray.Parse(File.ReadAllText(file)).Single()["name"]);
        Assert.Empty(Host.Exceptions);
    }

    // F5: a discard after a save brings back the deck as it was saved, not as it was opened.
    [Fact]
    public void DiscardAfterASaveKeepsTheSavedCards()
    {
        Engine.Fresh();
        Scenes.Popups();
        Open(GameMode.League, NewDeck("A", "League", 1), NewDeck("B", "League"));
        DeckButton[] buttons = scene.deckListContent.GetComponentsInChildren<DeckButton>();
        // A starts with card 1; card 2 is added and saved, then card 0 is added but not saved.
        AddToDeck(2);
        manager.SaveDeckWithoutValidation();
        AddToDeck(0);
        buttons[1].OnButtonPressed();
        scene.currentPopup.GetComponent<PopupTwoButtons>().button.onClickEvent.Invoke();
        // The discard restores the saved 1, 2 rather than the 1 it was opened with.
        Assert.Equal(new[] { 1, 2 }, buttons[0].deck.cards.Select(c => c.id));
        Assert.Empty(Host.Exceptions);
    }

    // F6: editing the deck name opens the field; ending it renames the deck and saves.
    [Fact]
    public void RenamingTheDeckTakesTheNewName()
    {
        Engine.Fresh();
        Open(GameMode.League, NewDeck("A", "League"));
        EditDeckName rename = null;
        // The rename component is created inside a load, linked to the shared name edit and the
        // scene's field, then filled.
        Host.Load(() =>
        {
            rename = Add<EditDeckName>("Rename");
            (rename.editInputField, rename.InputField) = (nameEdit, scene.deckNameInputField);
            Host.Fill(rename);
            new GameObject("Caret");
        });
        Host.Step();

        // Starting the edit makes the field interactable and shows the save button.
        rename.OnStartEditDeckName();
        Host.Step();
        Assert.True(rename.InputField.interactable && nameEdit.editeMode && nameEdit.saveButton.activeSelf);
        rename.InputField.text = "FIRE DECK";
        // Ending the edit renames the deck, updates its button and saves to decks.json.
        rename.OnEndEditDeckName();

        Assert.Equal("FIRE DECK", GameManager.Instance.playerDecks[0].name);
        Assert.Equal("FIRE DECK", scene.currentDeckButton.nameText.text);
        Assert.False(rename.InputField.interactable || nameEdit.editeMode);
        Assert.Contains("FIRE DECK", File.ReadAllText(Path.Combine(Application.persistentDataPath, "decks.json")));
        Assert.Empty(Host.Exceptions);
    }

    // F7: the library grid shows the crafted cards with their locks; owned only and the filters
    // narrow it.
    [Fact]
    public void LibraryShowsTheCraftedCardsAndFiltersThem()
    {
        Engine.Fresh();
        Open(GameMode.League, NewDeck("A", "League", 0));
        var source = LibraryCardRecyclableDataSource.Singleton;

        // The nine crafted entries become nine data cards, each with its own cell.
        Assert.Equal(9, LeagueManager.Instance.DataCards.Count);
        Assert.Equal(9, Cells().Count());
        // Card 3 has mana 3, above the league's 2, and card 7 is the ability; both show their
        // lock.
        Assert.Equal(new[] { 3, 7 }, Cells().Where(c => c.lockedObject.activeSelf).Select(c => c.model.GetCard().id).OrderBy(i => i));
        // The stronger copy of card 0 keeps its crafted attack of 5 as its original value.
        Assert.Equal(5, source.DataCards.Single(m => m.GetCard().stats.Any(s => s.baseValue == 5)).GetCard().stats[0].originalValue);
        // The config's card 0 keeps its attack of 2, so crafting changed copies only.
        Assert.Equal(2, GameManager.Instance.config.GetCard(0).stats[0].baseValue);
        Assert.Equal(GameManager.Instance.config.cards.Count, CardRepository.GetLibraryCards(true).Count);

        source.ShowOwnCards(false);
        Host.RunFor(0.6f);
        // The count drops from nine cells to seven.
        Assert.Equal(7, Cells().Count());
        // Index 0 is the Fire element toggle; after the change only card 0 cells remain.
        ui.allElementAndClassToggles[0].toggle.isOn = true;
        ui.OnFilterToggleStatusChange();
        Host.RunFor(0.6f);
        Assert.All(Cells(), c => Assert.Equal(0, c.model.GetCard().id));
        Host.RunFor(0.1f);
        // The deck filter holds one entry, the deck's own item for card 0 in slots[0].
        Assert.Equal(slots[0].cardListItem.gameObject, scene.deckFilter.cards.Single().cardObject);
        Assert.Empty(Host.Exceptions);
    }

    // F8: check mode shows the deck only, build mode the library, auto-build keeps the deck's
    // cards, locks the other decks and fills the deck; the undo brings back its cards.
    [Fact]
    public void CheckBuildAndAutoBuildModes()
    {
        Engine.Fresh();
        Open(GameMode.League, NewDeck("A", "League", 0, 1), NewDeck("B", "League"));
        // The check toggle is switched on before switching modes.
        ui.checkDeckToggle.isOn = true;

        ui.SwitchToCheck();
        // Check mode hides the library and lays out the deck in ten columns.
        Assert.Equal((false, 10), (ui.RightSideScrollObject.activeSelf, ui.CheckListGridLayoutGroup.constraintCount));
        Assert.All(scene.deckListContent.GetComponentsInChildren<DeckButton>(), b => Assert.False(b.deleteButtton.activeSelf));
        // In check mode the four counts sum to 2, the deck's two cards.
        Assert.Equal(new[] { "0", "1", "1", "0" }, scene.manaCountTexts.Select(t => t.text));

        ui.SwitchToBuild();
        Assert.True(ui.RightSideScrollObject.activeSelf);
        // In build mode the counts sum to 9, the nine crafted cards.
        Assert.Equal(new[] { "0", "5", "3", "1" }, scene.manaCountTexts.Select(t => t.text));

        ui.SwitchToAutoBuild();
        // Auto-build keeps the deck's cards 0 and 1 aside, then fills the deck up to 4 with two
        // more copies of card 0.
        Assert.Equal(new[] { 0, 1 }, ui.autobuildTempcards.Select(c => c.id));
        Assert.Equal(new[] { 0, 1, 0, 0 }, scene.currentDeckInfo.deck.cards.Select(c => c.id));
        Assert.Equal(4, slots.Count(s => s.cardListItem != null));
        // While auto-building, only the open deck A's button stays interactable.
        Assert.Equal(new[] { true, false }, scene.deckListContent.GetComponentsInChildren<DeckButton>().Select(b => b.triggerBtnObject.interactable));
        ui.ResetCardsFromLeftToRight();
        // The undo leaves only the kept cards 0 and 1.
        Assert.Equal(new[] { 0, 1 }, scene.currentDeckInfo.deck.cards.Select(c => c.id));
        Assert.Empty(Host.Exceptions);
    }

    // F9: previews of a creature and a spell show their texts, an ability stays hidden while
    // locked; closing takes them away.
    [Fact]
    public void PreviewsShowTheCardAndClose()
    {
        Engine.Fresh();
        Open(GameMode.League, NewDeck("A", "League"));
        var config = GameManager.Instance.config;
        var navigator = scene.GetComponent<Advanced_InputNavigator>();

        ui.CreateCardPreview(config.GetCard(0), ui.leftPreviewPosition);
        Host.RunFor(0.35f);
        var preview = ui.currentCardPreview.GetComponent<CardPreviewUIManager>();
        // Card 0 shows "Fire" as both name and element, drawn in front at sorting order 1000.
        Assert.Equal(("Fire", "Fire", 1000), (preview.cardNameTextInPreview.text, preview.cardElementTextInPreview.text, preview.GetComponent<SortingGroup>().sortingOrder));
        Assert.Equal(ui.PopupNewParent.transform, preview.transform.parent);
        // The navigator is off while a preview is open and comes back once it closes.
        Assert.False(navigator.enabled);
        ui.FindUndestroiedCardPreviewAndDestroyIt();
        Host.RunFor(0.2f);
        Assert.True(preview == null && navigator.enabled);

        // Card 5, the spell, shows "Spell" in place of an element.
        ui.CreateCardPreview(config.GetCard(5), ui.rightPreviewPosition);
        Host.RunFor(0.35f);
        Assert.Equal("Spell", ui.currentCardPreview.GetComponent<CardPreviewUIManager>().cardElementTextInPreview.text);
        ui.DestroyCardPreview();
        ui.CreateCardPreview(config.GetCard(7), ui.rightPreviewPosition);
        Host.RunFor(0.35f);
        // Card 7, the ability, is locked in this league, so no preview opens.
        Assert.Null(ui.currentCardPreview);

        CardPreviewPopupClose close = null;
        Host.Load(() =>
        {
            // The flag is set first, so the test can see that closing the popup clears it.
            new GameObject("Vfx").AddComponent<VfxHandlerScript>().isPreviewPopupActive = true;
            close = Add<CardPreviewPopupClose>("Close", new GameObject("Popup").transform);
            close.previewCard = new GameObject("Card");
        });
        close.OnClickPreviewScreen();
        Host.RunFor(0.7f);
        // Destroyed after the close, so only Unity's == sees it as null.
        Assert.True(close == null);
        Assert.False(VfxHandlerScript.Instance.isPreviewPopupActive);
        Assert.Empty(Host.Exceptions);
    }

    // F10: arrows move the glow over the navigatable buttons, a new deck joins them, Return presses
    // the current one.
    [Fact]
    public void ArrowKeysMoveTheGlowAndReturnPresses()
    {
        Engine.Fresh();
        Open(GameMode.League, NewDeck("A", "League"));
        var navigator = scene.GetComponent<Advanced_InputNavigator>();
        var items = navigator.NavigatableObjects;
        // Three buttons were given in Build; the loaded scene holds four items.
        Assert.Equal(4, items.Count);
        Assert.Equal(Navigatable.objecttype.EditInputField, items[2].Type);

        scene.CreateNewDeck();
        Assert.Equal("NEW DECK", items[3].EditInputfieldobject.textObject.text);
        // A new deck adds its name field at index 3, and the current index moves to 4.
        Assert.Equal(4, navigator.currentIndex);
        // Resets the navigator to the first item.
        navigator.reset();
        Input.Press(KeyCode.DownArrow);
        Host.Step();
        // Down moves from item 0 to item 1: item 1 glows and item 0 goes back to normal.
        Assert.Equal((1, items[1].Buttonobject.glowSprite, items[0].Buttonobject.NormalSprite), (navigator.currentIndex, items[1].Buttonobject.image.sprite, items[0].Buttonobject.image.sprite));
        Input.Press(KeyCode.UpArrow);
        Host.Step();
        Input.Press(KeyCode.UpArrow);
        Host.Step();
        // Up twice from 1 goes to 0, then wraps to the last item, 4.
        Assert.Equal(4, navigator.currentIndex);
        int pressed = 0;
        // Counts clicks on item 4 to show that Return presses the current item.
        items[4].Buttonobject.ButtonObject.onClick.AddListener(() => pressed++);
        Input.Press(KeyCode.Return);
        Host.Step();
        Assert.Equal(1, pressed);
        Assert.Empty(Host.Exceptions);
    }

    // A library model reused from the pool for a card without a resource cost takes mana 0, not
    // the mana of the costly card it held before.
    [Fact]
    public void APooledModelForACardWithoutCostIsOpen()
    {
        Engine.Fresh();
        GameManager.Instance.Initialize();
        var config = GameManager.Instance.config;
        var costly = (Card)config.GetCard(0).Clone();
        costly.costs = new List<Cost> { new PayResourceCost { statId = 1, value = 9 } };
        var free = (Card)config.GetCard(0).Clone();
        free.costs = new List<Cost>();
        // A cost of 9 is above any league limit, so this model starts locked.
        var model = new PlaceholderModel(Tuple.Create(config.cardTypes[0], new LibraryCards(costly, 0, 1)), 0, false);
        Assert.True(model.IsDeckBuilderCardLocked);

        // The same model is reused for a card with no costs.
        model.UpdateModel(Tuple.Create(config.cardTypes[0], new LibraryCards(free, 0, 1)), 0, false);
        // Without a resource cost the card counts as mana 0, so it is open and its button
        // interactable.
        Assert.Equal((false, true), (model.IsDeckBuilderCardLocked, model.IsButtonInteractable));
    }

    // The image card views: an ability card shown from the library registers with the deck
    // filter, as a creature does; a runtime card shows the art of its own card type (Water 2 and
    // Earth 3 are creatures, Fire Wall an ability).
    [Fact]
    public void ImageCardViewsRegisterWithTheFilterAndShowTheirTypesArt()
    {
        Engine.Fresh();
        GameManager.Instance.Initialize();
        var config = GameManager.Instance.config;
        var filter = Add<DeckFilter>("Filter");
        // The ability view is filled from the library, as the grid does.
        var ability = Host.Fill(Add<_AbilityCardViewImage>("Ability"));
        ability.PopulateWithLibraryInfo(config.GetCard(7));
        Host.RunFor(0.3f);
        // After a short run the ability view appears in the filter, as a creature would.
        Assert.Contains(filter.cards, x => x.cardObject == ability.gameObject);

        var view = Host.Fill(Add<_CardViewImage>("Card"));
        // One view is reused for cards 1, 3 and 7, so each fill must replace the previous
        // background.
        foreach (int cardId in new[] { 1, 3, 7 })
        {
            view.PopulateWithInfo(new RuntimeCard { cardId = cardId });
            // The background sprite's name must match the Background property of the card's own
            // type.
            Assert.Equal(config.cardTypes.Find(t => t.id == config.GetCard(cardId).cardTypeId).GetStringProperty("Background"), view.backgroundSprite.sprite.name);
        }
        Host.RunFor(0.2f);
        Assert.Empty(Host.Exceptions);
    }
}
