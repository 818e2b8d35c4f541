namespace CCGKit
{
    /// <summary>
    /// Turns runtime stats and keywords into their message form and back.
    /// </summary>
    public static class NetworkingUtils
    {
        public static NetStat GetNetStat(Stat stat)
        {
            var netStat = new NetStat();
            netStat.statId = stat.statId;
            netStat.name = stat.name;
            netStat.baseValue = stat.baseValue;
            netStat.originalValue = stat.originalValue;
            netStat.minValue = stat.minValue;
            netStat.maxValue = stat.maxValue;
            netStat.modifiers = stat.modifiers
                .ConvertAll(x => new NetModifier { value = x.value, duration = x.duration }).ToArray();
            return netStat;
        }

        /// <summary>
        /// A new stat with the values and modifiers of the message, so its effective value is the
        /// sender's.
        /// </summary>
        public static Stat GetRuntimeStat(NetStat netStat)
        {
            var stat = new Stat();
            stat.statId = netStat.statId;
            stat.name = netStat.name;
            stat.baseValue = netStat.baseValue;
            stat.originalValue = netStat.originalValue;
            stat.minValue = netStat.minValue;
            stat.maxValue = netStat.maxValue;
            foreach (var modifier in netStat.modifiers ?? new NetModifier[0])
            {
                stat.modifiers.Add(new Modifier(modifier.value, modifier.duration));
            }
            return stat;
        }

        public static NetKeyword GetNetKeyword(RuntimeKeyword keyword)
        {
            return new NetKeyword { keywordId = keyword.keywordId, valueId = keyword.valueId };
        }

        public static RuntimeKeyword GetRuntimeKeyword(NetKeyword netKeyword)
        {
            return new RuntimeKeyword { keywordId = netKeyword.keywordId, valueId = netKeyword.valueId };
        }
    }
}
