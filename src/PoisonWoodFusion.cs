/*
 * Puts one Life modifier of value, rounded, on every card in the target player's Board zone, and
 * reports each card's id and amount through SetAbilityData in one call.
 */
using CCGKit;
using UnityEngine;

[CreateAssetMenu(fileName = "PoisonWood", menuName = "CreatureAbility/Fusion/PoisonWood")]
public class PoisonWoodFusion : CreatureAbilities
{
    public override void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        base.CardAbilityInvoke(invokerCard, invokerPlayer, targetCard, targetPlayer);

        var cards = targetPlayer.namedZones["Board"].cards;
        int[] cardsId=new int[cards.Count];
        int[] tempVals=new int[cards.Count];
        // One modifier instance is shared by all targets. It rounds, as the report does.
        Modifier modifier = new Modifier(Mathf.RoundToInt(value), 0);
        // The loop runs from the end, but index i fills slot i, so ids and amounts keep board
        // order. An empty board reports empty arrays.
        for (int i = cards.Count - 1; i >= 0; i--)
        {
            cardsId[i] =cards[i].instanceId;
            tempVals[i] = Mathf.RoundToInt(value);
            cards[i].namedStats["Life"].AddModifier(modifier);
        }
        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, cardsId, null, null, tempVals, null);
    }
}
