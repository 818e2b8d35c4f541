namespace CCGKit
{
    /// <summary>
    /// Represents a field that retrieves a predefined keyword type.
    /// </summary>
    public class KeywordTypeFieldAttribute : FieldAttribute
    {
        /// <summary>
        /// Uses a width of 100 rather than the base default of 30, leaving room for keyword names.
        /// </summary>
        public KeywordTypeFieldAttribute(string prefix) : base(prefix)
        {
            width = 100;
        }
    }
}
