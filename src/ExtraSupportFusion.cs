using UnityEngine;
using CCGKit;
using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// Adds value to the Life of one random card on the target player's board. It does nothing when
/// that board is empty.
/// </summary>
[CreateAssetMenu(fileName = "ExtraSupport", menuName = "CreatureAbility/Fusion/ExtraSupport")]
public class ExtraSupportFusion : CreatureAbilities
{
    public override async void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        base.CardAbilityInvoke(invokerCard, invokerPlayer, targetCard, targetPlayer);

        List<RuntimeCard> cardList = targetPlayer.namedZones["Board"].cards;
        if (cardList.Count <= 0)
        {
            return;
        }

        int index = Random.Range(0, cardList.Count);
        Modifier buff = new Modifier(Mathf.RoundToInt(value));

        cardList[index].namedStats["Life"].AddModifier(buff);

        int[] targetCardIds = new int [1];
        int[] lifeVals = new int[1];
        targetCardIds[0] = cardList[index].instanceId;
        lifeVals[0] = Mathf.RoundToInt(value);

        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, targetCardIds, null, null, lifeVals, null);


        //delay play invoke

        var delay = Task.Run(async () => {


            await Task.Delay(2000);
            return 42; // value is discarded
        });

        // Awaited, so the calling thread (Unity's main thread) is not held up for the two seconds.
        await delay; // waits until the Task completes


        //end delay
    }

}
