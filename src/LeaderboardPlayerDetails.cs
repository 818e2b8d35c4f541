using TMPro;
using UnityEngine;

/// <summary>One row of a league leaderboard: a player's rank and results.</summary>
public class LeaderboardPlayerDetails : MonoBehaviour
{
    public TextMeshProUGUI rankText, nameText, ratingText, battlesText, winsText, looseText, drawText;
    public TCGServerClasses.UserDetailsData userDetailsData;

    /// <summary>Shows userDetailsData as the row at position rank (from 1).</summary>
    public void PopulateInfo(int rank)
    {
        rankText.text = rank.ToString();
        nameText.text = userDetailsData.name;
        ratingText.text = userDetailsData.rating.ToString();
        battlesText.text = userDetailsData.battles.ToString();
        winsText.text = userDetailsData.wins.ToString();
        looseText.text = userDetailsData.loose.ToString();
        drawText.text = userDetailsData.draw.ToString();
    }
}
