/*
 * Popup subclass that adds no members; all behaviour comes from Popup.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PopupLogin : Popup
{
}
