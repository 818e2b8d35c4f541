/*
 * Ability that calls UpdatePlayerLife with an amount of 0 for ItemsGenerator's current player with
 * the flag false and for the opponent player with the flag true, then always reports success.
 */
using CCGKit;
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "PerfectTrade", menuName = "CreatureAbility/PerfectTrade")]
public class PerfectTrade : CreatureAbilities
{
    public override bool CheckCards(BoardCreature creature, List<BoardCreature> opponentCards, List<BoardCreature> ownerCard, int handzoneCard = 0)
    {
        CCGKit.PlayerInfo playerInfo = ItemsGenerator.instance.returnCurrentPlayer();
        CCGKit.PlayerInfo opponentInfo = ItemsGenerator.instance.returnOpponentPlayer();
        UpdatePlayerLife(0, playerInfo, creature, false);
        UpdatePlayerLife(0, opponentInfo, creature, true);
        return true;
    }

    public override bool checkAbilities(int currentBoardZoneCount, int opponentBoardZoneCount)
    {
        return true;
    }
}
