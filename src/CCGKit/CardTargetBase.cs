using System.Collections.Generic;

namespace CCGKit
{
    /// <summary>
    /// The target of a card effect: the cards that fulfil every condition.
    /// </summary>
    public class CardTargetBase : Target
    {
        public List<CardCondition> conditions = new List<CardCondition>();
    }
}
