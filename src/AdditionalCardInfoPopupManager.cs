/*
 * Fills in a card's detail popup and picks a font for the card name from the device language.
 * PopulateInfo shows the name as given and looks up the body, strength and weakness strings
 * through CustomLocalization. It then assigns the element, strength and weakness sprites and
 * finally raises the popup sound event. Start runs once and changes only the name font.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class AdditionalCardInfoPopupManager : MonoBehaviour
{
    public TextMeshProUGUI nameText, bodyText, strengthText, weaknessText;
    public Image cardElementIcon, strengthIcon, weaknessIcon;

    public TMP_FontAsset englishFont, japaneseFont;

    /// <summary>
    /// The weakness text and sprite come before the strength ones in this parameter list.
    /// </summary>
    public void PopulateInfo(string name, Sprite cardElementImage, string body, string _weakness, Sprite weaknessImage, string _strength, Sprite strengthImage, bool changeBodyTextColor = false)
    {
        nameText.text = name;
        bodyText.text = CustomLocalization.Instance.GetText(body);
        strengthText.text = CustomLocalization.Instance.GetText(_strength);
        weaknessText.text = CustomLocalization.Instance.GetText(_weakness);

        weaknessIcon.sprite = weaknessImage;
        strengthIcon.sprite = strengthImage;
        cardElementIcon.sprite = cardElementImage;

        EventManager.OnInvokeCardInfoPopupSound();
    }

    private void Start()
    {
        // Languages other than English and Japanese match no case, so the name keeps the font set
        // in the inspector.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.English:
                nameText.font = englishFont;
                break;
            case SystemLanguage.Japanese:
                nameText.font = japaneseFont;
                break;
        }
    }
}
