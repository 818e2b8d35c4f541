using System;
using System.Collections.Generic;

namespace CCGKit
{
    /// <summary>
    /// Holds a list of cards.
    /// </summary>
    [Serializable]
    public class CardSet
    {
        /// <summary>
        /// The name of the card set.
        /// </summary>
        public string name;

        /// <summary>
        /// The card list.
        /// </summary>
        public List<Card> cards = new List<Card>();
    }
}
