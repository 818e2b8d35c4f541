/*
 * Keeps one league option highlighted in a casual matching menu. Hovering toggles a given object,
 * and a click deactivates every listed selected image, activates the clicked one and stores its
 * list index in SelectedLeague. At Start, the player's current league name from LeagueManager
 * picks the initial option.
 */
using System.Collections.Generic;
using UnityEngine;

public class casualMatchingOptionsUIController : MonoBehaviour
{

  public Sprite NormalImage, SelectedImage;
  public List<GameObject> allButtonSelectedImages;
  public int SelectedLeague;
  int leagueIndexNumberFromServer;

  public void HoverEffectOn(GameObject Button)
  {
    Button.SetActive(true);
  }
  public void HoverEffectOff(GameObject Button)
  {
    Button.SetActive(false);
  }
  public void ButtonClick(GameObject ButtonImage)
  {
    for (int i = 0; i < allButtonSelectedImages.Count; i++)
    {
      allButtonSelectedImages[i].SetActive(false);
    }
    ButtonImage.SetActive(true);
    // IndexOf returns -1 when the clicked object is not in the list.
    SelectedLeague = allButtonSelectedImages.IndexOf(ButtonImage);
  }

  void Start()
  {
    CheckLeagueAndSelectCorrectOption();

  }

  public void CheckLeagueAndSelectCorrectOption()
  {
    // The checks are separate ifs and case-sensitive, so if several substrings match, the last one
    // wins. A name matching none leaves the field at its default 0, which selects the first
    // option.
    if (LeagueManager.Instance.playerLeagueData.currentLeague.name.ToString().Contains("Trail"))
    {
      leagueIndexNumberFromServer = 0;
    }
    if (LeagueManager.Instance.playerLeagueData.currentLeague.name.ToString().Contains("Bron"))
    {
      leagueIndexNumberFromServer = 1;
    }
    if (LeagueManager.Instance.playerLeagueData.currentLeague.name.ToString().Contains("Silv"))
    {
      leagueIndexNumberFromServer = 2;
    }
    if (LeagueManager.Instance.playerLeagueData.currentLeague.name.ToString().Contains("Gold"))
    {
      leagueIndexNumberFromServer = 3;
    }
    if (LeagueManager.Instance.playerLeagueData.currentLeague.name.ToString().Contains("Plat"))
    {
      leagueIndexNumberFromServer = 4;
    }
    if (LeagueManager.Instance.playerLeagueData.currentLeague.name.ToString().Contains("Elite"))
    {
      leagueIndexNumberFromServer = 5;
    }


    // The list must hold at least six images in this league order for every index up to 5 to
    // exist.
    ButtonClick(allButtonSelectedImages[leagueIndexNumberFromServer]);
  }
}
