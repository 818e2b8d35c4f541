using System.Collections.Generic;

namespace CCGKit
{
    /// <summary>
    /// Represents an effect targeting a player.
    /// </summary>
    public abstract class PlayerEffect : Effect
    {
        /// <summary>
        /// Resolves the effect.
        /// </summary>
        /// <param name="state">The game state.</param>
        /// <param name="player">The target player.</param>
        public virtual void Resolve(GameState state, PlayerInfo player)
        {
        }


        /// <summary>
        ///  Returns a value indicating whether the targets are available or not.
        /// </summary>
        /// <param name="state">The game state.</param>
        /// <param name="sourceCard">The card that triggers the effect.</param>
        /// <param name="target">The targets.</param>
        /// <returns>A value indicating whether the targets are available or not.</returns>
        public override bool AreTargetsAvailable(GameState state, RuntimeCard sourceCard, Target target)
        {
            // Collects candidate players, then drops any that fail a target condition.
            var players = new List<PlayerInfo>();

            switch (target.GetTarget())
            {
                case EffectTarget.Player:
                    {
                        players.Add(sourceCard.ownerPlayer);
                        break;
                    }
                case EffectTarget.Opponent:
                    {
                        // The opponent is the first player that is not the source card's owner.
                        var opponent = state.players.Find(x => x != sourceCard.ownerPlayer);
                        players.Add(opponent);
                        break;
                    }
                case EffectTarget.TargetPlayer:
                case EffectTarget.RandomPlayer:
                case EffectTarget.AllPlayers:
                    {
                        players.AddRange(state.players);
                        break;
                    }
            }

            // A player stays only if every condition holds; with no conditions, every candidate
            // stays.
            players.RemoveAll(x =>
            {
                var conditionsFulfilled = true;
                // target must be a PlayerTargetBase; otherwise the cast gives null and the loop
                // throws.
                foreach (var condition in (target as PlayerTargetBase).conditions)
                {
                    if (!condition.IsTrue(x))
                    {
                        conditionsFulfilled = false;
                        break;
                    }
                }
                return !conditionsFulfilled;
            });

            // Any target kind not listed above leaves the list empty, so the result is false.
            return players.Count > 0;
        }
    }
}
