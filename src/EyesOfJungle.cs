/*
 * On Init, a living creature strikes the opponent card for ConstantValue. Then, whether or not it
 * is alive, it heals itself by the smaller of ConstantValue and its missing life.
 */
using UnityEngine;
using CCGKit;

[CreateAssetMenu(fileName = "EyesOfJungle", menuName = "CreatureAbility/EyesOfJungle")]
public class EyesOfJungle : CreatureAbilities
{
    
    public override void Init(BoardCreature card, RuntimeCard opponentcard)
    {
        if (card.card.namedStats["Life"].effectiveValue > 0)
            UpdateLife(-ConstantValue, opponentcard, card.card);
        var c = card.card; 
        
        if(c.namedStats["Life"].originalValue>c.namedStats["Life"].effectiveValue)
        {
            // Example: original 50, effective 30 and ConstantValue 25 heal by 20.
            var change = c.namedStats["Life"].originalValue - c.namedStats["Life"].effectiveValue;
            if(ConstantValue < change)
            {
                UpdateLife(ConstantValue, c, opponentcard);
            }
            else
            {
                UpdateLife(change, c, opponentcard);
            }
        }
    }

}
