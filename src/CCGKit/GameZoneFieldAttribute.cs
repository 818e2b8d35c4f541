using UnityEngine;

namespace CCGKit
{
    /// <summary>
    /// Represents a field that retrieves a predefined game zone.
    /// </summary>
    public class GameZoneFieldAttribute : FieldAttribute
    {
        /// <summary>
        /// Uses a width of 100 rather than the base default of 30, leaving room for a zone
        /// selector.
        /// </summary>
        public GameZoneFieldAttribute(string prefix) : base(prefix)
        {
            width = 100;
        }
    }
}
