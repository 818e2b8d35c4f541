/*
 * Restores the saved window size and full-screen flag from PlayerPrefs when the object wakes, and
 * saves the current ones when the application quits. Start keeps one persistent instance by
 * destroying the object of any earlier one.
 */
using UnityEngine;

public class AspectRatioController : MonoBehaviour
{

  public static AspectRatioController Instance;

  private void Awake()
  {
    if (PlayerPrefs.HasKey("ScreenWidth"))
    {
      // A missing FullScreen key reads as 0, so windowed mode is used when only the size was
      // saved.
      if (PlayerPrefs.GetInt("FullScreen") == 0)
      {
        Screen.SetResolution(PlayerPrefs.GetInt("ScreenWidth"), PlayerPrefs.GetInt("ScreenHeight"), false, 0);
      }
      else
      {
        Screen.SetResolution(PlayerPrefs.GetInt("ScreenWidth"), PlayerPrefs.GetInt("ScreenHeight"), true, 0);
      }
    }

  }

  private void Start()
  {
    if (Instance != null)
    {
      Destroy(Instance.gameObject);
      Instance = this;

    }
    else
    {
      Instance = this;
    }
    DontDestroyOnLoad(gameObject);
  }

  private void OnApplicationQuit()
  {
    PlayerPrefs.SetInt("ScreenHeight", Screen.height);
    PlayerPrefs.SetInt("ScreenWidth", Screen.width);

    if (Screen.fullScreen)
    {
      PlayerPrefs.SetInt("FullScreen", 1);
    }
    else
    {
      PlayerPrefs.SetInt("FullScreen", 0);
    }
  }

}
