using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message popup with one main button and a close button, plus the optional parts some prefabs
/// carry (countdown, build-deck buttons, English/Japanese layouts).
/// </summary>
public class PopupOneButton : Popup
{
    public TextMeshProUGUI headerText;
    public TextMeshProUGUI text;
    public TextMeshProUGUI buttonText;
    public MenuButton button;
    public Button closeButton;
    public TextMeshProUGUI hours, minutes, seconds;
    public GameObject ExclamationMark;
    public GameObject buildDeckButtonsObj;
    public MenuButton buildDeckButton;
    public GameObject popupForEG, popupForJP;
    public MenuButton welranixButtonText;
    public MenuButton jpPopupButton;
}
