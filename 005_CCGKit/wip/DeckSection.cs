using System.Collections;
using System.Linq;
using CCGKit;
using UnityEngine;

/// <summary>
/// The home screen's deck section: picks the deck the player plays with in the current mode and
/// league (saved index "default_deck" among those decks) and counts its Genesis cards.
/// </summary>
public class DeckSection : MonoBehaviour
{
    public static DeckSection instance;
    public int genesisCardValue;

    void Awake() => instance = this;

    public IEnumerator CheckDeck()
    {
        // The league is known once the user details have arrived.
        yield return new WaitUntil(() => LeagueManager.Instance.playerLeagueData?.currentLeague != null);
        var decks = GameManager.Instance.playerDecks.Where(d => d.gameMode == OnlineMultiplayerManager.mode.ToString()
            && d.league == LeagueManager.Instance.GetLeague(LeagueManager.Instance.playerLeagueData.currentLeague.name.ToString())
            && (OnlineMultiplayerManager.mode != OnlineMultiplayerManager.GameMode.Causual || d.casualModeType == OnlineMultiplayerManager.casualModeType.ToString())).ToList();
        int index = Mathf.Clamp(PlayerPrefs.GetInt("default_deck"), 0, Mathf.Max(0, decks.Count - 1));
        GameManager.Instance.defaultDeck = decks.Count > 0 ? decks[index] : new Deck();
        genesisCardValue = GameManager.Instance.defaultDeck.cards
            .Where(e => GameManager.Instance.config.GetCard(e.id)?.GetStringProperty("SerieName")?.Contains("Genesis") == true)
            .Sum(e => e.amount);
    }
}
