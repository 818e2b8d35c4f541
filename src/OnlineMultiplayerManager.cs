using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Persistent match settings: the one game mode, the board type, the local players of a match and
/// the AI opponent, and the event codes of the match messages.
/// </summary>
public class OnlineMultiplayerManager : MonoBehaviour
{
    public enum GameMode { Casual = 0, Causual = Casual, League, NonBattle, AI, PRIVATE }

    public enum GameType { Player1, GameType1, GameType2, GameType3 }

    public enum CasualMode { AllCards }

    public static OnlineMultiplayerManager Instance;
    public static GameMode mode = GameMode.Casual;
    public static GameType currentType = GameType.GameType1;
    public static CasualMode casualModeType = CasualMode.AllCards;

    public List<DemoHumanPlayer> AllMainDemoHumanPlayer = new List<DemoHumanPlayer>();
    public DemoAIPlayer demoAiPlayer;
    public GameObject aiplayer;
    public List<AIOpponent> aiOpponents = new List<AIOpponent>();
    public AIOpponent currentAI;
    public bool isSinglePlayer;
    public bool waitforupdate;
    public ItemsCatalogue data;

    public int mulligan = 20;
    public int cardselected = 21;
    public int OnActivateAbility = 22;
    public int WecanSelect = 23;
    public int SandNumSelectedCards = 24;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ClearPlayerFromList()
    {
        AllMainDemoHumanPlayer.Clear();
        demoAiPlayer = null;
    }

    /// <summary>Picks the AI opponent for a non-league match.</summary>
    public void SelectAi()
    {
        currentAI = aiOpponents.Count > 0 ? aiOpponents[Random.Range(0, aiOpponents.Count)] : new AIOpponent { Name = "AI" };
    }

    /// <summary>Picks the AI opponent for a league match.</summary>
    public void SelectAi_LeagueMode()
    {
        SelectAi();
    }

    /// <summary>
    /// Keeps the address of the uploaded picture in the user details, where the leaderboard reads
    /// it and the next picture overwrites it.
    /// </summary>
    public IEnumerator updateprofileimage(string url)
    {
        LeagueManager.Instance.userDetails.data.tcgAvatar = url;
        yield return null;
    }
}
