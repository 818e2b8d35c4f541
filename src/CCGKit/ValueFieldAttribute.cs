namespace CCGKit
{
    /// <summary>
    /// Represents a value field.
    /// </summary>
    public class ValueFieldAttribute : FieldAttribute
    {
        int selectedValueType;

        /// <summary>
        /// Keeps the base default width of 30 set by FieldAttribute.
        /// </summary>
        public ValueFieldAttribute(string prefix) : base(prefix)
        {
        }
    }
}
