using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// The battle screen: the panels and parents the match shows things in, the turn timer and the
/// start countdown, the card info popups, leaving the match and going back home.
/// </summary>
public class GameUI : MonoBehaviour
{
    public static GameUI Instance;

    public DemoHumanPlayer player;
    public EndTurnButton endTurnButton;

    public Coroutine timer;
    public Coroutine countdown;
    public int countdownSeconds = 5;

    public GameObject mulliganpannel;
    public GameObject BattleField;
    public GameObject endturnbtn;
    public GameObject treasureBoxObject;
    public GameObject PlayerStreakObject;
    public GameObject OpponentStreakObject;
    public GameObject videoCanvas;
    public GameObject cutSceneVideo;
    public GameObject sky;
    public VideoClip[] cutSceneVideos;
    public Material[] cubeMapMaterials;
    public Transform[] cubeMapPos;
    public Transform playerHandCardsParent;
    public Transform opponentHandCardsParent;
    public Text countdownText;
    public Text turnTimerText;

    public GameObject cardInfoPopupPrefab;
    public GameObject playerPlayedCardInfoPopupPrefab;
    public GameObject enemyPlayedCardInfoPopupPrefab;
    public GameObject backToHomePopup;

    public Button AutoPlayButton;
    public bool isAutoPlay;

    public bool ispause;
    public bool isSurrender;
    public bool isGameLoading = true;
    public bool clickonce;

    void Awake()
    {
        Instance = this;
        if (player == null) player = FindObjectOfType<DemoHumanPlayer>();
    }

    /// <summary>
    /// Counts down the mulligan time before the match starts; the start of the game stops it, and
    /// when it runs out the mulligan ends for whoever has not finished it.
    /// </summary>
    public IEnumerator GameCoutDownStart()
    {
        for (int i = countdownSeconds; i > 0; i--)
        {
            if (countdownText != null) countdownText.text = i.ToString();
            yield return new WaitForSeconds(1);
        }
        if (countdownText != null) countdownText.text = "";
        countdown = null;
        if (player != null && player.manager != null)
            player.manager.Startmuligan();
    }

    /// <summary>Counts the turn's seconds down; the server ends the turn when they run out.</summary>
    public IEnumerator TurnTimer(int seconds)
    {
        for (int i = seconds; i >= 0; i--)
        {
            if (turnTimerText != null) turnTimerText.text = i.ToString();
            yield return new WaitForSeconds(1);
        }
        timer = null;
    }

    /// <summary>
    /// Shows a card or state popup (heading, text) made from the prefab, removed after duration
    /// seconds.
    /// </summary>
    public void SetCardInfoPopup(string heading, string text, GameObject prefab, bool isPlayer, float duration, bool isAbility)
    {
        if (prefab == null) return;
        var popup = Instantiate(prefab, transform);
        var texts = popup.GetComponentsInChildren<TMPro.TMP_Text>();
        if (texts.Length > 0) texts[0].text = heading;
        if (texts.Length > 1) texts[1].text = text;
        Destroy(popup, duration);
    }

    /// <summary>Turns auto play on or off; turned on in the player's turn, it plays that turn.</summary>
    public void ChangePlayState()
    {
        isAutoPlay = !isAutoPlay;
        if (isAutoPlay && player != null && player.isActivePlayer)
            player.StartCoroutine(player.AutoPlay());
    }

    /// <summary>Leaves the match: a started match is surrendered, otherwise back home.</summary>
    public void LeaveRoom()
    {
        var local = player != null ? player : DemoHumanPlayer.Instance;
        if (local != null && local.IsGameStarted() && local.manager != null)
            local.manager.SurrenderGame(local.playerInfo.netId);
        else
            GameOverGoArena();
    }

    /// <summary>Ends the match on this side and goes back to the home scene.</summary>
    public void GameOverGoArena()
    {
        if (OnlineMultiplayerManager.Instance != null)
            OnlineMultiplayerManager.Instance.ClearPlayerFromList();
        if (PhotonNetworkManager.Instance != null)
            PhotonNetworkManager.Instance.AI = false;
        SceneManager.LoadScene("_Home");
    }

    public void ShowBackToHomePopup()
    {
        if (backToHomePopup != null)
            backToHomePopup.SetActive(true);
        else
            GameOverGoArena();
    }

    public void enableVideoCanvas()
    {
        if (videoCanvas != null)
            videoCanvas.SetActive(true);
    }
}
