using UnityEngine;

namespace CCGKit
{
    /// <summary>
    /// Represents a field that retrieves a predefined player stat.
    /// </summary>
    public class PlayerStatFieldAttribute : FieldAttribute
    {
        /// <summary>
        /// Uses a width of 100 rather than the base default of 30, leaving room for a stat
        /// selector.
        /// </summary>
        public PlayerStatFieldAttribute(string prefix) : base(prefix)
        {
            width = 100;
        }
    }
}
