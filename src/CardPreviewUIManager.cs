/*
 * Fills a card preview panel from plain values. SetAllText writes the localized names, the stats
 * and the bottom texts, picks a bottom layout by series and tints one text by element. SetAllImage
 * assigns the artwork and icon sprites and hides any part whose sprite is null. The scene's
 * Advanced_InputNavigator is disabled when the panel is enabled and re-enabled in OnDestroy, and
 * closing the panel is passed on to DeckBuilderUIManager.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class CardPreviewUIManager : MonoBehaviour
{
    public TextMeshProUGUI cardNameTextInPreview, cardNameTextOnCard, cardSecondaryNameTextOnCard, cardClassTextInPreview, cardElementTextInPreview, cardBodyTextInPreview;
    public TextMeshProUGUI cardAttack, cardDefence, cardAttack1, cardDefence1, cardCost, bottomText, bottomText_Jp, cardTopText, cardTopTextJP, cryptoNinjaBottomTxt;
    public TextMeshProUGUI astroboySerieType;
    protected Advanced_InputNavigator basenavi;
    public Image creatureImage, creatureBackground, BottomBorderSprite, iconBorderSpriteMana, iconBorderSpriteAttack, iconBorderSpriteHealth, iconSpriteMana, iconSpriteAttack, iconSpriteHealth, bottom_Tottori, cryptoNinjaBottomImg, genesisCardSignImage;
    /// <summary>
    /// Caches the navigator found in the scene so OnDestroy re-enables that same instance.
    /// </summary>
    private void OnEnable()
    {
        basenavi = FindObjectOfType<Advanced_InputNavigator>();
        basenavi.enabled = false;
    }
    void Start()
    {

    }
    /// <summary>
    /// Names, element and body text are used as CustomLocalization lookup keys, while class and the
    /// main bottom text are shown as given; attack and defence are each written to two labels.
    /// </summary>
    public void SetAllText(string cardName, string cardSecondaryName, string cardClass, string cardElement, string cardBody, int attack, int defence, int cost,
                         string cardBottomText, string cardBottomText_Jp, string cardSeries, string SerieType = "TOTTORI")
    {
        cardNameTextInPreview.text = CustomLocalization.Instance.GetText(cardName);
        cardNameTextOnCard.text = CustomLocalization.Instance.GetText(cardName);
        cardClassTextInPreview.text = cardClass;
        cardElementTextInPreview.text = CustomLocalization.Instance.GetText(cardElement);
        cardBodyTextInPreview.text = CustomLocalization.Instance.GetText(cardBody);
        cardAttack.text = attack.ToString();
        cardDefence.text = defence.ToString();
        cardAttack1.text = attack.ToString();
        cardDefence1.text = defence.ToString();
        cardCost.text = cost.ToString();
        bottomText.text = cardBottomText;
        astroboySerieType.text = SerieType;
        // The bottom layout is first reset to its default (size 25, centred, second bottom label
        // and extra image hidden) so a panel reused for another card does not keep the previous
        // series' layout.
        cryptoNinjaBottomImg.gameObject.SetActive(false);
        bottomText.fontSize = 25;
        bottomText.alignment = TextAlignmentOptions.Midline;
        bottomText_Jp.gameObject.SetActive(false);
        // Contains matches any series name that includes the word, whereas the next branch needs
        // the whole name to match exactly.
        if (cardSeries.Contains("Astroboy"))
        {
            bottomText.alignment = TextAlignmentOptions.MidlineLeft;
            bottomText.fontSize = 23;
            bottomText_Jp.gameObject.SetActive(true);
        }
        else if (cardSeries == "CryptoNinja")
        {
            cryptoNinjaBottomTxt.text = cardBottomText_Jp;
            cryptoNinjaBottomImg.gameObject.SetActive(true);
        }
        bottomText_Jp.text = cardBottomText_Jp;
        cardTopText.text = CustomLocalization.Instance.GetText(cardBottomText);
        cardTopTextJP.text = cardBottomText_Jp;
        // The first child of the bottom image holds the text tinted per element; an element
        // outside the five listed keeps its current colour.
        var tottoriText = bottom_Tottori.gameObject.transform.GetChild(0).GetComponent<TMPro.TMP_Text>();
        if (cardElement.Equals("Fire"))
        {
            tottoriText.color = new Color(1, 0.258f, 0.568f, 1);
        }
        else if (cardElement.Equals("Water"))
        {
            tottoriText.color = new Color(0.65f, 0.788f, 1, 1);
        }
        else if (cardElement.Equals("Tree"))
        {
            tottoriText.color = new Color(0.011f, 0.878f, 0.047f, 1);
        }
        else if (cardElement.Equals("Earth"))
        {
            tottoriText.color = new Color(0.878f, 0.533f, 0.011f, 1);
        }
        else if (cardElement.Equals("Metal"))
        {
            tottoriText.color = new Color(1, 0.901f, 0, 1);
        }
        // The raw cardName is compared with a localized string; on a match only the preview
        // heading is replaced, and the on-card name keeps the text set above.
        if (cardName == CustomLocalization.Instance.GetText("HAYATA"))
        {
            cardNameTextInPreview.text = CustomLocalization.Instance.GetText("HAYATA PROTO SUIT");
        }
        if (!string.IsNullOrEmpty(cardSecondaryName))
        {
            // Each space becomes a line break before the lookup, so a two-word name is looked up
            // and shown as two lines; repeated spaces give empty lines.
            string[] nameParts = cardSecondaryName.Split(" ");
            string secondaryName = nameParts[0];
            for (int index = 1; index < nameParts.Length; index++)
            {
                secondaryName += "\n"  + nameParts[index];
            }

            cardSecondaryNameTextOnCard.text = CustomLocalization.Instance.GetText(secondaryName);
            cardSecondaryNameTextOnCard.gameObject.SetActive(true);
        }
        else
        {
            cardSecondaryNameTextOnCard.gameObject.SetActive(false);
        }
        StartCoroutine(ChangeTextSize());
    }
    /// <summary>
    /// Waits 0.01 seconds before reading the name's width; a width above 239, for example 250, caps
    /// fontSizeMax at 21.
    /// </summary>
    IEnumerator ChangeTextSize() 
    {
        yield return new WaitForSeconds(0.01f);
        if (cardNameTextOnCard.transform.GetComponent<RectTransform>().sizeDelta.x > 239)
        {
            cardNameTextOnCard.fontSizeMax = 21;
        }
    }
    /// <summary>
    /// The icon images always get their sprites; a null iconSprite hides all three border images,
    /// and a null bottomSprite hides the bottom image together with its tinted child text.
    /// </summary>
    public void SetAllImage(Sprite creatureImg, Sprite creatureBackground, Sprite BottomBorder, Sprite iconSprite, Sprite bottomSprite, Sprite attackIcon, Sprite HealthIcon, Sprite manaIcon)
    {
        creatureImage.sprite = creatureImg;
        this.creatureBackground.sprite = creatureBackground;
        BottomBorderSprite.sprite = BottomBorder;
        iconSpriteMana.sprite = manaIcon;
        iconSpriteAttack.sprite = attackIcon;
        iconSpriteHealth.sprite = HealthIcon;
        if (iconSprite != null)
        {
            iconBorderSpriteMana.sprite = iconSprite;
            iconBorderSpriteHealth.sprite = iconSprite;
            iconBorderSpriteAttack.sprite = iconSprite;
        }
        else
        {
            iconBorderSpriteMana.gameObject.SetActive(false);
            iconBorderSpriteAttack.gameObject.SetActive(false);
            iconBorderSpriteHealth.gameObject.SetActive(false);
        }

        if (bottomSprite != null)
        {
            bottom_Tottori.sprite = bottomSprite;
            bottom_Tottori.gameObject.SetActive(true);
        }
        else
        {
            bottom_Tottori.gameObject.SetActive(false);
        }
    }
    private void OnDestroy()
    {
        basenavi.enabled = true;
    }
    /// <summary>
    /// If the DeckBuilderUIManager call destroys this object, OnDestroy turns the navigator back
    /// on.
    /// </summary>
    public void DestroyCardPreview()
    {
        DeckBuilderUIManager.Instance.DestroyCardPreview();
    }
}
