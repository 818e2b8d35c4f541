/*
 * Popup that adds only a reference to a TextMeshPro UI text.
 */
using UnityEngine;
using TMPro;
public class PopupLoading : Popup
{
    public TextMeshProUGUI text;
}
