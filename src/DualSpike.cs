/*
 * Adjusts a creature's own stats once on Init, using percentages of its current effective values.
 */
using UnityEngine;
using CCGKit;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "DualSpike", menuName = "CreatureAbility/DualSpike")]
public class DualSpike : CreatureAbilities
{
    // increase life by boostpercent and decreases its attack by decreasepercent
     
    public int boostpercent;
    public int decreasepercent;
    public override void Init( BoardCreature card , RuntimeCard opponentcard = null)
    {
        RuntimeCard c = card.card;

        var life = c.namedStats["Life"].effectiveValue;
        var attack = c.namedStats["Attack"].effectiveValue;
        int add = (life * boostpercent)/100;
        // Integer division truncates toward zero: life 50 with boostpercent 20 gives +10, and
        // attack 35 with decreasepercent 10 gives -3.
        int minus = -(decreasepercent * attack) / 100;
        UpdateAttackAndLife(add, c, c, minus);
    }
}
