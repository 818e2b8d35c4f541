/*
 * Keeps one current index into NavigatableObjects and moves it on the arrow, Tab and Return keys
 * that Update reads each frame. Every move goes through Select, which wraps the index into range
 * and restyles every element, so only the current one glows. OnEnable reapplies the stored index,
 * so a panel shown again resumes at the element it had. Return calls the current element's click,
 * select, show or toggle action, chosen by its Type.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keyboard navigation over a list of UI elements: Down/Right/Tab go to the next, Up/Left to the
/// previous (both wrap around), Return presses the current one. The current element glows, the
/// others show their normal look.
/// </summary>
public class Advanced_InputNavigator : MonoBehaviour
{
    public List<Navigatable> NavigatableObjects = new List<Navigatable>();
    public int currentIndex;

    void OnEnable() => Select(currentIndex);

    void Update()
    {
        // With an empty list no key does anything; without this check, Press would index into an
        // empty list.
        if (NavigatableObjects.Count == 0) return;
        // Forward passes currentIndex + 1, but backward passes currentIndex unchanged, because
        // PrevIndex subtracts the one itself.
        if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.Tab))
            NextIndex(currentIndex + 1);
        else if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.LeftArrow))
            PrevIndex(currentIndex);
        else if (Input.GetKeyDown(KeyCode.Return))
            Press(NavigatableObjects[currentIndex]);
    }

    /// <summary>Moves to the element at index.</summary>
    public void NextIndex(int index) => Select(index);

    /// <summary>Moves to the element before index.</summary>
    public void PrevIndex(int index) => Select(index - 1);

    /// <summary>Back to the first element.</summary>
    public void reset() => Select(0);

    void Select(int index)
    {
        int count = NavigatableObjects.Count;
        // The double modulo also wraps negative indexes: with 4 elements, -1 gives (-1 % 4 + 4) %
        // 4 = 3, and 4 gives 0. An empty list keeps the index at 0.
        currentIndex = count == 0 ? 0 : (index % count + count) % count;
        for (int i = 0; i < count; i++) Glow(NavigatableObjects[i], i == currentIndex);
    }

    static void Glow(Navigatable n, bool on)
    {
        Btnproperties b = n.Type switch
        {
            Navigatable.objecttype.Button => n.Buttonobject,
            Navigatable.objecttype.MenuButton => n.MenuButtonobject,
            Navigatable.objecttype.Selectable => n.Selectableobject,
            Navigatable.objecttype.Dropdown => n.Dropdownobject,
            _ => null
        };
        // An element whose properties or image are missing keeps its look; for the other types, b
        // is null.
        if (b != null && b.image != null) { if (on) b.apply_glow(); else b.apply_normal(); }
        Txtproperties font = n.Type == Navigatable.objecttype.Toggle ? n.Toggleobject
            : n.Type == Navigatable.objecttype.EditInputField ? n.EditInputfieldobject : null;
        TMPro.TMP_Text text = n.Type == Navigatable.objecttype.Toggle ? n.Toggleobject?.textObject : n.EditInputfieldobject?.textObject;
        // The font is swapped only for Toggle and EditInputField elements that set oveerideFont;
        // all others keep their font.
        if (font != null && font.oveerideFont && text != null) text.font = on ? font.glowFontTmp : font.NormalTmp;
    }

    static void Press(Navigatable n)
    {
        switch (n.Type)
        {
            case Navigatable.objecttype.Button: n.Buttonobject.ButtonObject.onClick.Invoke(); break;
            case Navigatable.objecttype.MenuButton: n.MenuButtonobject.MenuButtonObject.onClickEvent.Invoke(); break;
            case Navigatable.objecttype.Selectable: n.Selectableobject.SelectableObject.Select(); break;
            case Navigatable.objecttype.Dropdown: n.Dropdownobject.SelectableObject.Show(); break;
            case Navigatable.objecttype.Toggle: n.Toggleobject.togleObject.isOn = !n.Toggleobject.togleObject.isOn; break;
            case Navigatable.objecttype.EditInputField: n.EditInputfieldobject.ButtonObject.onClick.Invoke(); break;
        }
    }
}
