using TMPro;

/// <summary>A question popup with two buttons.</summary>
public class PopupTwoButtons : Popup
{
    public TextMeshProUGUI text;
    public TextMeshProUGUI buttonText;
    public TextMeshProUGUI button2Text;
    public MenuButton button;
    public MenuButton button2;
}
