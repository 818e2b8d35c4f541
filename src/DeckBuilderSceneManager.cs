/*
 * Drives the deck list screen. On Start it fills deckListContent with one prefab item for each
 * deck in GameManager.Instance.playerDecks that matches the current game mode, and also the casual
 * type when the mode is Casual. Creating a deck adds it to playerDecks under a unique name and
 * selects it at once. Removing a deck takes it out of the list and can put the stored copy back at
 * the same index. Every removal ends in SaveDeckWithoutValidation, which writes the whole
 * playerDecks list to decks.json, posts the same JSON to the server, and refreshes selectedDeck as
 * the snapshot that a discard restores.
 */
using CCGKit;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class DeckBuilderSceneManager : MonoBehaviour
{

    //#################################################################################### DeckBuilderSceneManager             

    // Called when the script instance is being loaded.
    void Awake()
    {
        // A static handle for other scripts; the most recent Awake overwrites it.
        singleton = this;
        deckPanel.SetActive(true);

        isDeckSaved = true;
    }

    // Use this for initialization
    void Start()
    {
        LoadDeckList();
    }

    public static DeckBuilderSceneManager singleton;

    public GameObject deckListContent;
    public GameObject deckPanel;

    public Transform popupParent;

    public Sprite pinkButtonImage;
    public Sprite blackButtonImage;

    public Button addNewButton;
    public Button addNewDeckButton;
    public Button deleteButton;

    [SerializeField] GameObject deckListItemPrefab;

    public bool isDeleteModeOn = false;
    public bool isDeckSaved = false;
    public StoredDeck selectedDeck;
    List<Deck> playerDecksTemp = new List<Deck>();
    public void LoadDeckList()
    {
        // Old items are destroyed first so that repeated calls don't stack duplicates.
        foreach (Transform item in deckListContent.transform)
            Destroy(item.gameObject);

        // Decks are matched on the mode enum's ToString, which is the same string CreateNewDeck
        // stores in gameMode.
        playerDecksTemp = GameManager.Instance.playerDecks.Where(deck => deck.gameMode == OnlineMultiplayerManager.mode.ToString()).ToList();

        // Only Casual narrows the list further by casualModeType; decks in other modes ignore that
        // field.
        if(OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.Casual)
        {
            playerDecksTemp = playerDecksTemp.Where(deck => deck.casualModeType == OnlineMultiplayerManager.casualModeType.ToString()).ToList();
        }

        foreach (Deck deck in playerDecksTemp)
        {
            var deckInfoGO = Instantiate(deckListItemPrefab, deckListContent.transform);
            deckInfoGO.GetComponent<DeckInfo>().SetDeck(deck);
        }
    }

    //#################################################################################### Scene Change          

    public void BackToHome()
    {
        SceneManager.LoadScene("_Home");
    }


    //#################################################################################### Add & Delete         
    public void ClickOnDeleteButton()
    {
        // The delete and add buttons switch one mode flag, and CheckForDeleteMode redraws both
        // buttons from it.
        isDeleteModeOn = true;
        CheckForDeleteMode();
    }
    public void ClickOnAddDeckButton()
    {
        isDeleteModeOn = false;
        CheckForDeleteMode();
    }
    public void CheckForDeleteMode()
    {
        // The pink sprite marks the active mode. While delete mode is on, addNewDeckButton is not
        // interactable.
        if (isDeleteModeOn)
        {
            addNewButton.image.sprite = blackButtonImage;
            deleteButton.image.sprite = pinkButtonImage;

            addNewDeckButton.interactable = false;
        }
        else
        {
            addNewButton.image.sprite = pinkButtonImage;
            deleteButton.image.sprite = blackButtonImage;

            addNewDeckButton.interactable = true;
        }
    }


    //#################################################################################### Remove Deck + Card   
    public void RemoveDeck(Deck deck, bool discardChanges)
    {
        // The index is read before Remove, so a restored copy goes back to the deck's old
        // position.
        int place = GameManager.Instance.playerDecks.IndexOf(deck);
        GameManager.Instance.playerDecks.Remove(deck);

        // With discardChanges set, selectedDeck must be non-null, since its cards are read here.
        if (discardChanges)
        {
            // The stored selection goes back to the deck's place; an empty one is not restored, so
            // discarding a deck that had no cards leaves it removed.
            if (selectedDeck.cards.Count > 0)
            {
                Deck tempDeck = new Deck(selectedDeck);
                // The copy is inserted only if playerDecks does not already contain it under
                // Deck's own equality.
                if (!GameManager.Instance.playerDecks.Contains(tempDeck))
                {
                    GameManager.Instance.playerDecks.Insert(place, tempDeck);
                    // After a restore, selectedDeck stays null until the next save sets it again.
                    selectedDeck = null;
                }
            }

            isDeckSaved = true;
        }

        Debug.Log("Player Deck Count : " + GameManager.Instance.playerDecks.Count.ToString());
        // The removal is persisted at once, whether or not a copy was restored.
        SaveDeckWithoutValidation();
    }


    //#################################################################################### Save Deck            
    public void SaveDeckWithoutValidation()
    {
        // The entire playerDecks list for all modes is written, not just the decks on screen, and
        // the file is overwritten on each save.
        string decksPath = Application.persistentDataPath + "/decks.json";
        print(decksPath);

        string decksJson = Newtonsoft.Json.JsonConvert.SerializeObject(GameManager.Instance.playerDecks);
        StreamWriter writer = new StreamWriter(decksPath);
        writer.WriteLine(decksJson);
        // The upload uses the same JSON string as the file. Its outcome is only logged and does
        // not affect the local file.
        StartCoroutine(UploadDeckJson(decksJson));

        writer.Close();
        if (DeckBuilderScene.Singleton != null) DeckBuilderScene.Singleton.ShowExitPopUp(false);
        // The open deck as saved now is what a discard brings back.
        DeckInfo open = DeckBuilderScene.Singleton != null ? DeckBuilderScene.Singleton.currentDeckInfo : null;
        // After a removal the open deck is no longer in playerDecks, so selectedDeck keeps
        // whatever value RemoveDeck left.
        if (open != null && GameManager.Instance.playerDecks.Contains(open.deck)) selectedDeck = new StoredDeck(open.deck);
    }

    public IEnumerator UploadDeckJson(string data)
    {
        WWWForm form = new WWWForm();
        form.AddField("json", data);
        // Posts a form field "json" with the Authorization header taken from the "LoginToken"
        // player pref.
        using (UnityWebRequest www = UnityWebRequest.Post(UserRegisterationManager.currentAPI + "users/create-update-deck", form))
        {
            www.SetRequestHeader("Authorization", PlayerPrefs.GetString("LoginToken"));
            yield return www.SendWebRequest();
            // A network or HTTP error is only logged; nothing is retried.
            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
            }
            else
            {
                string result = www.downloadHandler.text;
                Debug.LogError("====Success - create-update-deck : " + result);
            }
        }
    }


    //#################################################################################### Create Deck +        
    public void ClickOnCreateNewDeck()
    {
        // Calling with the defaults takes the deck size and league from the player's current
        // league.
        CreateNewDeck();

        
    }
    public void CreateNewDeck(int _decksize = 0,string _leagueName = "")
    {
        // The name is made unique before the list item is created.
        string newDeckName = CheckDeckNameAndUpdate(CustomLocalization.Instance.GetText("NEW DECK"));

        var deckInfoGO = Instantiate(deckListItemPrefab, deckListContent.transform);
        var currentInfoPanel = deckInfoGO.GetComponent<DeckInfo>();

        Deck deck = new Deck();
        deck.name = newDeckName;
        deck.cardSerie = CardSerie.MIXDECK;
        // A _decksize of 0 uses the league manager's size and replaces _leagueName with the
        // current league's name. Any other size is used as given, together with the caller's
        // league name.
        if(_decksize == 0)
        {
            deck.deckSize = LeagueManager.Instance.GetDeckSize();
            _leagueName = LeagueManager.Instance.playerLeagueData.currentLeague.name.ToString();
        }
        else
        {
            deck.deckSize = _decksize;
        }

        deck.league = LeagueManager.Instance.GetLeague(_leagueName);
        deck.gameMode = OnlineMultiplayerManager.mode.ToString();
        deck.casualModeType = OnlineMultiplayerManager.casualModeType.ToString();

        // The new deck is added to playerDecks but not saved here.
        GameManager.Instance.playerDecks.Add(deck);

        currentInfoPanel.SetDeck(deck);
        currentInfoPanel.ClickOnSelectDeckButton(true);
    }


    //#################################################################################### Check if Deck Name exist and Increment
    string CheckDeckNameAndUpdate(string name)
    {
        // For example, if "NEW DECK" and "NEW DECK 1" both exist, the first pass matches the base
        // name and moves to "NEW DECK 1". The next pass matches that and moves to "NEW DECK 2",
        // and the pass after finds no match and returns it.
        int completeIndex = 0;
        // This overwrites the list LoadDeckList built. Names are only kept unique within the
        // current mode and casual type.
        playerDecksTemp = GameManager.Instance.playerDecks.Where(deck => deck.gameMode == OnlineMultiplayerManager.mode.ToString()).ToList();
        if (OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.Casual)
        {
            playerDecksTemp = playerDecksTemp.Where(deck => deck.casualModeType == OnlineMultiplayerManager.casualModeType.ToString()).ToList();
        }
        bool nameChanged = true;
        // The scan restarts after each rename, because an earlier deck in the list may match the
        // new name.
        while (nameChanged)
        {
            nameChanged = false;
            foreach (Deck deck in playerDecksTemp)
            {
                if (deck.name == name)
                {
                    completeIndex++;
                    name = CustomLocalization.Instance.GetText("NEW DECK") + " " + completeIndex.ToString();
                    nameChanged = true;
                    break;
                }
            }
        }

        return name;
    }

}
