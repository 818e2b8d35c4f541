using System;

namespace CCGKit
{
    /// <summary>
    /// Sent when a player selects or deselects a card (in the mulligan, by its slot).
    /// </summary>
    [Serializable]
    public class CardSelectedMessage
    {
        public int netid;

        public int cardId;

        public bool isSelected;
    }
}
