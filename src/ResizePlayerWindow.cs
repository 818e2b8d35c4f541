/*
 * Keeps the player window locked to a 16-wide aspect ratio while it is windowed, and switches
 * fullscreen with F10 and F11. The UIExtension helpers read a RectTransform's world-space corners.
 * ResizePlayerWindow survives scene loads and picks the height ratio once in Start. Update then
 * re-applies the resolution every frame, and isFullScreenMode records which key was pressed last.
 */
using UnityEngine;

public static class UIExtension
{
    public static Vector3[] GetCorners(this RectTransform rectTransform)
    {
        // GetWorldCorners fills the array in the order bottom-left, top-left, top-right,
        // bottom-right, which the four helpers below index into.
        Vector3[] corners = new Vector3[4]; rectTransform.GetWorldCorners(corners);
        return corners;
    }
    public static float MaxY(this RectTransform rectTransform)
    {
        return rectTransform.GetCorners()[1].y;
    }
    public static float MinY(this RectTransform rectTransform)
    {
        return rectTransform.GetCorners()[0].y;
    }
    public static float MaxX(this RectTransform rectTransform)
    {
        return rectTransform.GetCorners()[2].x;
    }
    public static float MinX(this RectTransform rectTransform)
    {
        return rectTransform.GetCorners()[0].x;
    }
}
public class ResizePlayerWindow : MonoBehaviour
{

    int ratiox = 16;
    int ratioy = 9;
    public int screenH;
    public int screenW;
    public bool isFullScreenMode;

    void Awake()
    {
        // Keeping this object across scene loads lets Update go on enforcing the window size in
        // every scene.
        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        screenH = Screen.height;
        screenW = Screen.width;
        // Picks the height term from the startup height in 120-pixel steps: 1080 / 120 = 9 keeps
        // 9, and 1200 / 120 = 10 gives 10; any other result leaves 9.
        if (screenH / 120 == 9)
        {
            ratioy = 9;
        }
        if (screenH / 120 == 10)
        {
            ratioy = 10;
        }
        for (int i = 0; i < Screen.resolutions.Length - 1; i++)
        {
            print(Screen.resolutions[i].ToString());
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Screen.fullScreenMode == FullScreenMode.Windowed)
        {
            // Integer division snaps the window to the ratio: height 1000 at 16:9 gives 1000 / 9 =
            // 111, width 111 * 16 = 1776, then height 1776 / 16 * 9 = 999.
            screenW = Screen.height / ratioy * ratiox;
            screenH = (screenW / ratiox) * ratioy;
            Screen.SetResolution(screenW, screenH, FullScreenMode.Windowed);
        }
        else if (Screen.fullScreenMode == FullScreenMode.ExclusiveFullScreen && !isFullScreenMode)
        {
            // Runs only while isFullScreenMode is false, so exclusive fullscreen that was not
            // entered with F10 is set to the last listed resolution each frame.
            Screen.SetResolution(Screen.resolutions[Screen.resolutions.Length - 1].width, Screen.resolutions[Screen.resolutions.Length - 1].height, true);
        }

        if (Input.GetKeyUp(KeyCode.F10) && !isFullScreenMode)
        {
            Screen.fullScreen = !Screen.fullScreen;
            Screen.SetResolution(Screen.resolutions[Screen.resolutions.Length - 1].width, Screen.resolutions[Screen.resolutions.Length - 1].height, true);
            isFullScreenMode = true;
        }

        if (Input.GetKeyUp(KeyCode.F11) && isFullScreenMode)
        {
            Screen.fullScreen = !Screen.fullScreen;
            Screen.SetResolution(Screen.resolutions[Screen.resolutions.Length - 1].width, Screen.resolutions[Screen.resolutions.Length - 1].height, false);
            isFullScreenMode = false;
        }
    }
}
