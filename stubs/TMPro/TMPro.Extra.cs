// Stand-in for the rest of TextMesh Pro that the game uses (TMP_InputField, TMP_Dropdown,
// TMP_FontAsset, TMP_InputValidator, the text style members and enums): state holders that fire
// their events; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextOverflowModes { Overflow = 0, Ellipsis = 1 }
    public enum TextAlignmentOptions { TopLeft = 257, MidlineLeft = 4097, Midline = 4098 }
    public enum VerticalAlignmentOptions { Top = 256, Middle = 512 }
    [Flags] public enum FontStyles { Normal = 0, UpperCase = 16 }

    public partial class TMP_FontAsset : ScriptableObject
    {
        public Material material { get; set; } = new Material();
    }

    public partial class TMP_Text
    {
        TMP_FontAsset fontAsset;
        public TMP_FontAsset font { get => fontAsset; set { fontAsset = value; if (value != null) fontSharedMaterial = value.material; } }
        public Material fontSharedMaterial { get; set; } = new Material();
        public TextOverflowModes overflowMode { get; set; }
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public VerticalAlignmentOptions verticalAlignment { get; set; } = VerticalAlignmentOptions.Top;
        public FontStyles fontStyle { get; set; }
        public float fontSizeMax { get; set; } = 72f;
    }

    /// <summary>Decides each typed character: it edits `text` and `pos` itself and returns the character taken, or 0.</summary>
    public abstract partial class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }

    public partial class TMP_InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SelectionEvent : UnityEvent<string> { }

        string current = "";
        int caret;
        RectTransform viewport;
        TMP_Text shown;
        Graphic placeholderGraphic;

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public SelectionEvent onSelect { get; set; } = new SelectionEvent();
        /// <summary>0: no limit.</summary>
        public int characterLimit { get; set; }
        public bool readOnly { get; set; }
        public bool isFocused { get; private set; }

        // The parts a default TMP input field holds ("Text Area" with "Placeholder" and "Text"),
        // made when first asked for unless the host has set them as the scene would.
        public RectTransform textViewport { get => viewport ??= Part("Text Area", transform).GetComponent<RectTransform>(); set => viewport = value; }
        public TMP_Text textComponent { get => shown ??= Part("Text", textViewport).AddComponent<TextMeshProUGUI>(); set => shown = value; }
        public Graphic placeholder { get => placeholderGraphic ??= Part("Placeholder", textViewport).AddComponent<TextMeshProUGUI>(); set => placeholderGraphic = value; }
        static GameObject Part(string name, Transform parent)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go;
        }

        /// <summary>Cut to characterLimit and shown in the text component; onValueChanged is raised when it changes.</summary>
        public string text
        {
            get => current;
            set
            {
                string v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == current) return;
                current = v;
                caret = Math.Min(caret, v.Length);
                textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }
        public int caretPosition { get => caret; set => caret = Mathf.Clamp(value, 0, current.Length); }
        public void MoveTextStart(bool shift) => caret = 0;

        /// <summary>Focuses the field; onSelect is raised as when the user clicks into it.</summary>
        public void ActivateInputField()
        {
            if (isFocused) return;
            isFocused = true;
            onSelect.Invoke(current);
        }
        public override void Select() => ActivateInputField();
        /// <summary>Ends the edit as the user leaving the field does: onEndEdit is raised.</summary>
        public void DeactivateInputField()
        {
            if (!isFocused) return;
            isFocused = false;
            onEndEdit.Invoke(current);
        }
    }

    public partial class TMP_Dropdown : Selectable
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        [Serializable] public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
        }

        int current;
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        /// <summary>Show opens the list; nothing draws, the state is recorded.</summary>
        public bool IsExpanded { get; private set; }
        public void Show() => IsExpanded = true;
        /// <summary>With a placeholder the dropdown may show no choice (-1).</summary>
        public Graphic placeholder { get; set; }
        /// <summary>Kept within the options (-1 allowed with a placeholder), onValueChanged raised on a change.</summary>
        public int value
        {
            get => current;
            set
            {
                int v = Mathf.Clamp(value, placeholder != null ? -1 : 0, options.Count - 1);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
