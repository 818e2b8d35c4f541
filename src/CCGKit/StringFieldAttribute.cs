namespace CCGKit
{
    /// <summary>
    /// Represents a string field.
    /// </summary>
    public class StringFieldAttribute : FieldAttribute
    {
        /// <summary>
        /// Keeps the base default width of 30 set by FieldAttribute.
        /// </summary>
        public StringFieldAttribute(string prefix) : base(prefix)
        {
        }
    }
}
