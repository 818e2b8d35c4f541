/*
 * While the creature has been on the board for fewer than EventTime turns, each Init raises its
 * own Attack and Life by ConstantValue and counts the trigger on currentEffectCreature.
 */
using CCGKit;
using UnityEngine;
[CreateAssetMenu(fileName = "InfernoBarrage", menuName = "CreatureAbility/InfernoBarrage")]
public class InfernoBarrage : CreatureAbilities
{
    public int EventTime;
    public int Percent;
    public override void Init(BoardCreature creature, RuntimeCard opponentcard = null)
    {
        RuntimeCard card=creature.card;
        if (creature.numTurnsOnBoard < EventTime)
        {
            UpdateAttackAndLife(ConstantValue, card, card, ConstantValue);
            card.currentEffectCreature++;
        }

    }


}
