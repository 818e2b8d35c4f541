/*
 * Switches a deck-name TMP_InputField between a locked display and editing. OnStartEditDeckName
 * starts a coroutine that tells EditInputField to begin editing at the end of the frame. It then
 * unlocks and focuses the field, and turns off the save button and its image's raycasts.
 * OnEndEditDeckName notifies DeckBuilderScene, saves, and reverses each of those steps.
 * SetCaretTransform stretches the caret over the text area and moves the caret index to the end of
 * the text.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EditDeckName : MonoBehaviour
{
    public EditInputField editInputField;
    public TMP_InputField InputField;

    public Button editSaveDeckNameButton;
    public Image editSaveDeckNameImage;
    public GameObject textArea;
    public RectTransform carert;

    private void Start()
    {
        InputField.interactable = false;
    }

    public void OnStartEditDeckName()
    {
        StartCoroutine(EditDeckText());
    }

    public IEnumerator EditDeckText()
    {
        yield return new WaitForEndOfFrame();
        editInputField.TextReadOnly(true);
        editInputField.EditDeckName(); 
        InputField.interactable = true;
        editSaveDeckNameImage.raycastTarget = false;
        InputField.ActivateInputField();
        editSaveDeckNameButton.interactable = false;
    }

    public void OnEndEditDeckName()
    {
        DeckBuilderScene.Singleton.OnDeckNameInputFieldEndedEdit();
        editInputField.TextReadOnly(false);
        editInputField.SaveDeckName();
        // The caret is found by its object name "Caret" and moved back to its local origin.
        GameObject.Find("Caret").GetComponent<RectTransform>().transform.localPosition = Vector3.zero;
        InputField.interactable = false;
        editSaveDeckNameImage.raycastTarget = true;
        editSaveDeckNameButton.interactable = true;
    }

    public void Update()
    {
    }

    public void SetCaretTransform()
    {
        // Only the first call searches the scene; later calls reuse the cached caret.
        if (carert == null)
        {
            carert = GameObject.Find("Caret").GetComponent<RectTransform>();
        }

        if (carert != null)
        {
            carert.anchoredPosition = this.textArea.GetComponent<RectTransform>().position;
            carert.anchorMin = new Vector2(0, 0);
            carert.anchorMax = new Vector2(1, 1);
            carert.pivot = new Vector2(0.5f, 0.5f);
            carert.sizeDelta = this.textArea.GetComponent<RectTransform>().rect.size;
            carert.offsetMax = new Vector2(0, 0);
            carert.offsetMin = new Vector2(0, 0);
            carert.transform.SetParent(this.textArea.transform);
            InputField.caretPosition = InputField.text.Length;
        }
    }
}
