/*
 * Runs three changes in order, each reported by its own SetAbilityData call. First, value goes as
 * a Life modifier on every card of the target player's board. Second, a negative Attack modifier
 * goes on DebuffCardCount distinct random cards there. Third, a positive Attack modifier goes on
 * BuffCardCount distinct random cards of the invoker's board, excluding the invoker. Picks reject
 * indexes already stored in dupCard, so each count is capped before its draw loop.
 */
using UnityEngine;
using CCGKit;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "HolyTears", menuName = "CreatureAbility/Fusion/HolyTears")]
public class HolyTearsFusion : CreatureAbilities
{
    public int DebuffCardCount = 1;
    public int DebuffAttackAmount = 10;
    public int BuffCardCount = 1;
    public int BuffAttackAmount = 10;

    public override  void CardAbilityInvoke(RuntimeCard invokerCard, PlayerInfo invokerPlayer, RuntimeCard targetCard, PlayerInfo targetPlayer)
    {
        base.CardAbilityInvoke(invokerCard, invokerPlayer, targetCard, targetPlayer);

        List<RuntimeCard> otherPlayerCards = targetPlayer.namedZones["Board"].cards;
        List<RuntimeCard> PlayerCards = invokerPlayer.namedZones["Board"].cards;

        //All Debuff part

        int[] values1 = new int[otherPlayerCards.Count];
        int[] values2 = new int[otherPlayerCards.Count];

        Modifier debuff1 = new Modifier(Mathf.RoundToInt(value));
        for (int i = otherPlayerCards.Count - 1; i >= 0; i--)
        {
            values1[i] = otherPlayerCards[i].instanceId;
            values2[i] = Mathf.RoundToInt(value);
            otherPlayerCards[i].namedStats["Life"].AddModifier(debuff1);
        }
        // An empty target board sends empty arrays in this first report.
        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, values1, null, null, values2, null);

        //randomDebuff part
        int chosenCount = 0;
        int randomIndex = 0;
        Dictionary<int, RuntimeCard> dupCard = new Dictionary<int, RuntimeCard>();
        List<RuntimeCard> cardChosen = new List<RuntimeCard>();

        // The clamp goes to a local, so the asset field keeps its configured count for later
        // invokes. The retry loop below needs it to terminate.
        int debuffCardCount = DebuffCardCount;
        if(debuffCardCount> otherPlayerCards.Count)
        {
            debuffCardCount = otherPlayerCards.Count;
        }
            
        
        while (chosenCount < debuffCardCount)
        {

            randomIndex = UnityEngine.Random.Range(0, otherPlayerCards.Count);

            if (!dupCard.ContainsKey(randomIndex))
            {
                dupCard.Add(randomIndex, otherPlayerCards[randomIndex]);
                cardChosen.Add(otherPlayerCards[randomIndex]);
                chosenCount++;
            }
        
        }
        // The sign flips here so DebuffAttackAmount stays positive in the asset: 10 becomes an
        // Attack modifier of -10, and -10 is also what gets reported.
        Modifier debuff = new Modifier(-DebuffAttackAmount);

        values1 = new int[cardChosen.Count];
        values2 = new int[cardChosen.Count];

        // dupCard and cardChosen gain one entry together on every pick, so their counts match and
        // either one can bound the loop.
        for (int i = dupCard.Count-1; i >= 0; i--)
        {
            values1[i] = cardChosen[i].instanceId;
            values2[i] = -DebuffAttackAmount;
            cardChosen[i].namedStats["Attack"].AddModifier(debuff);
        }
        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, values1, null, null, null, values2);
        
        //Random Buff part
        chosenCount = 0;
        randomIndex = 0;
        // Fresh collections are needed so that indexes picked on the enemy board do not block the
        // same indexes on the invoker's board.
        dupCard = new Dictionary<int, RuntimeCard>();
        cardChosen = new List<RuntimeCard>();
        if (PlayerCards.Count <= 1)
        {
            Debug.Log("No other Cards found");
            // Returning here skips the buff report altogether, after the first two reports have
            // already been sent.
            return;
        }
        // The cap is Count-1 because the invoker is excluded. Without it the draw loop would never
        // finish. It goes to a local, so the asset field keeps its configured count.
        int buffCardCount = BuffCardCount;
        if (buffCardCount > PlayerCards.Count-1)
        {
            buffCardCount = PlayerCards.Count-1;
        }
        while (chosenCount < buffCardCount)
        {

            randomIndex = UnityEngine.Random.Range(0, PlayerCards.Count);

            // The invoker is rejected like a duplicate, so an index landing on it just draws
            // again.
            if (!dupCard.ContainsKey(randomIndex)  && PlayerCards[randomIndex]!=invokerCard)
            {
                dupCard.Add(randomIndex, PlayerCards[randomIndex]);
                cardChosen.Add(PlayerCards[randomIndex]);
                chosenCount++;
            }
            
        }
        Modifier buff = new Modifier(BuffAttackAmount);

        values1 = new int[cardChosen.Count];
        values2 = new int[cardChosen.Count];

        for (int i = cardChosen.Count -1; i >= 0; i--)
        {
            values1[i] = cardChosen[i].instanceId;
            values2[i] = BuffAttackAmount;
            cardChosen[i].namedStats["Attack"].AddModifier(buff);
        }
        // Uses the same argument slot layout as the Attack buff report in CrystalChargerFusion.
        SetAbilityData(invokerPlayer.netId, invokerCard.instanceId, CardName, null, values1, null, null, values2);
    }
}
