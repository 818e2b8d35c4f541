/*
 * Runs the UI side of the deck-builder screen: switching between check, build and auto-build
 * modes, the league badge panel, delayed card previews, filter toggles and sound hooks. A static
 * Instance is set in Awake, and card data and filtering are left to deckBuilderScene and the
 * LibraryCardRecyclableDataSource singleton, which Start and the mode switches rely on. Auto-build
 * snapshots the selected deck's cards into autobuildTempcards and sets wasAutoCreateCalled, which
 * ResetCardsFromLeftToRight later reads to restore them. A preview starts with CreateCardPreview,
 * is built by a coroutine after a short delay, and ends with DestroyCardPreview, which cancels a
 * pending coroutine and fades and destroys the view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CCGKit;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// These are the UI bits that are seperate from the game logic and more related to UI updates.
/// </summary>
public class DeckBuilderUIManager : MonoBehaviour {
	/// <summary>
	/// Instance is assigned in Awake, so scripts reading it in their own Start find it; a later
	/// instance of this component would overwrite it. The popup parent stays hidden until a preview
	/// is built.
	/// </summary>
	void Awake() {
		Instance = this;
        PopupNewParent.SetActive(false);
	}
    public static DeckBuilderUIManager Instance;

    public Canvas mainCanvas;

    public GameObject loadingScreen;

    public GameObject editNameButton, saveNameButton;

    public GameObject RightSideScrollObject;
    public GameObject cardsToggleObject;
    public GameObject backButtonLeaguePanel;



    /// <summary>
    /// True once an auto-build has replaced the selected deck; it stops a repeated auto-build from
    /// overwriting the saved snapshot in autobuildTempcards.
    /// </summary>
    public bool wasAutoCreateCalled;
    public Deck autobuildInitialDeck;
    /// <summary>
    /// Snapshot of the selected deck's entries taken before the first auto-build, added back to the
    /// current deck in ResetCardsFromLeftToRight.
    /// </summary>
    public List<DeckEntry> autobuildTempcards = new List<DeckEntry>();

    public Toggle checkDeckToggle, buildDeckToggle, ownedCardToggle, allCardToggle;

    public GameObject createDeckItemPrefab;

    public Button createDeckBtn;

    public GameObject spellCardViewPrefab;
    public GameObject creatureCardViewPrefab;
    public GameObject abilityCardViewPrefab;

    public GameObject currentCardPreview;
    /// <summary>
    /// Handle of the pending preview coroutine, kept so DestroyCardPreview can stop it before the
    /// delay ends and nothing gets instantiated.
    /// </summary>
    protected Coroutine createPreviewCoroutine;
    protected int currentPreviewedCardId;
    public int currentCardSeries;
    public bool isPreviewActive = false;

    public RectTransform leftPreviewPosition;
    public RectTransform rightPreviewPosition;

    public Transform createButtonContent;

    public string homeSceneStr = "_Home";
    public GameObject ToggleGroup;
    public GameObject confirmation_popup;
    public RectTransform CheckListRectTransform;
    public ScrollRect libraryCardScrollRect;
    public GameObject CardSelectionListRectTransform;
    public GameObject cardsParent;
    public TMP_FontAsset deckNameNormalFont;
    public TMP_FontAsset deckNameGlowFont;
    public TextMeshProUGUI BuildDeckToggleText;
    public TextMeshProUGUI ownedCardsCount;
    public TextMeshProUGUI allCardsCount;
    public GridLayoutGroup CheckListGridLayoutGroup;
    public DeckFilter deckFilter;
    public DeckBuilderScene deckBuilderScene;
    public RectTransform cardScrollviewsParent;
    public GameObject PopupNewParent;
    bool isNeedToCutHalf;
    void Start() {
        EventManager.OnChangeSceneSound();
        isNeedToCutHalf = false;
        autobuildInitialDeck = new Deck();
        backButtonLeaguePanel.SetActive(false);
        // Overrides any inspector value with the text on the first child of the build toggle's
        // parent, so it depends on that hierarchy layout.
        BuildDeckToggleText = buildDeckToggle.transform.parent.GetChild(0).GetComponent<TextMeshProUGUI>();
        // Filling both active lists with every toggle of their group at start means no element or
        // kind filter excludes cards before the user picks one.
        ResetCardElementFilterToggles();
        ResetCardKindFilterToggles();
        ResetDeckCardScrollView();
    }

    /// <summary>
    /// Count active library cards to make filters work
    /// </summary>
    /// <returns></returns>
    public int GetActiveLibraryCards()
    {
        // Counts the cards currently held in the data source's DataCards list, which is the
        // filtered set rather than the whole library.
        return LibraryCardRecyclableDataSource.Singleton.DataCards.Count;
    }

    public void SetDeckAutoCreate(Deck deck)
    {
        // Walks the deck list entries except the last child, since the loop stops at childCount -
        // 1. Child 2 of each entry holds the name text, and every entry whose text colour equals
        // this exact Color32 gets the new deck; with no match nothing changes, with several
        // matches all of them receive it.
        for (int i = 0; i < deckBuilderScene.deckListContent.transform.childCount - 1; i++)
        {
            if (deckBuilderScene.deckListContent.transform.GetChild(i).GetChild(2).GetComponent<TextMeshProUGUI>().color ==
                new Color32(157, 255, 00, 255))
            {
                deckBuilderScene.deckListContent.transform.GetChild(i).GetComponent<DeckButton>().SetDeck(deck);
            }
        }
    }

    //Reset card list to populate to left cardholder plus signs
    public void ResetCardsFromLeftToRight()
    {
        Debug.LogError("Reset card............." + wasAutoCreateCalled);
        if (wasAutoCreateCalled)
        {
            // Each left-side slot is emptied by invoking its card item's own delete handler, so
            // the deck updates exactly as if the user had removed the card.
            for (int j = 0; j < deckBuilderScene.leftsideCardholder.transform.childCount; j++)
            {
                // An empty slot holds no card.
                CardListItem item = deckBuilderScene.leftsideCardholder.GetChild(j).GetComponentInChildren<CardListItem>();
                if (item != null) item.OnDeleteButtonPressed();
            }
            // The cards the deck held before the auto-build come back.
            deckBuilderScene.currentDeckInfo.deck.cards.AddRange(autobuildTempcards);
        }
        // The flag is cleared whether or not an auto-build happened, so the next auto-build takes
        // a fresh snapshot; SwitchToBuild then reloads the library list.
        wasAutoCreateCalled = false;
        SwitchToBuild();
    }

    /// <summary>
    /// Only interactable changes here; each toggle keeps its isOn state, so filters already applied
    /// stay in effect while locked.
    /// </summary>
    public void EnableAndDisableFilters(bool answer)
    {
        if (answer == true)
        {
            for (int i = 0; i < allElementAndClassToggles.Count; i++)
            {
                allElementAndClassToggles[i].toggle.interactable = true;
            }
        }

        if (answer == false)
        {
            for (int i = 0; i < allElementAndClassToggles.Count; i++)
            {
                allElementAndClassToggles[i].toggle.interactable = false;
            }
        }
    }

    /// <summary>
    /// Puts the screen into the view-only mode: deck buttons enabled, the create item and
    /// right-side library hidden, the grid set to 10 columns and its images hidden, then the filter
    /// counts recomputed for the player's cards.
    /// </summary>
    public void SwitchToCheck()
    {
       
        deckBuilderScene.EnableAllDeckButtons();

        if (createDeckItemPrefab != null)
        {
            createDeckItemPrefab.SetActive(false);
        }
        RightSideScrollObject.SetActive(false);
        CheckListGridLayoutGroup.constraintCount = 10;

        // For each grid child this hides the first Image found in it, which may be on the child
        // itself, and also the Image on the object carrying MenuButtonNoGlow.
        foreach (Transform child in CheckListGridLayoutGroup.gameObject.transform)
        {

            if (child.GetComponentInChildren<Image>() != null)
            {
                child.GetComponentInChildren<Image>().enabled = false;
            }

            if(child.gameObject.GetComponentInChildren<MenuButtonNoGlow>() != null)
            {
                child.gameObject.GetComponentInChildren<MenuButtonNoGlow>().gameObject.GetComponent<Image>().enabled = false;
            }

        }
        deckBuilderScene.ActivateAllPlayerDeckCards();
        // Reads checkDeckToggle.isOn, so delete buttons are hidden only if the check toggle is
        // already on when this runs.
        SetDeleteDeckButton();
        deckBuilderScene.SeriesFilterCountUpdateNew();
        deckBuilderScene.updateCardsToggleCount();
         deckBuilderScene.ManaFilterCountUpdatePlayerCards();
        deckBuilderScene.ElementFilterCountUpdatePlayerCards();
    }

    public void SwitchToBuild()
    {
        // Mana and element counts are refreshed first; the list is then reinitialised and reloaded
        // from the current DataCards, so any filter already applied to DataCards remains visible.
        deckBuilderScene.ManaFilterCountUpdate();
        deckBuilderScene.ElementFilterCountUpdate();
        RightSideScrollObject.SetActive(true);
        LibraryCardRecyclableDataSource.Singleton.InitializeListItems();
        deckBuilderScene.ActivateAllPlayerDeckCards();
        LibraryCardRecyclableDataSource.Singleton.ReloadData(LibraryCardRecyclableDataSource.Singleton.DataCards);
    }

    public void SwitchToAutoBuild()
    {
        if (createDeckItemPrefab != null)
        {
            createDeckItemPrefab.SetActive(false);
        }

        // The snapshot is taken only on the first auto-build since the last reset, so repeated
        // auto-builds still restore the deck the user had before auto-building.
        if (!wasAutoCreateCalled)
        {
            print("autobuild Saving deck");
            if (deckBuilderScene.currentDeckButton != null)
            {
                // A new list is built, so later changes to the deck's card list do not change the
                // snapshot's list.
                autobuildTempcards = new List<DeckEntry>(deckBuilderScene.currentDeckButton.deck.cards);
            }
        }
        // With no deck button selected, no deck is built and the flag stays unchanged, yet the
        // other deck buttons are still disabled and the library hidden below.
        if (deckBuilderScene.currentDeckButton != null)
        {
            // The generated deck is handed to whichever list entry carries the highlight colour
            // via SetDeckAutoCreate.
            SetDeckAutoCreate(deckBuilderScene.AutoBuildDeck());
            wasAutoCreateCalled = true;
        }

        deckBuilderScene.DisableOtherDeckButtons();
        RightSideScrollObject.SetActive(false);
    }

    /// <summary>
    /// Delete buttons are hidden while the check toggle is on and shown otherwise; children without
    /// a DeckButton, such as the create item, are skipped.
    /// </summary>
    public void SetDeleteDeckButton()
    {
        foreach (Transform child in deckBuilderScene.deckListContent.transform)
        {
            if (child.gameObject.GetComponent<DeckButton>() != null)
            {
                if (checkDeckToggle.isOn)
                {
                    child.gameObject.GetComponent<DeckButton>().deleteButtton.SetActive(false);
                }
                else
                {
                     child.gameObject.GetComponent<DeckButton>().deleteButtton.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Closes a leftover preview by calling OnMouseDown on its delete-button component, the same
    /// path a click would take; if no CardPreviewUIManager exists in the scene nothing happens.
    /// </summary>
    public void FindUndestroiedCardPreviewAndDestroyIt()
    {
        if (FindObjectOfType<CardPreviewUIManager>() != null)
        {
            FindObjectOfType<CardPreviewUIManager>().GetComponentInChildren<_OnDeletePreviewButtonClick>().OnMouseDown();
        }
    }

    /// <summary>
    /// Master list of filter toggles; the two active lists below are rebuilt from it each time a
    /// filter changes.
    /// </summary>
    [SerializeField] public List<ToggleOptions> allElementAndClassToggles;
    [SerializeField] public List<ToggleOptions> cardElementActiveToggles;
    [SerializeField] public List<ToggleOptions> cardKindActiveToggles;

    [SerializeField] public TextMeshProUGUI Fire;
    [SerializeField] public TextMeshProUGUI Water;
    [SerializeField] public TextMeshProUGUI tree;
    [SerializeField] public TextMeshProUGUI Earth;
    [SerializeField] public TextMeshProUGUI Metal;
    public Transform filterObject;

    public GameObject leagueSelectionPanel;
    public Image leagueButtonImage;
    public bool leagueDeckButton;

    /// <summary>
    /// Acts as a toggle for the league panel: opening highlights the current deck's league and
    /// shows the back button, while closing hides only the panel and leaves the back button as it
    /// is.
    /// </summary>
    public void ClickOnSelectLeagueOfDeck()
    {
        Debug.Log("ClickOnSelectLeagueOfDeck");
        if (leagueDeckButton)
        {
            leagueSelectionPanel.SetActive(false);
            leagueDeckButton = false;
        }
        else
        {
            EnableHighlightOfSelectedLeague(deckBuilderScene.currentDeckInfo.deck.league);
            backButtonLeaguePanel.SetActive(true);
            leagueSelectionPanel.SetActive(true);
            leagueDeckButton = true;
        }
    }

    /// <summary>
    /// Closes the panel unconditionally, whatever state leagueDeckButton is in.
    /// </summary>
    public void ClickOnSelectLeagueOfDeckDeselect()
    {
       
            leagueSelectionPanel.SetActive(false);
            leagueDeckButton = false;
    }

    public List<GameObject> BadgeHighlightList;
    /// <summary>
    /// Every badge is hidden first, so at most one stays lit. The list is read by position: index 0
    /// for the enum's default value, then Bronze, Silver, Gold, Pink and Diamond at 1 to 5, so it
    /// needs six entries for Diamond. The default check comes first, and a league matching none of
    /// these leaves all badges hidden.
    /// </summary>
    public void EnableHighlightOfSelectedLeague(DecksLeague currentLeague)
    {
        foreach (GameObject go in BadgeHighlightList)
        {
            go.SetActive(false);
        }

        if (currentLeague == default(DecksLeague))
        {
            BadgeHighlightList[0].SetActive(true);
        }

        else if (currentLeague == DecksLeague.Bronze)
        {
            BadgeHighlightList[1].SetActive(true);
        }

        else if (currentLeague == DecksLeague.Silver)
        {
            BadgeHighlightList[2].SetActive(true);
        }


        else if (currentLeague == DecksLeague.Gold)
        {
            BadgeHighlightList[3].SetActive(true);
        }

        else if (currentLeague == DecksLeague.Pink)
        {
            BadgeHighlightList[4].SetActive(true);
        }

        else if (currentLeague == DecksLeague.Diamond)
        {
            BadgeHighlightList[5].SetActive(true);
        }
    }
    /// <summary>
    /// Method for creating actual preview with cardInfo
    /// </summary>
    /// <param name="card"></param>
    /// <param name="rectTransform"></param>
    /// <param name="highlight"></param>
    public virtual void CreateCardPreview(Card card, RectTransform rectTransform, bool highlight = false)
    {
        // Both fields are set at once, before the delayed coroutine creates anything, so
        // isPreviewActive is already true while the delay runs.
        isPreviewActive = true;
        currentPreviewedCardId = card.id;

        createPreviewCoroutine = StartCoroutine(CreateCardPreviewAsync(card, rectTransform, highlight));
    }

    protected virtual IEnumerator CreateCardPreviewAsync(Card card, RectTransform rectTransform, bool highlight)
    {
        // The 0.3 second wait gives a quick hover-away the chance to call DestroyCardPreview and
        // stop this coroutine before any preview object exists.
        yield return new WaitForSeconds(0.3f);
        EventManager.OnInvokeCardPreview();
        
        var config = GameManager.Instance.config;
        // Sprite paths come from the config's library card looked up by id, while texts, costs and
        // stats come from the card passed in.
        var libraryCard = config.GetCard(card.id);

        var cardType = config.cardTypes.Find(x => x.id == libraryCard.cardTypeId);

        // The mana cost is the value of the first PayResourceCost on the card, and stays 0 when
        // the card has none.
        var payResCost = card.costs.Find(x => x is PayResourceCost);

        int manaCost = 0;

        if (payResCost != null)
        {
            manaCost = (payResCost as PayResourceCost).value;
        }

        // The prefab is picked by card type name; an Ability card while AbilityCardUnlock is false
        // ends the coroutine with no preview, though isPreviewActive remains true.
        if (cardType.name == "Creature")
        {
            currentCardPreview = Instantiate(creatureCardViewPrefab, creatureCardViewPrefab.transform.position, creatureCardViewPrefab.transform.rotation);
        }
        else if (cardType.name == "Spell")
        {
            currentCardPreview = Instantiate(spellCardViewPrefab, spellCardViewPrefab.transform.position, spellCardViewPrefab.transform.rotation);
        }
        else if (cardType.name == "Ability")
        {
            if (deckBuilderScene.AbilityCardUnlock)
            {
                currentCardPreview = Instantiate(abilityCardViewPrefab, abilityCardViewPrefab.transform.position, abilityCardViewPrefab.transform.rotation);
            }

            else
            {
                yield break;
            }
        }
        #region Adjust Screen Resolution
        // The ratio is rounded to one decimal as text and parsed back before comparing. For
        // example 1920x1080 gives 1.777…, formatted "1.8", so the scroll views move to y -90;
        // 2560x1600 gives 1.6 and -50; 3:2 screens give 1.5 and -35; any other ratio keeps the
        // current y.
        float aspectRatio = (float) Screen.width / Screen.height;
        if (float.Parse(aspectRatio.ToString("F1")) == 1.8f)
        {
            // -90
            
            cardScrollviewsParent.localPosition = new Vector3(cardScrollviewsParent.localPosition.x,  -90,
                cardScrollviewsParent.localPosition.z);
        }
        else if (float.Parse(aspectRatio.ToString("F1")) == 1.6f)
        {
            //-50
            cardScrollviewsParent.localPosition = new Vector3(cardScrollviewsParent.localPosition.x, -50,
                cardScrollviewsParent.localPosition.z);
        }
        else if (float.Parse(aspectRatio.ToString("F1")) == 1.5f)
        {
            //-35
            cardScrollviewsParent.localPosition = new Vector3(cardScrollviewsParent.localPosition.x, -35,
                cardScrollviewsParent.localPosition.z);
        }

        #endregion
        
        PopupNewParent.SetActive(true);
        // Parenting first with worldPositionStays false makes the copied anchors, pivot and
        // position apply in the scroll views' space; the later SetParent to PopupNewParent keeps
        // world position, so the preview stays over the hovered card while rendering under the
        // popup parent.
        currentCardPreview.transform.SetParent(cardScrollviewsParent, false);
        currentCardPreview.GetComponent<RectTransform>().anchoredPosition = rectTransform.anchoredPosition;
        currentCardPreview.GetComponent<RectTransform>().anchorMin = rectTransform.anchorMin;
        currentCardPreview.GetComponent<RectTransform>().anchorMax = rectTransform.anchorMax;
        currentCardPreview.GetComponent<RectTransform>().pivot = rectTransform.pivot;
        // Only prefabs that carry _CardViewImage are filled from library info and flagged as a
        // preview.
        if (currentCardPreview.GetComponent<_CardViewImage>() != null)
        {
            _CardViewImage cardViewImage = currentCardPreview.GetComponent<_CardViewImage>();
            cardViewImage.PopulateWithLibraryInfo(card);
            cardViewImage.isPreview = true;
        }

        currentCardPreview.transform.SetParent(PopupNewParent.transform);
      

        CardPreviewUIManager cardPreviewData = currentCardPreview.GetComponent<CardPreviewUIManager>();

        Sprite pic = null;
        Sprite bro = null;
        Sprite gfx = null;
        Sprite bg = null;
        Sprite bfx = null;

        Sprite greenCircle = null;
        Sprite blueCircle = null;
        Sprite pinkCircle = null;

        // Without a CardPreviewUIManager the preview keeps its prefab visuals, and the sorting
        // order and layer below are not set.
        if (cardPreviewData != null)
        {
            switch (cardType.name)
            {
                case "Creature":
                    // The series name selects the Resources folder for every creature sprite
                    // loaded below.
                    var series = card.GetStringProperty("SerieName");
                    // stats[0] and stats[1] supply the two numeric values, so creature cards must
                    // have at least two stats.
                    cardPreviewData.SetAllText(
                        card.GetStringProperty("Family"),
                        card.GetStringProperty("SecondaryName"),
                        manaCost.ToString(),
                        card.GetStringProperty("Element"),
                        card.GetStringProperty("Text"),
                        card.stats[0].baseValue,
                        card.stats[1].baseValue,
                        manaCost,
                        card.GetStringProperty("BottomText"),
                        card.GetStringProperty("BottomText_Jp"),
                        card.GetStringProperty("SerieName"),
                        card.GetStringProperty("Bottom_Tottori_Text")
                    );

                    
                    
                    gfx = Resources.Load<Sprite>(string.Format($"Images/Cards/Creature/Sprites/{series}/{libraryCard.GetStringProperty("Picture")}"));
                    bro = Resources.Load<Sprite>(string.Format($"Images/Cards/Creature/Sprites/{series}/{libraryCard.GetStringProperty("BottomBorder")}"));
                    
                    // changes for background for creature card preview
                        if (series == "Ultraman-Genesis" || series == "Astroboy-Genesis" || series == "CryptoNinja-Genesis")
                        {
                            string seriesText = series.Replace("-Genesis", "");
                            bg = Resources.Load<Sprite>(string.Format($"Images/Cards/Creature/Backgrounds/{seriesText}/{libraryCard.GetStringProperty("Background")}"));
                        }
                        else
                        {
                            bg = Resources.Load<Sprite>(string.Format($"Images/Cards/Creature/Backgrounds/{series}/{libraryCard.GetStringProperty("Background")}"));
                        }

                    // The icon border and bottom sprites load only when their property is
                    // non-empty; otherwise they stay null and are passed to SetAllImage as null.
                    if (!string.IsNullOrEmpty(libraryCard.GetStringProperty("IconBorder")))
                    {
                        pic = Resources.Load<Sprite>(string.Format($"Images/Cards/Creature/Sprites/{series}/{libraryCard.GetStringProperty("IconBorder")}"));
                    }
                    
                 

                    if (!string.IsNullOrEmpty(libraryCard.GetStringProperty("Bottom_Tottori")))
                    {
                        bfx = Resources.Load<Sprite>(string.Format($"Images/Cards/Creature/Sprites/{series}/{libraryCard.GetStringProperty("Bottom_Tottori")}"));
                    }
                    // Any series whose name contains "Genesis" gets the Genesis circle sprites and
                    // shows the Genesis sign; all others get the normal circles and hide it.
                    if (series.Contains("Genesis"))
                    {
                        greenCircle = Resources.Load<Sprite>("Images/Cards/Creature/Circles/Genesis/Green");
                        blueCircle = Resources.Load<Sprite>("Images/Cards/Creature/Circles/Genesis/Blue");
                        pinkCircle = Resources.Load<Sprite>("Images/Cards/Creature/Circles/Genesis/Pink");
                        cardPreviewData.genesisCardSignImage.gameObject.SetActive(true);
                    }
                    else
                    {
                        greenCircle = Resources.Load<Sprite>("Images/Cards/Creature/Circles/Normal/Green");
                        blueCircle = Resources.Load<Sprite>("Images/Cards/Creature/Circles/Normal/Blue");
                        pinkCircle = Resources.Load<Sprite>("Images/Cards/Creature/Circles/Normal/Pink");
                        cardPreviewData.genesisCardSignImage.gameObject.SetActive(false);
                    }
                    // The argument order (gfx, bg, bro, pic, bfx, then blue, pink, green) differs
                    // from the load order above and must match SetAllImage's parameters.
                    cardPreviewData.SetAllImage(gfx, bg, bro, pic, bfx, blueCircle, pinkCircle, greenCircle);

                    break;
                case "Spell":
                    // Spells show the card name as the first text, zeros for both stats and a
                    // fixed type label, with no series text.
                    cardPreviewData.SetAllText(
                        card.name,
                        null,
                        manaCost.ToString(),
                        "Spell",
                        card.GetStringProperty("Text"),
                        0,
                        0,
                        manaCost,
                        card.GetStringProperty("BottomText"),
                        card.GetStringProperty("BottomText_Jp"),
                        "",
                        "TOTTORI"
                    );
                    pic = Resources.Load<Sprite>(string.Format($"Images/Cards/Spell/Sprites/{libraryCard.GetStringProperty("Picture")}"));
                    // Only the main picture is set for spells; every other image slot is passed as
                    // null.
                    cardPreviewData.SetAllImage(pic, null, null, null, null, null, null, null);
                    break;
                case "Ability":
                    // Checked again because this switch runs for any type. Ability sprites come
                    // from a fixed creature series folder, stats[0] becomes the second number, and
                    // pic and bfx remain null.
                    if (deckBuilderScene.AbilityCardUnlock)
                    {
                        cardPreviewData.SetAllText(
                            card.name,
                            card.GetStringProperty("SecondaryName"),
                            manaCost.ToString(),
                            "Ability",
                            card.GetStringProperty("Text"),
                            0,
                            card.stats[0].baseValue,
                            manaCost,
                            card.GetStringProperty("BottomText"),
                            card.GetStringProperty("BottomText_Jp"),
                            "",
                            "TOTTORI"
                        );
                        
                        gfx = Resources.Load<Sprite>(string.Format($"Images/Cards/Creature/Sprites/Ultraman/{libraryCard.GetStringProperty("Picture")}"));
                        bro = Resources.Load<Sprite>(string.Format($"Images/Cards/Creature/Sprites/Ultraman/{libraryCard.GetStringProperty("BottomBorder")}"));
                        bg = Resources.Load<Sprite>(string.Format($"Images/Cards/Creature/Backgrounds/Ultraman/{libraryCard.GetStringProperty("Background")}"));

                        greenCircle = Resources.Load<Sprite>("Images/Cards/Creature/Circles/Normal/Green");
                        blueCircle = Resources.Load<Sprite>("Images/Cards/Creature/Circles/Normal/Blue");
                        pinkCircle = Resources.Load<Sprite>("Images/Cards/Creature/Circles/Normal/Pink");
                        cardPreviewData.SetAllImage(gfx, bg, bro, pic, bfx, blueCircle, pinkCircle, greenCircle);
                    }
                    break;
            }
                    // A sorting order of 1000 draws the preview above the cards, and Unity's
                    // built-in Ignore Raycast layer keeps it out of physics raycasts; the prefab
                    // must carry a SortingGroup.
                    currentCardPreview.GetComponent<SortingGroup>().sortingOrder = 1000;
                    currentCardPreview.layer = LayerMask.NameToLayer("Ignore Raycast");
        }
    }

    /// <summary>
    /// Hides the popup parent, destroys the shown preview, cancels a preview still waiting in its
    /// delay, and clears the active flag.
    /// </summary>
    public void DestroyCardPreview()
    {
        PopupNewParent.SetActive(false);
        DestroyCardPreviewInternal();
        if (createPreviewCoroutine != null)
        {
            StopCoroutine(createPreviewCoroutine);
            createPreviewCoroutine = null;
        }
        isPreviewActive = false;
        DestroyCardPreviewInternal();
    }
    protected virtual void DestroyCardPreviewInternal()
    {
        // The field is cleared before the fade, so a new preview can take its place while the old
        // object finishes being removed.
        if (currentCardPreview != null)
        {
            var oldCardPreview = currentCardPreview;
            currentCardPreview = null;
            // DOFade with zero duration makes every sprite and 3D text transparent at once; the
            // object itself is destroyed by a DOTween sequence callback 0.1 seconds later.
            foreach (var sr in oldCardPreview
                .GetComponentsInChildren<SpriteRenderer>())
                sr.DOFade(0, 0);
            foreach (var tr in oldCardPreview
                .GetComponentsInChildren<TextMeshPro>())
                tr.DOFade(0, 0);
            var sequence = DOTween.Sequence();
            sequence.AppendInterval(0.1f);
            sequence.AppendCallback(() =>
            {
                if (oldCardPreview.gameObject != null)
                {
                    UnityEngine.Object.Destroy(oldCardPreview.gameObject);
                    oldCardPreview = null;
                }
            });
        }
    }
    /// <summary>
    /// Rebuilds the active lists from toggles that are on: ClassType goes to the kind list,
    /// ElementType and SupportType to the element list, and other types are ignored. Passing true
    /// keeps the current scroll positions.
    /// </summary>
    public void OnFilterToggleStatusChange(bool blockResetscrolls=false)
    {
        if(!blockResetscrolls)
            ResetDeckCardScrollView();
       
        
        cardElementActiveToggles.Clear();
        cardKindActiveToggles.Clear();
        for (int i = 0; i < allElementAndClassToggles.Count; i++)
        {
            if (allElementAndClassToggles[i].toggle.isOn)
            {
                if (allElementAndClassToggles[i].filterToggleType == ToogleType.ClassType)
                {
                    cardKindActiveToggles.Add(allElementAndClassToggles[i]);
                }
                else if (allElementAndClassToggles[i].filterToggleType == ToogleType.SupportType || allElementAndClassToggles[i].filterToggleType == ToogleType.ElementType)
                {
                    cardElementActiveToggles.Add(allElementAndClassToggles[i]);
                }
            }
        }

        // An empty group is refilled with all toggles of that group, so no selection means no
        // filtering on that axis. For example, with only one element toggle on, the element list
        // holds just that toggle and the kind list holds every class toggle.
        if (cardElementActiveToggles.Count <= 0)
        {
            ResetCardElementFilterToggles();
        }

        if (cardKindActiveToggles.Count <= 0)
        {
            ResetCardKindFilterToggles();
        }

        deckBuilderScene.ActivateAndDeactivateRequiredLibraryCardsBasedOnActiveToggles(cardElementActiveToggles,cardKindActiveToggles,true);
    }



    /// <summary>
    /// Appends every element and support toggle without clearing the list first.
    /// </summary>
    public void ResetCardElementFilterToggles()
    {
        for (int i = 0; i < allElementAndClassToggles.Count; i++)
        {
            if (allElementAndClassToggles[i].filterToggleType == ToogleType.ElementType || allElementAndClassToggles[i].filterToggleType == ToogleType.SupportType)
            {
                cardElementActiveToggles.Add(allElementAndClassToggles[i]);
            }
        }
    }
    /// <summary>
    /// Appends every class toggle without clearing the list first.
    /// </summary>
    public void ResetCardKindFilterToggles()
    {
        for (int i = 0; i < allElementAndClassToggles.Count; i++)
        {
            if (allElementAndClassToggles[i].filterToggleType == ToogleType.ClassType)
            {
                cardKindActiveToggles.Add(allElementAndClassToggles[i]);
            }
        }
    }
    /// <summary>
    /// Only toggles whose own GameObject is active are switched off; inactive ones keep their
    /// state.
    /// </summary>
    public void ResetFilterToggleButtons()
    {
        for (int i = 0; i < allElementAndClassToggles.Count; i++)
        {
            if(allElementAndClassToggles[i].gameObject.activeSelf)
                allElementAndClassToggles[i].toggle.isOn = false;
        }
    }

    /// <summary>
    /// Resets the library list through its data source and moves the card selection list to the
    /// top, since a vertical normalized position of 1 is the top.
    /// </summary>
    public void ResetDeckCardScrollView()
    {
            LibraryCardRecyclableDataSource.Singleton.ResetLibraryCardScrollrect();
            CardSelectionListRectTransform.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;

    }

    /// <summary>
    /// Each sound handler forwards to a single EventManager event; FuturisticGameLevelUp11 raises
    /// the same save-deck event as OnClickSaveDeckButtonSound.
    /// </summary>
    public void OnFilterToggleChangeAudio()
    {
        EventManager.OnInvokeInputFieldClickSoundEvent();
    }

    public void ButtonclickSound()
    {
        EventManager.OnInvokeButtonSoundClickEvent();
    }
    
    public void OnClickSaveDeckButtonSound()
    {
        EventManager.OnInvokeSaveDeckSoundEvent();
    }
    
    public void OnChangeInputFieldSound()
    {
        EventManager.OnInvokeInputFieldChangeSoundEvent();
    }
    
    public void FuturisticGameLevelUp11()
    {
        EventManager.OnInvokeSaveDeckSoundEvent();
    }

    public void FuturisticGameSoundsPack16()
    {
        EventManager.OnFuturisticGameSoundsPack16Event();
    }

    public void OnScrollChangeAudio()
    {
        EventManager.OnInvokeScrollButtonSoundEvent();
    }

    public void NextButtonAudioSound()
    {
        EventManager.OnInvokeNextButtonClickEvent();
    }
}
