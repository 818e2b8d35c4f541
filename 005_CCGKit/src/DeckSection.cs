using System.Collections;
using System.Linq;
using CCGKit;
using UnityEngine;

/// <summary>
/// The home screen's deck section: keeps the saved default deck ("default_deck") one of the current
/// mode's and league's decks, and counts the Genesis cards in it for the server.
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
        DecksLeague league = LeagueManager.Instance.GetLeague(LeagueManager.Instance.playerLeagueData.currentLeague.name.ToString());
        var decks = GameManager.Instance.playerDecks.Where(d => d.gameMode == OnlineMultiplayerManager.mode.ToString() && d.league == league
            && (OnlineMultiplayerManager.mode != OnlineMultiplayerManager.GameMode.Causual || d.casualModeType == OnlineMultiplayerManager.casualModeType.ToString())).ToList();
        if (decks.Count > 0 && !decks.Contains(GameManager.Instance.defaultDeck))
            PlayerPrefs.SetInt("default_deck", GameManager.Instance.playerDecks.IndexOf(decks[0]));
        Deck deck = GameManager.Instance.defaultDeck;
        genesisCardValue = deck == null ? 0 : deck.cards
            .Where(e => GameManager.Instance.config.GetCard(e.id)?.GetStringProperty("SerieName")?.Contains("Genesis") == true)
            .Sum(e => e.amount);
        yield return LeagueManager.Instance.AddDeckCardCount();
    }
}
