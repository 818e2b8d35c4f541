/*
 * When a target card exists and the target player's board is not empty, this cancels the target's
 * current life with a modifier equal to minus its effective value. It then gives the invoker a
 * life modifier equal to how far its life already sits from its original value, and reports that
 * change through SetAbilityData.
 */
using UnityEngine;
using CCGKit;

[CreateAssetMenu (fileName = "AbsoluteTitanium", menuName = "CreatureAbility/Fusion/AbsoluteTitanium")]
public class AbsoluteTitaniumFusion : CreatureAbilities
{
    
    public override void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        base.CardAbilityInvoke(invokerCard,invokerPlayer,targetCard, targetPlayer);

        if(targetCard != null && targetPlayer.namedZones["Board"].cards.Count>0)
        {
            Modifier mod = new Modifier(-targetCard.namedStats["Life"].effectiveValue, 0);
            targetCard.namedStats["Life"].AddModifier(mod);

            int updatedLife = invokerCard.namedStats["Life"].effectiveValue;
            int origLife = invokerCard.namedStats["Life"].originalValue;
            // Example: original life 50 and effective 70 give diffLife 20; an effective value
            // below the original gives a negative modifier.
            int diffLife = updatedLife - origLife;
            Modifier monsterBoostMod = new Modifier(diffLife, 0);
            invokerCard.namedStats["Life"].AddModifier(monsterBoostMod);

            int[] cardInstanceIds = new int[1];
            int[] cardLifeModifTargets = new int[1];

            cardInstanceIds[0] = invokerCard.instanceId;
            cardLifeModifTargets[0] = diffLife;

            SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, null, cardInstanceIds, null, cardLifeModifTargets, null, 0, 0, 0, 0);
        }

    }
}
