using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The labels of one global leaderboard row.</summary>
public class LeaderboardTextHolder : MonoBehaviour
{
    public TextMeshProUGUI rankText, nameText, lpText, duelText, winText, loseText, drawText, streakText, numberText;
    public Image avatarImage, leagueImage;
    public GameObject numberUI;
}
