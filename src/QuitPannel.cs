/*
 * Button handlers for an in-match panel. Autolay hands this panel's button to GameUI before
 * toggling the play state, and Quit marks a surrender on both GameUI and LeagueManager before
 * leaving the room, setting waitforupdate only in League mode. resume clears GameUI's pause flag,
 * and close and the enable hooks are empty.
 */
using CCGKit;
using UnityEngine;
using UnityEngine.UI;

public class QuitPannel : MonoBehaviour
{
    public Button autoplaybutton;

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    public void close()
    {
    }

    public void Autolay()
    {
        GameUI.Instance.AutoPlayButton = autoplaybutton;
        GameUI.Instance.ChangePlayState();
    }

    public void Quit()
    {
        Debug.Log("inside the surrender");
        GameUI.Instance.isSurrender = true;
        LeagueManager.Instance.GameSurrender = true;
        if (OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.League)
        {
            OnlineMultiplayerManager.Instance.waitforupdate = true;
        }
        GameUI.Instance.LeaveRoom();
    }

    public void resume()
    {
        GameUI.Instance.ispause = false;
    }
}
