using UnityEngine;

namespace CCGKit
{
    /// <summary>
    /// Represents a field that retrieves a predefined card property name field.
    /// </summary>
    public class CardPropertyNameFieldAttribute : FieldAttribute
    {
        /// <summary>
        /// Uses a width of 100 rather than the base default of 30, leaving room for property names.
        /// </summary>
        public CardPropertyNameFieldAttribute(string prefix) : base(prefix)
        {
            width = 100;
        }
    }

}
