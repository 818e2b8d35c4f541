/*
 * Serializable property bundles that tie UI elements to a glow look and a normal look.
 * Btnproperties swaps an Image between glowSprite and NormalSprite. Its subclasses add only a
 * reference to the button, menu button, selectable or dropdown being styled. Txtproperties holds
 * glow and normal fonts for both legacy Text and TextMeshPro, and its subclasses pair those fonts
 * with a text, toggle or button object.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[System.Serializable]
public class textproperties : Txtproperties
{
    public Text textObject;
}

[System.Serializable]
public class Tmpproperties : Txtproperties
{
    public TextMeshProUGUI textObject;
}

[System.Serializable]
public class Toggleproperties : Txtproperties
{
    public UnityEngine.UI.Toggle togleObject;
    public TextMeshProUGUI textObject;
}

[System.Serializable]
public class EditInputfieldproperties : Txtproperties
{
    public UnityEngine.UI.Button ButtonObject;
    public TextMeshProUGUI textObject;
}

[System.Serializable]
public class MenuButtonproperties : Btnproperties
{
    public MenuButton MenuButtonObject;
}
[System.Serializable]
public class SelectableButtonproperties : Btnproperties
{
    public Selectable SelectableObject;
}
[System.Serializable]
public class DropdownButtonproperties : Btnproperties
{
    public TMP_Dropdown SelectableObject;
}

[System.Serializable]
public class Buttonproperties : Btnproperties
{
    public Button ButtonObject;
}

[System.Serializable]
public class Btnproperties
{
    public Image image;
    public Sprite glowSprite;
    public Sprite NormalSprite;

    /// <summary>
    /// image must be assigned before either method is called, and apply_normal puts NormalSprite
    /// back after a glow.
    /// </summary>
    public void apply_glow() {
        this.image.sprite = glowSprite;
    }

    public void apply_normal() {
        this.image.sprite = NormalSprite;
    }
}

[System.Serializable]
public class Txtproperties
{
    public bool oveerideFont;
    public TMP_FontAsset glowFontTmp;
    public TMP_FontAsset NormalTmp;
    public Font glowFont;
    public Font Normal;
}
