/*
 * A two-phase fusion ability keyed on the invoker's currentEffectCreature counter, which it
 * increments on every invoke. While the counter is at most FirstAbilityDuration, it adds an Attack
 * modifier to the invoker derived from value and the invoker's original Attack. After that, while
 * the counter is at most SecondAbilityDuration, any excess of the invoker's effective Attack over
 * the target's effective Life is taken from the Life of the target card's owner. Each applied
 * effect is reported through SetAbilityData.
 */
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName = "InfernoRageFusion", menuName = "CreatureAbility/Fusion/InfernoRage")]
public class InfernoRageFusion : CreatureAbilities
{
    public int FirstAbilityDuration;
    public int SecondAbilityDuration;
    public override void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        base.CardAbilityInvoke(invokerCard, invokerPlayer, targetCard, targetPlayer);
        int[] cardsId;
        // The phases are checked in order, so the second applies only once the counter exceeds
        // FirstAbilityDuration. Past SecondAbilityDuration neither applies, but the counter still
        // grows.
        if (invokerCard.currentEffectCreature <= FirstAbilityDuration)
        {
            Debug.Log("On First Turn");
            int[] tempVals;
            float initialValue = invokerCard.namedStats["Attack"].originalValue;
            // The modifier is the original Attack scaled by (value + 100) / 100, minus the
            // original Attack.
            float modificationValue = (initialValue * ((value + 100) / 100)) - initialValue;

            // Rounded, as the reported value is.
            Modifier modifier = new Modifier(Mathf.RoundToInt(modificationValue), 0);
            invokerCard.namedStats["Attack"].AddModifier(modifier);
            cardsId = new int [1];
            tempVals= new int[1];
            cardsId[0] = invokerCard.instanceId;
            tempVals[0] = Mathf.RoundToInt(modificationValue);
            SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, null, cardsId, null, null, tempVals);
        }
        else if (invokerCard.currentEffectCreature <= SecondAbilityDuration)
        {
            Debug.Log("On Attack");
            int currentInvokerCardAttack=invokerCard.namedStats["Attack"].effectiveValue;
            int targetCardLife=targetCard.namedStats["Life"].effectiveValue;
            cardsId = new int[1];
            cardsId[0] = targetCard.instanceId;
            int damage=0;
            // Example: Attack 7 against Life 5 puts a -2 modifier on the owner's Life and reports
            // damage of -2. At Attack 5 or lower nothing changes.
            if(currentInvokerCardAttack>targetCardLife)
            {
                Debug.Log("Attack Power Greater then Defence");
                Modifier modificationMod;
                // The loss goes to the owner recorded on targetCard, not to the targetPlayer
                // argument.
                PlayerInfo playerInfo = targetCard.ownerPlayer;
                modificationMod = new Modifier(-(currentInvokerCardAttack - targetCardLife), 0);
                playerInfo.namedStats["Life"].AddModifier(modificationMod);
                damage = -(currentInvokerCardAttack - targetCardLife);
                SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, cardsId, null, null, null, null, 0, 0, 0, damage);
            }
            else
            {
                Debug.Log("Attack Power Less then Defence");
            }
        }
        invokerCard.currentEffectCreature++;
    }
}
