/*
 * After an event against an opponent, this strengthens a creature that faces its own element and
 * weakens it when it faces its weakness element, with the creature as its own source. Nothing
 * changes if either card has no element.
 */
using UnityEngine;
using CCGKit;

[CreateAssetMenu(fileName = "FlameVortex", menuName = "CreatureAbility/FlameVortex")]

public class FlameVortex : CreatureAbilities
{
    public int IncreaseValue;

    public override void UpdateAttackAfterEvent(RuntimeCard runtimeCard, RuntimeCard opponentcard)
    {
        runtimeCard.SetupElement();
        opponentcard.SetupElement();
        if (runtimeCard.elementType != null && opponentcard.elementType!=null)
        {

            var currentElement = runtimeCard.elementType.CurrentElement;
            var weakelement = runtimeCard.elementType.WeaknessElement;
            // Both checks run independently, so both apply when the weakness element equals the
            // creature's own element.
            if (currentElement == opponentcard.elementType.CurrentElement )
            {
                if(runtimeCard.namedStats["Life"].effectiveValue > 0)
                    UpdateAttackAndLife( IncreaseValue, runtimeCard, runtimeCard, ConstantValue);
            }

            if (weakelement == opponentcard.elementType.CurrentElement)
            {
                // A living creature loses ConstantValue of both life and attack, while a dead one
                // loses only attack.
                if (runtimeCard.namedStats["Life"].effectiveValue > 0)
                    UpdateAttackAndLife(-ConstantValue, runtimeCard, runtimeCard, -ConstantValue);
                else
                    UpdateAttack(-ConstantValue, runtimeCard, runtimeCard);
            }
        }
       



    }
}
