using System.Collections.Generic;

namespace CCGKit
{
    /// <summary>
    /// A card in a game: an instance of a card of the configuration, with its own stats and
    /// keywords. The game's ability and state members are in RuntimeCard.2.cs.
    /// </summary>
    public partial class RuntimeCard
    {
        /// <summary>
        /// The id of the card in the configuration.
        /// </summary>
        public int cardId;

        /// <summary>
        /// Unique among the cards of its owner.
        /// </summary>
        public int instanceId;

        public PlayerInfo ownerPlayer;

        public Dictionary<int, Stat> stats = new Dictionary<int, Stat>();

        public Dictionary<string, Stat> namedStats = new Dictionary<string, Stat>();

        public List<RuntimeKeyword> keywords = new List<RuntimeKeyword>();

        /// <summary>
        /// The type of the card's definition in the configuration.
        /// </summary>
        public CardType cardType
        {
            get
            {
                var config = GameManager.Instance.config;
                var card = config.GetCard(cardId);
                return config.cardTypes.Find(x => x.id == card.cardTypeId);
            }
        }

        /// <summary>
        /// Adds the keyword value unless the card has it already.
        /// </summary>
        public void AddKeyword(int keywordId, int valueId)
        {
            if (!HasKeyword(keywordId, valueId))
            {
                keywords.Add(new RuntimeKeyword { keywordId = keywordId, valueId = valueId });
            }
        }

        public bool HasKeyword(int keywordId, int valueId)
        {
            return keywords.Exists(x => x.keywordId == keywordId && x.valueId == valueId);
        }
    }
}
