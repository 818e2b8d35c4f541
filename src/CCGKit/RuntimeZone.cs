using System;
using System.Collections.Generic;

namespace CCGKit
{
    /// <summary>
    /// A player's zone in a game (deck, hand, board, graveyard …) and the cards in it.
    /// </summary>
    public class RuntimeZone
    {
        public int zoneId;

        public string name;

        public int maxCards = int.MaxValue;

        public List<RuntimeCard> cards = new List<RuntimeCard>();

        /// <summary>
        /// Called after AddCard puts a card in this zone.
        /// </summary>
        public Action<RuntimeCard> onCardAdded;

        /// <summary>
        /// Called after RemoveCard takes a card out of this zone.
        /// </summary>
        public Action<RuntimeCard> onCardRemoved;

        /// <summary>
        /// Called with the new number of cards whenever it changes.
        /// </summary>
        public Action<int> onZoneChanged;

        public int numCards
        {
            get
            {
                return cards.Count;
            }
        }

        /// <summary>
        /// Adds the card unless the zone is full.
        /// </summary>
        public void AddCard(RuntimeCard card)
        {
            if (cards.Count >= maxCards)
            {
                return;
            }
            cards.Add(card);
            onZoneChanged?.Invoke(cards.Count);
            onCardAdded?.Invoke(card);
        }

        /// <summary>
        /// Removes the card with the same instanceId, so a copy of a card removes the original.
        /// </summary>
        public void RemoveCard(RuntimeCard card)
        {
            var index = cards.FindIndex(x => x.instanceId == card.instanceId);
            if (index < 0)
            {
                return;
            }
            var removed = cards[index];
            cards.RemoveAt(index);
            onZoneChanged?.Invoke(cards.Count);
            onCardRemoved?.Invoke(removed);
        }

        /// <summary>
        /// Records a card destroyed on the board in this (graveyard) zone, once, without raising
        /// onCardAdded.
        /// </summary>
        public void AddCardGraveyardList(RuntimeCard card)
        {
            if (card == null || cards.Exists(x => x.instanceId == card.instanceId))
            {
                return;
            }
            cards.Add(card);
            onZoneChanged?.Invoke(cards.Count);
        }
    }
}
