/*
 * Deals value as a Life modifier to a set number of distinct random cards on the target player's
 * board. Then, if the invoker's board holds enough cards, every card on it gets an Attack
 * modifier. Distinct cards come from drawing random indexes and rejecting any already in dupCard.
 * Each half has its own SetAbilityData call, so the second report is sent only when the buff
 * happens.
 */
using UnityEngine;
using System.Collections.Generic;
using CCGKit;

[CreateAssetMenu(fileName = "CrystalCharger", menuName = "CreatureAbility/Fusion/CrystalCharger")]
public class CrystalChargerFusion : CreatureAbilities
{
    public int AttackCardCount=1;
    public int CardCount=1;
    public int BooostAttackVal=10;

    public override  void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        base.CardAbilityInvoke(invokerCard, invokerPlayer, targetCard, targetPlayer);

        Debug.Log("Crystal Charger Fusion Called");

        List<RuntimeCard> otherPlayerCards = targetPlayer.namedZones["Board"].cards;
        List<RuntimeCard> PlayerCards = invokerPlayer.namedZones["Board"].cards;

        // The clamp goes to a local: the asset field keeps its configured count for later invokes.
        int attackCardCount = AttackCardCount;
        if (attackCardCount > otherPlayerCards.Count)
        {
            attackCardCount = otherPlayerCards.Count;
        }


        Dictionary<int, RuntimeCard> dupCard = new Dictionary<int, RuntimeCard>();
        int chosenCount = 0;
        int randomIndex = 0;
        Debug.Log("AttackCardCount="+attackCardCount);
        Debug.Log("Target Cards="+otherPlayerCards.Count);
        List<RuntimeCard> cardChosen = new List<RuntimeCard>();
        // The loop ends because attackCardCount never exceeds the number of distinct indexes. With
        // an empty target board the count is 0 and the loop is skipped.
        while (chosenCount < attackCardCount)
        {

            randomIndex = UnityEngine.Random.Range(0, otherPlayerCards.Count);

            if (!dupCard.ContainsKey(randomIndex))
            {
                Debug.Log("Count=" + chosenCount);
                dupCard.Add(randomIndex, otherPlayerCards[randomIndex]);
                cardChosen.Add(otherPlayerCards[randomIndex]);
                chosenCount++;
                
            }
            
        }

        Modifier debuff = new Modifier(Mathf.RoundToInt(value));
        

        int[] values1 = new int[cardChosen.Count];
        int[] values2 = new int[cardChosen.Count];

        Debug.Log("Selected Cards="+cardChosen.Count);
        for (int i = cardChosen.Count -1 ; i >=0; i--)
        {
            values1[i] = cardChosen[i].instanceId;
            values2[i] = Mathf.RoundToInt(value);
            cardChosen[i].namedStats["Life"].AddModifier(debuff);
        }

        Debug.Log("Crystal Charger Fusion Abilty1 Invoked");
        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, values1, null, null, values2, null);

        Debug.Log("CardCount="+CardCount);
        // A CardCount of 0 switches the buff half off entirely; it does not mean "no minimum".
        if (CardCount == 0)
        {
            return;
        }

        Debug.Log("Invoker Cards Count="+PlayerCards.Count);
      // Example: with CardCount 3 and two cards on the invoker's board, the buff is skipped. With
      // three or more, every card gets BooostAttackVal, the invoker included.
      if (PlayerCards.Count >= CardCount)
      {
        // values1 and values2 are reassigned to new arrays, so the arrays already passed to
        // SetAbilityData above are left unchanged.
        values1 = new int[PlayerCards.Count];
        values2 = new int[PlayerCards.Count];

        Modifier buff = new Modifier(BooostAttackVal);
        for (int i = 0; i < PlayerCards.Count; i++)
        {
            values1[i] = PlayerCards[i].instanceId;
            values2[i] = BooostAttackVal;
            PlayerCards[i].namedStats["Attack"].AddModifier(buff);
        }

        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, null, values1, null, null, values2);
        Debug.Log("Crystal Charger Fusion Abilty2 Invoked");
      }

    }
}
