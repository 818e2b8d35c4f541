using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One deck builder filter toggle: an element toggle passes the cards of its element, a class toggle
/// those of its class, a support toggle the non-creature cards.
/// </summary>
public class ToggleOptions : MonoBehaviour
{
    public Toggle toggle;
    public ToogleType filterToggleType;
    public Element element;
    public CardClass cardClass;
}
