/*
 * Drives one TMP name field in two scenes. In "_DeckBuilder" it edits a deck name and hands the
 * save off to DeckBuilderScene.savedeckname; in "_Home" it edits the player name and posts it to a
 * server. EditDeckName unlocks the field and records the uppercase old name and the font size, and
 * SaveDeckName later validates through CheckValidName, relocks the field and swaps the save and
 * edit buttons back. Rejected names open a one-button popup whose close handler restores the
 * stored player name in "_Home". Every method checks the active scene name when it is called, so
 * the same component acts differently per scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Text;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using System.Linq;
using UnityEngine.Events;

using CCGKit;
public class EditInputField : BaseScene
{
    public TMP_InputField deckName;
    public GameObject editButton;
    public GameObject saveButton;
    public bool editeMode;
    public GameObject DeckNameBig;
    public DeckBuilderScene scene;
    public float fontSize;
    public string oldName;

    private int count = 0;
    public TMP_InputField DestinationInputField;

    private HomeScene _homeScene;
    private Vector3 inputFieldTransform;

    /// <summary>
    /// Awake assigns this, so the component that woke most recently is the one reachable through
    /// it.
    /// </summary>
    public static EditInputField instance;
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // The scene is looked up only in the deck builder; SaveDeckName repeats the lookup if it
        // is still null.
        if (SceneManager.GetActiveScene().name.ToString() == "_DeckBuilder")
        {
            scene = FindObjectOfType<DeckBuilderScene>();
        }
        // Start and OnEnable both lock the field, so it stays read-only until EditDeckName unlocks
        // it.
        deckName.readOnly = true;
        deckName.textComponent.overflowMode = TextOverflowModes.Ellipsis;

    }
    private void OnEnable()
    {
        deckName.readOnly = true;
    }

    public void TextReadOnly(bool isEditing)
    {
        print(SceneManager.GetActiveScene().name.ToString());
        // Only when editing ends in the deck builder is the large label reset to ellipsis and
        // moved back to its local origin.
        if (SceneManager.GetActiveScene().name.ToString() == "_DeckBuilder" && isEditing == false)
        {
            DeckNameBig.GetComponent<TextMeshProUGUI>().overflowMode = TextOverflowModes.Ellipsis;
            DeckNameBig.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        }
    }

    public void EditDeckName()
    {
        // In "_Home" editing is always allowed; in any other scene the player must own at least
        // one deck.
        if (GameManager.Instance.playerDecks.Count > 0 || SceneManager.GetActiveScene().name == "_Home")
        {
            print("EditDeckName start");
            editeMode = true;
            // The old name is kept uppercase, and blank or whitespace text is stored as empty; for
            // example "my deck" becomes "MY DECK". An empty deck-builder save and
            // SetCursorOnPanelClose write it back.
            if (!string.IsNullOrWhiteSpace(deckName.text))
            {
                oldName = deckName.text.ToUpper();
            }
            else
            {
                oldName = string.Empty;
            }
            // The font size is saved so the save path can restore it. The text position is read
            // back in OnDeleteButtonPressed.
            fontSize = deckName.textComponent.fontSize;
            deckName.readOnly = false;
            deckName.Select();
            deckName.MoveTextStart(true);
            deckName.textComponent.overflowMode = TextOverflowModes.Overflow;
            inputFieldTransform = deckName.textComponent.gameObject.transform.position;
            deckName.placeholder.gameObject.SetActive(false);
            saveButton.SetActive(true);
            editButton.SetActive(false);
        }
    }

    public void OnChangeInputFieldSound()
    {
        if (!deckName.readOnly && deckName.interactable)
        {
            // By precedence this is (Ctrl held and V pressed) or right mouse released. Such a
            // paste plays the sound once, then count blocks repeats until OnEdit resets it 0.1 s
            // later. Any other change plays the sound, unless the field is empty, which only
            // resets count.
            if ((Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) && Input.GetKeyDown(KeyCode.V) || Input.GetMouseButtonUp(1))
            {
                if (count == 0)
                {
                    EventManager.OnInvokeInputFieldChangeSoundEvent();
                    Invoke("OnEdit", 0.1f);
                    count++;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(deckName.text))
                {
                    count = 0;
                }
                else
                {
                    EventManager.OnInvokeInputFieldChangeSoundEvent();
                }
            }
        }
    }

    public void OnEdit()
    {
        count = 0;
    }

    public void EditButtonSound()
    {
        EventManager.OnInvokeInnerButtonClickSoundEvent();
    }

    public async void SaveDeckName()
    {
        Debug.Log("=====NAme======");
        if (SceneManager.GetActiveScene().name == "_Home")
        {
            editeMode = false;
            deckName.textComponent.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        }

        // An active save button means an edit is in progress. Without one, validation is skipped,
        // but the deck-builder save below still runs.
        if (saveButton.activeInHierarchy)
        {
            if (SceneManager.GetActiveScene().name.ToString() == "_DeckBuilder")
            {
                // An empty deck name falls back to oldName, which is uppercase, so "my deck"
                // cleared and saved comes back as "MY DECK".
                if (string.IsNullOrWhiteSpace(deckName.text) || deckName.text.Length <= 0)
                {
                    print("NAME IS EMPTY! OLD NAME IS: " + oldName);
                    deckName.text = oldName;
                    deckName.textComponent.text = oldName;
                }
            }

            // If the name is rejected, the field stays editable and the save button stays visible
            // while the popup is shown.
            if (CheckValidName())
            {
                deckName.textComponent.fontSize = fontSize;
                deckName.readOnly = true;

                print("savedeckname");
                deckName.placeholder.gameObject.SetActive(true);
                saveButton.SetActive(false);
                editButton.SetActive(true);

                deckName.textComponent.overflowMode = TextOverflowModes.Ellipsis;
                editeMode = false;

                if (SceneManager.GetActiveScene().name == "_Home")
                {
                    EditeUserName(deckName.text);
                }

            }
        }

        // Runs on every call in the deck builder, whether or not a name was validated.
        if (SceneManager.GetActiveScene().name.ToString() == "_DeckBuilder")
        {
            if (scene == null)
                scene = FindObjectOfType<DeckBuilderScene>();
            scene.savedeckname();
        }
    }

    /// <summary>
    /// With an empty field, the name stored under "player_name" is restored and the field relocks,
    /// with no validation or server call. Otherwise the full SaveDeckName path runs.
    /// </summary>
    public void SaveDeckNamenew()
    {

        if (string.IsNullOrEmpty(deckName.text))
        {
            deckName.text = PlayerPrefs.GetString("player_name");
            deckName.textComponent.fontSize = fontSize;
            deckName.readOnly = true;

            deckName.MoveTextStart(true);

            print("savedecknamenew");
            deckName.placeholder.gameObject.SetActive(true);
            saveButton.SetActive(false);
            editButton.SetActive(true);

            if (SceneManager.GetActiveScene().name.ToString() == "_DeckBuilder")
            {
                DeckNameBig.GetComponent<TextMeshProUGUI>().overflowMode = TextOverflowModes.Ellipsis;
            }

            deckName.textComponent.overflowMode = TextOverflowModes.Ellipsis;
            editeMode = false;
            return;
        }

        SaveDeckName();
    }
    /// <summary>
    /// Same reset as the empty branch of SaveDeckNamenew, except that the font size is left as it
    /// is. The popup close handler uses it in "_Home".
    /// </summary>
    private void forceSaveName()
    {
        deckName.text = PlayerPrefs.GetString("player_name");
        deckName.readOnly = true;

        deckName.MoveTextStart(true);

        print("forcesavedeckname");
        deckName.placeholder.gameObject.SetActive(true);
        saveButton.SetActive(false);
        editButton.SetActive(true);

        if (SceneManager.GetActiveScene().name.ToString() == "_DeckBuilder")
            DeckNameBig.GetComponent<TextMeshProUGUI>().overflowMode = TextOverflowModes.Ellipsis;
        deckName.textComponent.overflowMode = TextOverflowModes.Ellipsis;
        editeMode = false;
    }

    /// <summary>
    /// Overwrites oldName with the current text in uppercase even when the name is rejected. It
    /// rejects empty text outside the deck builder and all-digit text in "_Home". For example,
    /// "12345" in "_Home" fails, "A1" passes, and "" in the deck builder passes.
    /// </summary>
    public bool CheckValidName()
    {
        if (_homeScene == null)
        {
            _homeScene = FindObjectOfType<HomeScene>();
        }

        oldName = deckName.text.ToUpper();
        if ((string.IsNullOrEmpty(deckName.text) && SceneManager.GetActiveScene().name != "_DeckBuilder") || (SceneManager.GetActiveScene().name == "_Home" && deckName.text.All(char.IsDigit)))
        {
            OpenPopup<PopupOneButton>("_PopupOneButton", popup =>
            {
                popup.headerText.text = CustomLocalization.Instance.GetText("NFTDuel ALERT");
                if (string.IsNullOrEmpty(deckName.text))
                    popup.text.text = CustomLocalization.Instance.GetText("Name should not be empty");
                else if (deckName.text.All(char.IsDigit))
                {
                    // The field stays non-interactive until the popup's close handler turns it
                    // back on.
                    if (SceneManager.GetActiveScene().name == "_Home")
                        deckName.GetComponent<TMP_InputField>().interactable = false;
                    popup.text.text = CustomLocalization.Instance.GetText("Please enter at least 1 alphabet");
                }
                else
                    popup.text.text = CustomLocalization.Instance.GetText("Please enter valid name");
                popup.buttonText.text = "OK";
                // In "_Home", closing the popup restores the stored name, re-enables input and
                // clears HomeScene's play-click flag.
                popup.onClosed = () =>
                {
                    if (SceneManager.GetActiveScene().name == "_Home")
                    {
                        forceSaveName();
                        deckName.GetComponent<TMP_InputField>().interactable = true;
                        _homeScene.isPlayBtnClicked = false;
                    }
                };

                popup.button.onClickEvent.AddListener(() => { popup.Close(); });
                popup.closeButton.onClick.AddListener(() => { popup.Close(); });
            }, true);
            return false;
        }
        return true;
    }

    #region Deck Builder Delete Button
    /// <summary>
    /// Clears the text and relocks the field. The viewport's first child is put back at the
    /// position read in EditDeckName. editeMode is left unchanged.
    /// </summary>
    public void OnDeleteButtonPressed()
    {
        deckName.textViewport.GetChild(0).transform.localPosition = inputFieldTransform;
        deckName.text = string.Empty;
        deckName.readOnly = true;
        print("delete");
        deckName.placeholder.gameObject.SetActive(true);
        saveButton.SetActive(false);
        editButton.SetActive(true);

        if (SceneManager.GetActiveScene().name.ToString() == "_DeckBuilder")
            DeckNameBig.GetComponent<TextMeshProUGUI>().overflowMode = TextOverflowModes.Ellipsis;
        deckName.textComponent.overflowMode = TextOverflowModes.Ellipsis;
    }
    #endregion

    /// <summary>
    /// Puts back the last name recorded in oldName and refocuses the field.
    /// </summary>
    public void SetCursorOnPanelClose()
    {
        deckName.text = oldName;
        deckName.Select();
    }

    #region User Name
    /// <summary>
    /// Built once when the field is initialised, so a later change to
    /// UserRegisterationManager.currentAPI does not reach this instance.
    /// </summary>
    string NameAPIURL = UserRegisterationManager.currentAPI + "users/set-name";
    public void EditeUserName(string name)
    {
        EventManager.OnInvokeInnerButtonClickSoundEvent();
        MyClassOfPostingName namePost = new MyClassOfPostingName();
        string StringPostData = JsonUtility.ToJson(namePost.GetNamedata(name));
        Debug.Log(StringPostData);
        // The name is stored locally before the request is sent, so it stays even if the request
        // fails.
        PlayerPrefs.SetString("player_name", name);
        StartCoroutine(HitNameAPI(NameAPIURL, StringPostData));

    }

    private SignInRootnew signInRoot;

    /// <summary>
    /// Sends the JSON body by POST, using the stored "LoginToken" as the Authorization header, and
    /// waits for the response before reading it.
    /// </summary>
    private IEnumerator HitNameAPI(string url, string Jsondata)
    {
        using UnityWebRequest request = new UnityWebRequest(url, "POST");
        byte[] bodyRaw = Encoding.UTF8.GetBytes(Jsondata);
        request.uploadHandler = new UploadHandlerRaw(bodyRaw);
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");
        request.SetRequestHeader("Authorization", PlayerPrefs.GetString("LoginToken"));


        yield return request.SendWebRequest();

        // Parsed from the JSON that was sent, not from the response, so the name stored on success
        // is the one that was posted.
        signInRoot = JsonUtility.FromJson<SignInRootnew>(Jsondata);

        MyClassNewApi apiObject = new MyClassNewApi();

        // The name is saved again only if there was no HTTP or network error and the response JSON
        // has success set to true.
        if (!request.isHttpError && !request.isNetworkError)
        {
            apiObject = CheckResponceJsonNewApi(request.downloadHandler.text);

            if (request.error == null && apiObject.success == true)
            {
                PlayerPrefs.SetString("player_name", signInRoot.name);
            }
        }
        else
        {
            if (request.isNetworkError)
            {
            }
            else
            {
                var error = request.error;
            }
        }
    }

    /// <summary>
    /// Wraps MyClassNewApi.Load, which parses the response text into a fresh object.
    /// </summary>
    MyClassNewApi CheckResponceJsonNewApi(string Localdata)
    {
        MyClassNewApi save = new MyClassNewApi();
        return save.Load(Localdata);
    }
    #endregion

    public void SelectDeckInputField() => DestinationInputField.Select();
}

// ------------------ Class for posting the name ------------------------

[System.Serializable]
public class MyClassOfPostingName : JsonObjectBase
{
    public string name;
    /// <summary>
    /// Returns a new object holding the argument and ignores this instance's own name; it
    /// serialises as {"name":"..."}.
    /// </summary>
    public MyClassOfPostingName GetNamedata(string name)
    {
        return new MyClassOfPostingName() { name = name };
    }

    public MyClassOfPostingName() { }
}
#region Name POST
[System.Serializable]
public class JsonObjectBase
{
    public JsonObjectBase()
    {

    }
}

[Serializable]
public class SignInRootnew
{
    public string name;
}
#endregion
#region MyClass
[System.Serializable]
public class MyClassNewApi
{
    /// <summary>
    /// Load assigns its parsed result here as well as returning it; the caller uses the returned
    /// object.
    /// </summary>
    public MyClassNewApi myObject;
    public bool success;
    public string msg;
    public string data;

    /// <summary>
    /// The first assignment is replaced at once by FromJson, so the result holds only what the JSON
    /// supplies, such as success, msg and data.
    /// </summary>
    public MyClassNewApi Load(string savedData)
    {
        myObject = new MyClassNewApi();

        Debug.Log("savedData " + savedData);

        myObject = JsonUtility.FromJson<MyClassNewApi>(savedData);
        return myObject;
    }
}
#endregion
