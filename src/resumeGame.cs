/*
 * Closes the pause menu by clearing GameUI's pause flag and handing input back to every other
 * navigator. The cancel path first restores the sound sliders to their stored values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class resumeGame : MonoBehaviour
{
    // Start is called before the first frame update
    public GameUI gameUI;
    public Advanced_InputNavigator navigator;
    public settingsound soundSetting;
    void Start()
    {
        // Outside the _Game scene, gameUI keeps whatever was assigned in the Inspector.
        if(SceneManager.GetActiveScene().name =="_Game")
        {
            gameUI = GameUI.Instance;
        }
    }

    public void ResumeGame()
    {
        gameUI.ispause = false;
        // Passing true also finds inactive objects; this menu's own navigator is turned off and
        // all the others are turned on.
        var navigators = FindObjectsOfType<Advanced_InputNavigator>(true);
        foreach (var inputNavigator in navigators)
        {
            if (inputNavigator == navigator)
            {
                inputNavigator.enabled = false;
            }
            else
            {
                inputNavigator.enabled = true;
            }
        }
    }
    public void OnClickCancleButton()
    {
        // Restores the three sliders to the values stored before editing, undoing unsaved changes.
        soundSetting.bg.value = soundSetting.bgValue;
        soundSetting.gp.value = soundSetting.gpValue;
        soundSetting.sfx.value = soundSetting.sfxValue;

        ResumeGame();

    }


}
