using System.Collections.Generic;

namespace CCGKit
{
    /// <summary>
    /// A card type of the game configuration (Creature, Spell, Ability): the stats and string
    /// properties its cards have, and when its cards are destroyed.
    /// </summary>
    public class CardType : Resource
    {
        public string name;

        public List<CardStat> stats = new List<CardStat>();

        public List<Property> properties = new List<Property>();

        public List<DestroyCardCondition> destroyConditions = new List<DestroyCardCondition>();

        public CardType() : base(0)
        {
        }

        /// <summary>
        /// Throws NullReferenceException if no StringProperty has this name, as Card's does.
        /// </summary>
        public string GetStringProperty(string name) =>
            (properties.Find(x => x.name == name && x is StringProperty) as StringProperty).value;
    }
}
