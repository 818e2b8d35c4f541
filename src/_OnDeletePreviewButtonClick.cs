/*
 * On a mouse click, this raises the next-button event and then destroys the card preview of the
 * parent CardPreviewUIManager.
 */
using UnityEngine;

public class _OnDeletePreviewButtonClick : MonoBehaviour
{ 
    public void OnMouseDown()
    {
        EventManager.OnInvokeNextButtonClickEvent();
        gameObject.GetComponentInParent<CardPreviewUIManager>().DestroyCardPreview();
    }
}
