/*
 * Ability that calls UpdatePlayerLife with an amount of 0 and a false flag for the creature's
 * owner, or, when the creature has no owner player, for ItemsGenerator's current player, then
 * calls returnGameState; it always reports success.
 */
using CCGKit;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "LeadHeal", menuName = "CreatureAbility/LeadHeal")]
public class LeadHeal : CreatureAbilities
{
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard, int handzoneCard = 0)
    {
        if (creature.ownerPlayer != null)
        {
            UpdatePlayerLife(0, creature.ownerPlayer.playerInfo, creature, false);
            ItemsGenerator.instance.returnGameState();
        }
        else
        {
            CCGKit.PlayerInfo playerInfo = ItemsGenerator.instance.returnCurrentPlayer();
            // When no current player is found nothing is called, yet the method still returns
            // true.
            if(playerInfo != null)
            {
                UpdatePlayerLife(0, playerInfo, creature, false);
                ItemsGenerator.instance.returnGameState();
            }
        }
        return true;
    }

    public override bool checkAbilities(int currentBoardZoneCount, int opponentBoardZoneCount)
    {
        return true;
    }
}
