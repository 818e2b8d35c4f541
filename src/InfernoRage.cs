/*
 * Once the creature's displayed Life falls to a third of its original or less, Init raises Attack
 * by half the displayed Attack, at most eventTime times per card.
 */
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName = "InfernoRage", menuName = "CreatureAbility/InfernoRage")]
public class InfernoRage : CreatureAbilities
{
    public int eventTime;
    public int percent;
    public override void Init(BoardCreature card, RuntimeCard opponentcard = null)
    {
        var life = int.Parse(card.healthText.text);
        
        var cd = card.card;
        if (cd.currentEffectCreature >= eventTime)
            return;
        // Integer division: original 10 gives a threshold of 3, so Life 1 to 3 qualifies.
        if (life>0 && life <= cd.namedStats["Life"].originalValue / 3)
        {
            var attack = int.Parse(card.attackText.text);
            // Halving is integer: a displayed Attack of 5 adds 2.
            int halfAttack = attack / 2;
            if (attack>0)
            {
                UpdateAttack(halfAttack,cd,cd);
                cd.currentEffectCreature++;
            }
                
        }
    }

}
