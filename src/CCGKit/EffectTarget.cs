/*
 * Names what an ability's effect can target: its owner, the opponent, a chosen or random player,
 * or cards.
 */
namespace CCGKit
{
    /// <summary>
    /// Who or what an effect targets.
    /// </summary>
    public enum EffectTarget
    {
        Player,
        Opponent,
        TargetPlayer,
        RandomPlayer,
        AllPlayers,
        ThisCard,
        /// <summary>
        /// EffectSolver picks card sides by these names' text: "Opponent" skips the owner's cards,
        /// "Player" skips the opponent's.
        /// </summary>
        PlayerCard,
        OpponentCard,
        TargetCard,
        RandomPlayerCard,
        RandomOpponentCard,
        RandomCard,
        AllPlayerCards,
        AllOpponentCards,
        AllCards,
        PlayerOrPlayerCreature,
        OpponentOrOpponentCreature,
        AnyPlayerOrCreature
    }
}
