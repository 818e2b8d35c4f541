/*
 * Shows or hides a panel and swaps a switch sprite between two states. OnEnable resets the panel
 * to hidden with sprite 0, and each toggle flips visibility, sprite index and On together.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SettingsPanelView : MonoBehaviour
{

    public GameObject onOffSwitch;
    private int switchState = 0;
    public Sprite[] switchSprite;

    public GameObject Panel;
    public bool On = true;


    private void OnEnable() {

        SetAsDefault();
    }

    public void PanelOnOff()
    {
        waitASecond();
    }


    public void waitASecond()
   {
        // On is applied before it flips, so the first toggle after a reset shows the panel and
        // picks sprite 1.
        Panel.SetActive(On);
        // Subtracting from 1 alternates between 0 and 1, so switchSprite needs at least two
        // entries.
        switchState = 1 - switchState;
        onOffSwitch.GetComponent<Image>().sprite = switchSprite[switchState];
        On = !On;
   }

   public void SetAsDefault()
   {
    Panel.SetActive(false);
    switchState = 0;
    onOffSwitch.GetComponent<Image>().sprite = switchSprite[0];
    On = true;
   }
}
