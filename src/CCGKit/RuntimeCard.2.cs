using UnityEngine;

namespace CCGKit
{
    /// <summary>
    /// The game's part of a runtime card: its creature ability asset, its states, its element and
    /// its class.
    /// </summary>
    public partial class RuntimeCard
    {
        /// <summary>
        /// The ability asset named after the card, or null for a card without one.
        /// </summary>
        public CreatureAbilities creatureAbilities;

        public CardAdvantageStates cardAdvantageStates = new CardAdvantageStates();

        public CardDisadvantageStates cardDisadvantageStates = new CardDisadvantageStates();

        /// <summary>
        /// Null until SetupElement finds an element keyword on the card.
        /// </summary>
        public RuntimeElementType elementType;

        public CardKind cardKind;

        /// <summary>
        /// Set by DoubleAttack on the card it picks; SandNumb's stopped cards are skipped by it.
        /// </summary>
        public bool isDoubleAttack;

        /// <summary>
        /// Set by SandNumb on the card it stops.
        /// </summary>
        public bool isStopping;

        /// <summary>
        /// How many times a creature ability has changed this card.
        /// </summary>
        public int currentEffectCreature;

        /// <summary>
        /// Set while a mana change of this card's owner is pending, so it is made once.
        /// </summary>
        public bool manaRun;

        /// <summary>
        /// Reset by the board after an ability message naming this card.
        /// </summary>
        public int waitedfordestroy;

        /// <summary>
        /// Fills elementType from the first element value (Fire, Water, Tree, Earth or Metal) among
        /// the card's keywords, and cardKind from its definition's "Kind" property.
        /// </summary>
        public void SetupElement()
        {
            var config = GameManager.Instance.config;
            foreach (var keyword in keywords)
            {
                var values = config.keywords.Find(x => x.id == keyword.keywordId)?.values;
                var value = values != null && keyword.valueId >= 0 && keyword.valueId < values.Count
                    ? values[keyword.valueId].value : null;
                if (System.Enum.TryParse(value, out Element element) && element != Element.None)
                {
                    elementType = new RuntimeElementType(element);
                    break;
                }
            }
            var kind = config.GetCard(cardId).properties.Find(x => x.name == "Kind") as StringProperty;
            if (kind != null)
            {
                System.Enum.TryParse(kind.value, out cardKind);
            }
        }

        /// <summary>
        /// Finds the card's ability among the assets in Resources/CreatureAbilities: the one whose
        /// CardName is the card's name, or null.
        /// </summary>
        public void SetupCreatureAbilitie()
        {
            var name = GameManager.Instance.config.GetCard(cardId).name;
            var abilities = Resources.LoadAll<CreatureAbilities>("CreatureAbilities");
            creatureAbilities = System.Array.Find(abilities, x => x.CardName == name);
        }
    }
}
