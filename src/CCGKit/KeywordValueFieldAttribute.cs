namespace CCGKit
{
    /// <summary>
    /// Represents a field that retrieves a predefined keyword value.
    /// </summary>
    public class KeywordValueFieldAttribute : FieldAttribute
    {
        /// <summary>
        /// Uses a width of 100 rather than the base default of 30, leaving room for keyword values.
        /// </summary>
        public KeywordValueFieldAttribute(string prefix) : base(prefix)
        {
            width = 100;
        }
    }
}
