/*
 * A reactive ability that restores ConstantValue Life to its own card when the opposing card's
 * element equals evoidElement, at most eventtime times per card. ReturnInteger gives 0 when it
 * fired and -1 otherwise.
 */
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName ="HardSand",menuName ="CreatureAbility/HardSand")]
public class HardSand : CreatureAbilities
{
    public int eventtime;
    public Element evoidElement;

    public override int ReturnInteger(RuntimeCard ownCard, RuntimeCard opponentcard)
    {
        
        // currentEffectCreature counts past triggers; with eventtime 2, the third call returns -1
        // at once.
        if (ownCard.currentEffectCreature >= eventtime)
            return -1;
        // SetupElement runs before elementType is read. A null elementType counts as no match.
        opponentcard.SetupElement();

        if (opponentcard.elementType!= null)
        {
            if (evoidElement == opponentcard.elementType.CurrentElement)
            {
                UpdateLife(ConstantValue, ownCard, ownCard);
                ownCard.currentEffectCreature++;
                return 0;
            }
        }
        return -1;
    }
}
