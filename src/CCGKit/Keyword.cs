using System.Collections.Generic;

namespace CCGKit
{
    /// <summary>
    /// A keyword of the game configuration. A card holds one of its values by index (valueId).
    /// </summary>
    public class Keyword : Resource
    {
        public string name;

        public List<KeywordValue> values = new List<KeywordValue>();

        public Keyword() : base(0)
        {
        }
    }
}
