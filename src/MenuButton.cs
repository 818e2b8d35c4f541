using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A menu button: its overlay glows in while the pointer is over it and fades out when it leaves;
/// a click raises onClickEvent.
/// </summary>
public class MenuButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    [SerializeField] protected Image onHoverOverlay;
    public UnityEvent onClickEvent = new UnityEvent();

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (onHoverOverlay == null) return;
        onHoverOverlay.DOKill();
        onHoverOverlay.DOFade(1, 0.2f);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (onHoverOverlay == null) return;
        onHoverOverlay.DOKill();
        onHoverOverlay.DOFade(0, 0.2f);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        onClickEvent.Invoke();
    }
}
