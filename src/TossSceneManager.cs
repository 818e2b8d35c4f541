/*
 * At Start, copies the league HP, initial mana cost and mana increase from LeagueManager's user
 * details into CCGKit.GameManager's UserLeagues. It then copies the static switchermode into
 * _nextScene and at once calls the lobby's OnPlayNowButtonPressed. Because switchermode is static,
 * a value set before this scene loads carries over.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TossSceneManager : MonoBehaviour
{
    public enum nextScene
    {
        AI,
        P2P
    }

    public Slider slider;

    public TextMeshProUGUI sliderValueText;

    public LobbyScene lobbyScene;

    public nextScene _nextScene;

    public static nextScene switchermode;

    private void Start()
    {
        Debug.Log("=====HP : " + LeagueManager.Instance.getUserDetails.data.league_data.playerHp);
        CCGKit.GameManager.Instance.UserLeagues.hp = LeagueManager.Instance.getUserDetails.data.league_data.playerHp;
        CCGKit.GameManager.Instance.UserLeagues.initialManaCost = LeagueManager.Instance.getUserDetails.data.league_data.initialManaCost;
        CCGKit.GameManager.Instance.UserLeagues.increaseManaCount = LeagueManager.Instance.getUserDetails.data.league_data.increaseManaCount;
        _nextScene = switchermode;
        LoadScene();
    }

    private void LoadScene()
    {
        lobbyScene.OnPlayNowButtonPressed();
    }
}
