using System;

namespace CCGKit
{
    /// <summary>
    /// A stat in a message, with its modifiers.
    /// </summary>
    [Serializable]
    public class NetStat
    {
        public int statId;

        public string name;

        public int baseValue;

        public int originalValue;

        public int minValue;

        public int maxValue;

        public NetModifier[] modifiers;
    }
}
