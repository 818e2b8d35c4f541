using System.Collections;
using System.Collections.Generic;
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
        var decks = Decks();
        if (decks.Count > 0 && PlayerPrefs.GetInt("default_deck") >= decks.Count)
            PlayerPrefs.SetInt("default_deck", 0);
        Deck deck = GameManager.Instance.defaultDeck;
        genesisCardValue = deck == null ? 0 : deck.cards
            .Where(e => GameManager.Instance.config.GetCard(e.id)?.GetStringProperty("SerieName")?.Contains("Genesis") == true)
            .Sum(e => e.amount);
        yield return LeagueManager.Instance.AddDeckCardCount();
    }

    /// <summary>
    /// The current mode's and league's decks (in casual mode, the casual type's): "default_deck" is
    /// a position in this list, as the play gate reads it.
    /// </summary>
    public static List<Deck> Decks()
    {
        DecksLeague league = LeagueManager.Instance.GetLeague(LeagueManager.Instance.playerLeagueData.currentLeague.name.ToString());
        return GameManager.Instance.playerDecks.Where(d => d.gameMode == OnlineMultiplayerManager.mode.ToString() && d.league == league
            && (OnlineMultiplayerManager.mode != OnlineMultiplayerManager.GameMode.Causual || d.casualModeType == OnlineMultiplayerManager.casualModeType.ToString())).ToList();
    }
}
