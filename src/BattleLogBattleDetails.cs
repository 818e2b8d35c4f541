/*
 * Fills one battle log entry from the GetUserBattleDetails object set in the inspector. It colours
 * both names by outcome, shows each side's name, and shows a localized name and rating taken from
 * each side's first league entry.
 */
using System;
using System.Collections.Generic;
using TCGServerClasses;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BattleLogBattleDetails : MonoBehaviour
{
  public TextMeshProUGUI playerName;
  public TextMeshProUGUI playerLeague;
  public TextMeshProUGUI playerLeagueRating;
  public TextMeshProUGUI opponentName;
  public TextMeshProUGUI opponentLeague;
  public TextMeshProUGUI opponentLeagueRating;
  public GetUserBattleDetails getUserBattleLogDetails;

  public void PopulateBattleLog(int index)
  {
    // Any status other than exactly "win" or "lose" leaves both name colours unchanged.
    if (getUserBattleLogDetails.status == "win")
    {
      playerName.color = new Color32(119, 255, 0, 255);
      opponentName.color = new Color32(139, 0, 0, 255);
    }
    else if (getUserBattleLogDetails.status == "lose")
    {
      playerName.color = new Color32(139, 0, 0, 255);
      opponentName.color = new Color32(119, 255, 0, 255);
    }

    playerName.text = getUserBattleLogDetails.players.name;

    // Spaces are stripped and the last character is split off. For example, "Silver 2" becomes
    // "Silver2", so arrangedName is "Silver" and lastChar is '2', and the label shows the
    // localized "Silver" plus " 2". An empty name makes Remove throw, and userLeagues must hold at
    // least one entry.
    string nameWithoutSpace = getUserBattleLogDetails.players.userLeagues[0].league.name.Replace(" ", string.Empty);
    string arrangedName = nameWithoutSpace.Remove(nameWithoutSpace.Length - 1);
    char lastChar = nameWithoutSpace[nameWithoutSpace.Length - 1];
    if (char.IsDigit(lastChar))
    {
      playerLeague.text = CustomLocalization.Instance.GetText(arrangedName) + " " + lastChar.ToString();
    }
    else
    {
      // Without a trailing digit, the whole original name, spaces included, is the localization
      // key.
      playerLeague.text = CustomLocalization.Instance.GetText(getUserBattleLogDetails.players.userLeagues[0].league.name);
    }

    playerLeagueRating.text = getUserBattleLogDetails.players.userLeagues[0].rating.ToString();

    opponentName.text = getUserBattleLogDetails.oponents.name;

    // Same split as for the player, applied to the opponent's first league.
    string nameWithoutSpaceOpponent = getUserBattleLogDetails.oponents.userLeagues[0].league.name.Replace(" ", string.Empty);
    string arrangedNameOpponent = nameWithoutSpaceOpponent.Remove(nameWithoutSpaceOpponent.Length - 1);
    char lastCharOpponent = nameWithoutSpaceOpponent[nameWithoutSpaceOpponent.Length - 1];
    if (char.IsDigit(lastCharOpponent))
    {
      opponentLeague.text = CustomLocalization.Instance.GetText(arrangedNameOpponent) + " " + lastCharOpponent.ToString();
    }
    else
    {
      opponentLeague.text = CustomLocalization.Instance.GetText(getUserBattleLogDetails.oponents.userLeagues[0].league.name);
    }

    opponentLeagueRating.text = getUserBattleLogDetails.oponents.userLeagues[0].rating.ToString();
  }
}
