namespace CCGKit
{
    /// <summary>
    /// Represents an enum field.
    /// </summary>
    public class EnumFieldAttribute : FieldAttribute
    {
        /// <summary>
        /// Uses a width of 100 rather than the base default of 30, leaving room for enum names.
        /// </summary>
        public EnumFieldAttribute(string prefix) : base(prefix)
        {
            width = 100;
        }
    }
}
