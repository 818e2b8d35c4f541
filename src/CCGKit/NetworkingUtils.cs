/*
 * Converts runtime stats, cards and keywords into the serializable Net forms the match messages
 * carry, and stats and keywords back into runtime objects. GetNetCard builds on GetNetStat and
 * GetNetKeyword, and each conversion builds a new object field by field.
 */
namespace CCGKit
{
    /// <summary>
    /// Turns runtime stats and keywords into their message form and back.
    /// </summary>
    public static class NetworkingUtils
    {
        /// <summary>
        /// Copies the stat's values, and only the value and duration of each modifier.
        /// </summary>
        public static NetStat GetNetStat(Stat stat)
        {
            var netStat = new NetStat();
            netStat.statId = stat.statId;
            netStat.name = stat.name;
            netStat.baseValue = stat.baseValue;
            netStat.originalValue = stat.originalValue;
            netStat.minValue = stat.minValue;
            netStat.maxValue = stat.maxValue;
            // ToArray gives NetStat its serializable array; no modifiers give an empty array.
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
            // A message with a null modifier array yields a stat with no modifiers added.
            foreach (var modifier in netStat.modifiers ?? new NetModifier[0])
            {
                stat.modifiers.Add(new Modifier(modifier.value, modifier.duration));
            }
            return stat;
        }

        /// <summary>
        /// A card with its stats and keywords, as the messages carry it.
        /// </summary>
        public static NetCard GetNetCard(RuntimeCard card)
        {
            NetCard netCard = new NetCard();
            netCard.cardId = card.cardId;
            netCard.instanceId = card.instanceId;

            // Sized by the card's counts and filled in enumeration order, so the stats follow
            // card.stats' order.
            netCard.stats = new NetStat[card.stats.Count];
            int iStat = 0;
            foreach (var cardStat in card.stats)
            {
                netCard.stats[iStat++] = NetworkingUtils.GetNetStat(cardStat.Value);
            }

            netCard.keywords = new NetKeyword[card.keywords.Count];
            // The same counter restarts at 0 for the keywords.
            iStat = 0;
            foreach (RuntimeKeyword keyword in card.keywords)
            {
                netCard.keywords[iStat++] = NetworkingUtils.GetNetKeyword(keyword);
            }
            return netCard;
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
