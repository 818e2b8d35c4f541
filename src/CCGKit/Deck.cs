using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

namespace CCGKit
{
    /// <summary>
    /// Represents a deck of the player: its cards and what it is built for. The deck builder writes
    /// the list of decks to decks.json with Newtonsoft and the home scene reads it back with
    /// FullSerializer.
    /// </summary>
    [Serializable]
    public class Deck
    {
        public string name = "New deck";

        public List<DeckEntry> cards = new List<DeckEntry>();

        public CardSerie cardSerie;

        public DecksLeague league;

        public string gameMode;

        public string casualModeType;

        public int deckSize;

        public Deck()
        {
        }

        /// <summary>
        /// Rebuilds a deck from a stored one, with new entry objects.
        /// </summary>
        public Deck(StoredDeck storedDeck)
        {
            name = storedDeck.name;
            cardSerie = storedDeck.cardSerie;
            league = storedDeck.league;
            gameMode = storedDeck.gameMode;
            casualModeType = storedDeck.casualModeType;
            deckSize = storedDeck.deckSize;
            foreach (var entry in storedDeck.cards)
            {
                cards.Add(new DeckEntry { id = entry.id, amount = entry.amount, attack = entry.attack, life = entry.life });
            }
        }

        /// <summary>
        /// The number of cards, counting each entry's amount.
        /// </summary>
        public int GetNumCards()
        {
            var numCards = 0;
            foreach (var entry in cards)
            {
                numCards += entry.amount;
            }
            return numCards;
        }

        /// <summary>
        /// Removes the card's entry, all its copies: the one with the card's id and the attack and
        /// life of the card's stats, else the first with the card's id.
        /// </summary>
        public void RemoveCards(Card card)
        {
            var attack = card.stats.Find(x => x.name == "Attack");
            var life = card.stats.Find(x => x.name == "Life");
            var entry = cards.Find(x => x.id == card.id && (attack == null || x.attack == attack.baseValue)
                    && (life == null || x.life == life.baseValue))
                ?? cards.Find(x => x.id == card.id);
            if (entry != null)
            {
                cards.Remove(entry);
            }
        }
    }

    /// <summary>
    /// Represents a deck entry.
    /// </summary>
    [Serializable]
    public class DeckEntry
    {
        /// <summary>
        /// Held as ASCII decimal digits; a new entry reads id 1 and amount 0.
        /// </summary>
        private byte[] _id = new byte[] { (byte)'1' };

        [SerializeField]
        public int id
        {
            get
            {
                // Throws if the stored bytes are not a valid integer.
                return Int32.Parse(ASCIIEncoding.ASCII.GetString(_id));
            }
            set
            {
                _id = ASCIIEncoding.ASCII.GetBytes((value).ToString());
            }
        }

        [SerializeField]
        public int attack;

        [SerializeField]
        public int life;

        private byte[] __amount = new byte[] { (byte)'0' };

        [SerializeField]
        public int amount
        {
            get
            {
                return Int32.Parse(ASCIIEncoding.ASCII.GetString(__amount));
            }
            set
            {
                __amount = ASCIIEncoding.ASCII.GetBytes((value).ToString());
            }
        }
    }

    /// <summary>
    /// Represents a deck that has been saved in the library.
    /// </summary>
    [Serializable]
    public class StoredDeck
    {
        /// <summary>
        /// The cards that metch the deck.
        /// </summary>
        public List<StoredDeckEntry> cards = new List<StoredDeckEntry>();
        /// <summary>
        /// The serie of the deck.
        /// </summary>
        public CardSerie cardSerie;
        /// <summary>
        /// The league of the deck.
        /// </summary>
        public DecksLeague league;
        /// <summary>
        /// The game mode of the deck.
        /// </summary>
        public string gameMode;
        /// <summary>
        /// The casual adventure match type of the deck.
        /// </summary>
        public string casualModeType;
        /// <summary>
        /// The size of the deck.
        /// </summary>
        public int deckSize;
        /// <summary>
        /// The name of the deck.
        /// </summary>
        public string name = "New deck";

        /// <summary>
        /// Copies the deck fields and builds new entry objects, so the stored deck does not share
        /// entries with the source deck.
        /// </summary>
        public StoredDeck(Deck deck)
        {
            name = deck.name;
            cardSerie = deck.cardSerie;
            league = deck.league;
            gameMode = deck.gameMode;
            casualModeType = deck.casualModeType;
            deckSize = deck.deckSize;
            this.cards = ConvertToStoredDeckEntry(deck.cards);
        }

        /// <summary>
        /// Throws if the list is null. An empty list gives an empty result, and the order of
        /// entries is kept.
        /// </summary>
        public List<StoredDeckEntry> ConvertToStoredDeckEntry(List<DeckEntry> _deckEntryList)
        {
            List<StoredDeckEntry> storedDeckEntries = new List<StoredDeckEntry>();
            for (int i = 0; i < _deckEntryList.Count; i++)
            {
                var deckEntry = new StoredDeckEntry();
                deckEntry.id = _deckEntryList[i].id;
                deckEntry.amount = _deckEntryList[i].amount;

                deckEntry.attack = _deckEntryList[i].attack;
                deckEntry.life = _deckEntryList[i].life;

                storedDeckEntries.Add(deckEntry);
            }

            return storedDeckEntries;
        }
    }

    /// <summary>
    /// Represents a serialized deck entry.
    /// </summary>
    [Serializable]
    public class StoredDeckEntry
    {
        /// <summary>
        /// Same encoding as DeckEntry: ASCII decimal digits, defaulting to id 1 and amount 0.
        /// </summary>
        private byte[] _id = new byte[] { (byte)'1' };

        [SerializeField]
        public int id
        {
            get
            {
                // Throws if the stored bytes are not a valid integer.
                return Int32.Parse(ASCIIEncoding.ASCII.GetString(_id));
            }
            set
            {
                _id = ASCIIEncoding.ASCII.GetBytes((value).ToString());
            }
        }

        private byte[] __amount = new byte[] { (byte)'0' };

        [SerializeField]
        public int amount
        {
            get
            {
                return Int32.Parse(ASCIIEncoding.ASCII.GetString(__amount));
            }
            set
            {
                __amount = ASCIIEncoding.ASCII.GetBytes((value).ToString());
            }
        }

        [SerializeField]
        public int attack;

        [SerializeField]
        public int life;
    }
}
