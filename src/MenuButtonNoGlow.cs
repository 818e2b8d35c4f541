/*
 * Menu button without a hover glow: pointer enter and exit only stop any tweens running on the
 * overlay image, and a click invokes the UnityEvent assigned in the Inspector.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class MenuButtonNoGlow : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    [SerializeField] protected Image onHoverOverlay;
    public UnityEvent onClickEvent;
    public void OnPointerEnter(PointerEventData eventData)
    {
        onHoverOverlay.DOKill();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
  
        onHoverOverlay.DOKill();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        onClickEvent.Invoke();
    }

}
