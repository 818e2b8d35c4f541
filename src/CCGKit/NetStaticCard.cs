using System;

namespace CCGKit
{
    /// <summary>
    /// A card of a static zone (deck, hand) in a message: its ids only.
    /// </summary>
    [Serializable]
    public class NetStaticCard
    {
        public int cardId;

        public int instanceId;
    }
}
