using System.Collections.Generic;

namespace CCGKit
{
    /// <summary>
    /// The target of a player effect: the players that fulfil every condition.
    /// </summary>
    public class PlayerTargetBase : Target
    {
        public List<PlayerCondition> conditions = new List<PlayerCondition>();
    }
}
