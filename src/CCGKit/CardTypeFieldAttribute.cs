using UnityEngine;

namespace CCGKit
{
    /// <summary>
    /// Represents a field that retrieves a predefined card type.
    /// </summary>
    public class CardTypeFieldAttribute : FieldAttribute
    {
        /// <summary>
        /// Uses a width of 100 rather than the base default of 30, leaving room for a type
        /// selector.
        /// </summary>
        public CardTypeFieldAttribute(string prefix) : base(prefix)
        {
            width = 100;
        }
    }
}
