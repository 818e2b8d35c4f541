/*
 * Lets a deck-builder card be dragged onto a deck placeholder. OnBeginDrag starts a short delayed
 * coroutine that marks the card as dragging and moves it under the main canvas. OnDrag then makes
 * it follow the pointer. OnEndDrag, or Update once no touch or mouse button is held, raycasts at
 * the pointer and hands the card to the scene if the hit collider carries the placeholder tag,
 * then returns the card to its starting parent. While the card's Selected image is enabled, drag
 * handling is skipped and CheckDraggable switches off raycasting on the card's images, switching
 * it back on once Selected is disabled.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class DeckBuilderCard : MonoBehaviour , IDragHandler,IEventSystemHandler, IEndDragHandler, IBeginDragHandler
{
    /// <summary>
    /// Receives AddCardToDeck when a drop lands on a placeholder.
    /// </summary>
    [SerializeField]
    public DeckBuilderScene scene;
    public CCGKit.Card card;
    public bool isDragging = false;
    ScrollRect scrollRect;
    /// <summary>
    /// OnBeginDrag starts the drag coroutine only when this is false.
    /// </summary>
    public bool isCardLocked = true;
    /// <summary>
    /// Holds the pending coroutine so a drop can stop it. After a drop it is replaced by a fresh
    /// iterator that is not started.
    /// </summary>
    IEnumerator dragCoroutine;
    public float InitialTouchTimne;
    /// <summary>
    /// Records whether CheckDraggable has already turned off the child raycast targets, so the loop
    /// over the images runs only when Selected changes state.
    /// </summary>
    public bool rayCastDisabled = false;
    /// <summary>
    /// Captured once in Start. Every drop puts the card back under this parent.
    /// </summary>
    Transform parent;
    /// <summary>
    /// Reset by WaitForCardDragging just before the card is moved to the canvas, and passed to
    /// AddCardToDeck.
    /// </summary>
    Transform previousParent;
    _CardViewImage _cardViewImage;

    #region Unity CallBacks
    void Awake()
    {
        _cardViewImage = gameObject.GetComponent<_CardViewImage>();
    }
    void Start()
    {
        parent = transform.parent;
        previousParent = transform.parent;

    }
    private void Update()
    {
        // Finishes a drop the same way OnEndDrag does when dragging is set but no touch or mouse
        // button remains held. Unlike OnEndDrag, it plays no sound and keeps the current scale.
        if (!_cardViewImage.Selected.enabled)
        {
            if (isDragging)
            {
                if (Input.touchCount <= 0)
                {
                    if (!Input.GetMouseButton(0))
                    {
                        if (dragCoroutine != null)
                        {
                            StopCoroutine(dragCoroutine);
                        }
                        dragCoroutine = WaitForCardDragging();
                        if (isDragging)
                        {
                            isDragging = false;
                            // A zero direction makes this a point test at the pointer position.
                            RaycastHit2D hit = Physics2D.Raycast(Input.mousePosition, Vector2.zero);
                            if (hit.collider != null && hit.collider.CompareTag("_CardPlaceHolderForDeckCards"))
                            {
                                scene.AddCardToDeck(card, gameObject, hit.collider.transform, previousParent);
                              
                            }
                            // The card goes back to its home parent whether or not a placeholder
                            // was hit, and the zero anchoredPosition snaps it to that parent's
                            // anchor.
                            transform.SetParent(parent);

                            GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
                        }
                        isDragging = false;
                    }

                }
            }

        }
        CheckDraggable();
    }
    #endregion


    public void CheckDraggable()
    {
        if(_cardViewImage.Selected.enabled)
        {
            if(!rayCastDisabled)
            {
                // GetComponentsInChildren also returns an Image on the card itself.
                Image[] allChildren = gameObject.transform.GetComponentsInChildren<Image>();
                foreach (var item in allChildren)
                {
                    item.raycastTarget = false;
                }
                rayCastDisabled = true;
            }
           
        }
        if(!_cardViewImage.Selected.enabled)
        {
            if(rayCastDisabled)
            {
                Image[] allChildren = gameObject.transform.GetComponentsInChildren<Image>();
                foreach (var item in allChildren)
                {
                    item.raycastTarget = true;
                }
                rayCastDisabled = false;
            }
            
        }
    }
  

    public void ResetToInitialPosition()
    {
        GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
    }
        
  
    /// <summary>
    /// Opens a left-side preview only when no preview is active, and always stamps the current
    /// time.
    /// </summary>
    public void DetactDoubleClick()
    {
        if(!DeckBuilderUIManager.Instance.isPreviewActive)
        {
            DeckBuilderUIManager.Instance.CreateCardPreview(card, DeckBuilderUIManager.Instance.leftPreviewPosition, false);

        }
        InitialTouchTimne = Time.time; 
        
    }


    IEnumerator WaitForCardDragging()
    {
        // If the drag ends within this 0.03 s, OnEndDrag stops the coroutine. isDragging then
        // stays false, so no drop is processed.
        yield return new WaitForSeconds(0.03f);
        isDragging = true;
        initialPos = GetComponent<RectTransform>().anchoredPosition;
        previousParent = transform.parent;
        transform.SetParent( DeckBuilderUIManager.Instance.mainCanvas.transform);
        
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if(!gameObject.GetComponent<_CardViewImage>().Selected.enabled)
        {
            if (!isCardLocked)
            {
                dragCoroutine = WaitForCardDragging();
                StartCoroutine(dragCoroutine);
                
            }
            // Plays on each begin-drag while the card is not selected, even if the card is locked.
            EventManager.OnInvokeCardClickSoundEvent();
        }

    }
    public void OnDrag(PointerEventData eventData)
    {
        if (!gameObject.GetComponent<_CardViewImage>().Selected.enabled)
        {
            if(isDragging)
            {
                if (DeckBuilderUIManager.Instance.currentCardPreview != null)
                    DeckBuilderUIManager.Instance.DestroyCardPreview();

                transform.position = Input.mousePosition;
                var pos = transform.position;
                // The card follows the pointer in screen coordinates and is then given a z of 10.
                pos.z = 10;
                transform.position = pos;
            }
        }

    }



    public void OnEndDrag(PointerEventData eventData)
    {

        if (dragCoroutine !=null)
        {
            StopCoroutine(dragCoroutine);
        }
        dragCoroutine = WaitForCardDragging();
        if (isDragging)
        {
            isDragging = false;
            RaycastHit2D hit = Physics2D.Raycast(Input.mousePosition, Vector2.zero);
            if (hit.collider != null && hit.collider.CompareTag("_CardPlaceHolderForDeckCards"))        
            {
                EventManager.OnInvokeCardDragEndSoundEvent();
                scene.AddCardToDeck(card, gameObject, hit.collider.transform, previousParent);                   
            }
            transform.SetParent(parent);
            print("CHIPAK GAYA" + transform.position);
            // Only this path scales the card to 0.85 after a drop.
            transform.GetComponent<RectTransform>().transform.localScale = Vector3.one * 0.85f;
            transform.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        }
       

    }



}
