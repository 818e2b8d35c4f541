/*
 * Drives a settings panel that steps through the display's listed resolutions with previous and
 * next buttons, and toggles fullscreen. Awake finds the current screen size in Screen.resolutions
 * and stores its index in next. SetRight and SetLeft move that index by one and apply the new
 * size, and checkButtonStatus hides whichever arrow would step past either end. While fullscreen,
 * the arrows are made non-interactable, because the fullscreen path here uses the main display's
 * size.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ResolutionSettings : MonoBehaviour
{
    public GameObject fullscreenToggle;
    /// <summary>
    /// Index into resolutions of the size currently shown and applied; stepping keeps it between 0
    /// and resolutions.Length - 1.
    /// </summary>
    private int next;
    public TextMeshProUGUI resolutionText;
    public GameObject nextRes;
    public GameObject previousRes;
    public Sprite[] fullscreenOnOff;
    private bool fullscreen;
    /// <summary>
    /// Holds 0 or 1 and is used as the index into fullscreenOnOff, so that array needs at least two
    /// sprites; 1 means fullscreen.
    /// </summary>
    private int switchState;
    Resolution[] resolutions;
    private bool move;

    void Awake()
    {
        resolutions = Screen.resolutions;
        for (int i = 0; i < resolutions.Length; i++)
        {
            // If several entries share the screen size, such as the same size at different refresh
            // rates, the last one wins; if none match, next stays 0.
            if (resolutions[i].height == Screen.height && resolutions[i].width == Screen.width)
            {
                next = i;
            }
        }
        // The label shows the live screen size, which can differ from resolutions[next] when no
        // entry matched.
        resolutionText.text = Screen.width.ToString() + "x" + Screen.height.ToString();

        if (Screen.fullScreen)
        {
            fullscreen = true;
            switchState = 1;
            nextRes.GetComponent<Button>().interactable = false;
            previousRes.GetComponent<Button>().interactable = false;
        }
        else
        {
            fullscreen = false;
            switchState = 0;
            nextRes.GetComponent<Button>().interactable = true;
            previousRes.GetComponent<Button>().interactable = true;
        }
        fullscreenToggle.GetComponent<Image>().sprite = fullscreenOnOff[switchState];

        checkButtonStatus();
    }
    public void SetRight()
    {
        // Both branches step forward one entry and apply it; at the last index nothing changes.
        if (next == 0)
        {
            next++;
            resolutionText.text = resolutions[next].width.ToString() + "x" + resolutions[next].height.ToString();
            Screen.SetResolution(resolutions[next].width, resolutions[next].height, fullscreen);
        }
        else if (next != resolutions.Length - 1)
        {
            next++;
            resolutionText.text = resolutions[next].width.ToString() + "x" + resolutions[next].height.ToString();
            Screen.SetResolution(resolutions[next].width, resolutions[next].height, fullscreen);
        }

        checkButtonStatus();
    }
    public void SetLeft()
    {
        // At index 0 nothing changes; otherwise it steps back one entry and applies it.
        if (next != 0)
        {
            if (next == resolutions.Length - 1)
            {
                next--;
                resolutionText.text = resolutions[next].width.ToString() + "x" + resolutions[next].height.ToString();
                Screen.SetResolution(resolutions[next].width, resolutions[next].height, fullscreen);
            }
            else
            {
                next--;
                resolutionText.text = resolutions[next].width.ToString() + "x" + resolutions[next].height.ToString();
                Screen.SetResolution(resolutions[next].width, resolutions[next].height, fullscreen);
            }
        }
        checkButtonStatus();
    }

    private void checkButtonStatus()
    {
        // Called after every step so the arrows match the new index.
        if (next == 0)
        {
            previousRes.SetActive(false);
            nextRes.SetActive(true);
        }
        else if (next == resolutions.Length - 1)
        {
            previousRes.SetActive(true);
            nextRes.SetActive(false);
        }
        else
        {
            previousRes.SetActive(true);
            nextRes.SetActive(true);
        }
    }

    public void setdefault()
    {
        // Returns to fullscreen at the main display's size and removes any saved ScreenWidth
        // preference.
        Screen.SetResolution(Screen.mainWindowDisplayInfo.width, Screen.mainWindowDisplayInfo.height, true);
        if (PlayerPrefs.HasKey("ScreenWidth"))
        {
            PlayerPrefs.DeleteKey("ScreenWidth");
        }
    }

    public void WindowedMode()
    {
        // Flips between 0 and 1 so the sprite shown tracks the fullscreen flag that is flipped
        // below.
        switchState = 1 - switchState;
        fullscreenToggle.GetComponent<Image>().sprite = fullscreenOnOff[switchState];
        fullscreen = !fullscreen;
        Screen.fullScreen = fullscreen;
       

        if (fullscreen)
        {
            nextRes.GetComponent<Button>().interactable = false;
            previousRes.GetComponent<Button>().interactable = false;
            Screen.SetResolution(Screen.mainWindowDisplayInfo.width, Screen.mainWindowDisplayInfo.height, true);
        }
        else
        {
            // Leaving fullscreen restores the resolution last selected with the arrows, then
            // re-enables the arrows.
            Screen.SetResolution(resolutions[next].width, resolutions[next].height, false);
            nextRes.GetComponent<Button>().interactable = true;
            previousRes.GetComponent<Button>().interactable = true;
        }
    }
}
