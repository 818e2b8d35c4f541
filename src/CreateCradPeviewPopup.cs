/*
 * Holds inspector-assigned sprites, texts and fonts for a card preview. When the component starts,
 * it sizes the name text for the current language.
 */
using TMPro;

using UnityEngine;

public class CreateCradPeviewPopup : MonoBehaviour
{

    public SpriteRenderer backgroundSprite;
    public SpriteRenderer pictureSprite;
    public TextMeshPro nameText;
    public TextMeshPro secondaryNameText;
    public SpriteRenderer attackSprite;
    public TextMeshPro attackText;
    public TextMeshPro manaText;

    public SpriteRenderer defenseSprite;
    public TextMeshPro defenseText;
    public TextMeshPro bottomText;
    public TextMeshPro bottomText_Jp;
    public TextMeshPro bottomText_CryptoNinja;
    
    public TextMeshPro astroboySerieType;

    public GameObject maskingimage;
    public SpriteRenderer BottomBorderSprite;
    public SpriteRenderer BottomSpriteUpper;
    public SpriteRenderer iconBorderSpriteAttack;
    public SpriteRenderer iconBorderSpriteHealth;
    public SpriteRenderer iconBorderSpriteMana;
    public SpriteRenderer iconSpriteAttack;
    public SpriteRenderer iconSpriteHealth;
    public SpriteRenderer iconSpriteMana;
    public SpriteRenderer genesisCardSignImage;
    public SpriteRenderer bottom_Tottori;
    
    public TMP_FontAsset englishFont;
    public TMP_FontAsset japaneseFont;


    /// <summary>
    /// Unity runs Start once per component, so a later language change does not resize the name.
    /// </summary>
    void Start()
    {
        // "en" gives a size of 3.1 and "ja" gives 3.0. Any other language code keeps the font size
        // set in the inspector.
        switch (CustomLocalization.Instance.currentLanguage)
        {
            case "en":
                nameText.fontSize = 3.1f;
                break;
            case "ja":
                nameText.fontSize = 3.0f;
                break;
            default:
                break;
        }
    }
    private void OnEnable()
    {
    }
}
