using System.Collections.Generic;
using TCGServerClasses;
using UnityEngine;

namespace CCGKit
{
    /// <summary>
    /// Holds, for the whole run, the game configuration, the player's decks and the values of the
    /// player's league.
    /// </summary>
    public class GameManager
    {
        static GameManager instance;

        public static GameManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameManager();
                }
                return instance;
            }
        }

        public GameConfiguration config;

        public List<Deck> playerDecks = new List<Deck>();

        /// <summary>
        /// Set when the deck builder is opened from the play button rather than from the decks
        /// button.
        /// </summary>
        public bool IsLeftDeck;

        /// <summary>
        /// The player's league values for the match: life, starting mana and mana gained per turn.
        /// </summary>
        public League UserLeagues = new League();

        /// <summary>
        /// The deck at the position saved as "default_deck" among the current mode's and league's
        /// decks (DeckSection.Decks), or the first of them, or the first deck when there is none of
        /// them; null when there is no deck.
        /// </summary>
        public Deck defaultDeck
        {
            get
            {
                if (playerDecks.Count == 0)
                {
                    return null;
                }
                var decks = DeckSection.Decks();
                var index = PlayerPrefs.GetInt("default_deck");
                return index >= 0 && index < decks.Count ? decks[index] : decks.Count > 0 ? decks[0] : playerDecks[0];
            }
        }

        /// <summary>
        /// Loads the game configuration from Resources/game_configuration.
        /// </summary>
        public void Initialize()
        {
            var text = Resources.Load<TextAsset>("game_configuration");
            if (text == null || string.IsNullOrEmpty(text.text))
            {
                Debug.LogError("The game configuration (Resources/game_configuration) is missing.");
                return;
            }
            config = GameConfiguration.FromJson(text.text);
        }
    }
}
