using UnityEngine;

namespace CCGKit
{
    /// <summary>
    /// Represents an effect that grants a keyword to a card.
    /// </summary>
    [CardTarget]
    public class AddKeywordEffect : CardEffect
    {
        /// <summary>
        /// The id of the keyword to grant.
        /// </summary>
        [KeywordTypeField("Keyword")]
        [Order(3)]
        public int keywordTypeId;

        /// <summary>
        /// The id of the keyword value to grant.
        /// </summary>
        [Order(4)]
        [KeywordValueField("Value")]
        public int keywordValueId;

        /// <summary>
        /// Resolves the effect.
        /// </summary>
        /// <param name="state">The game state.</param>
        /// <param name="card">The target card.</param>
        public override void Resolve(GameState state, RuntimeCard card)
        {
            // Which keyword and value are added is left to RuntimeCard.AddKeyword.
            card.AddKeyword(keywordTypeId, keywordValueId);
        }
    }
}
