namespace CCGKit
{
    /// <summary>
    /// One value of a keyword, such as "Fire" of "Subtypes".
    /// </summary>
    public class KeywordValue
    {
        public string value;
    }
}
