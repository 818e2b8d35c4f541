namespace CCGKit
{
    /// <summary>
    /// Represents an integer field.
    /// </summary>
    public class IntFieldAttribute : FieldAttribute
    {
        /// <summary>
        /// Keeps the base default width of 30 set by FieldAttribute.
        /// </summary>
        public IntFieldAttribute(string prefix) : base(prefix)
        {
        }
    }
}
