/*
 * Destroys its GameObject after a delay, unless the pointer is over a "popup"-tagged UI element;
 * in that case destruction waits until the pointer leaves. Start launches the delayed coroutine,
 * which sets isCompleted when the wait ends and quits early if the object is hovered.
 * OnPointerExit restarts the coroutine with no delay when isCompleted is set, and stopRoutine lets
 * other code cancel it. Before destruction the object snaps horizontally to x = -225 or 225,
 * depending on isPlayer and isAdditional.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class SelfDestroyAfterSomeTime : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
    [SerializeField]
    public float delay;

    public bool isPlayer;

    public bool isAdditional;

    /// <summary>
    /// Holds the most recently started destroy coroutine so that stopRoutine can stop it.
    /// </summary>
    public Coroutine destroyRoutine;

    private bool isBeingHovered;

    /// <summary>
    /// Set once the wait has run out. OnPointerExit uses it to tell that a destroy was skipped
    /// because of hovering, and clears it before retrying.
    /// </summary>
    private bool isCompleted;

    private void Start()
    {
        destroyRoutine = StartCoroutine(destroyCardBackWithDelay(isDelay: true));
    }

    public void stopRoutine()
    {
        if (destroyRoutine != null)
        {
            StopCoroutine(destroyRoutine);
        }
    }

    public void startRoutine()
    {
        destroyRoutine = StartCoroutine(destroyCardBackWithDelay(isDelay: false));
    }

    public IEnumerator destroyCardBackWithDelay(bool isDelay)
    {
        if (isDelay)
        {
            yield return new WaitForSeconds(delay);
        }
        isCompleted = true;
        if (isBeingHovered)
        {
            yield break;
        }
        if (isPlayer)
        {
            // A duration of 0 makes the tween jump at once. Player cards and additional non-player
            // cards go to x = -225, other cards go to 225, and local y is kept.
            transform.DOLocalMove(new Vector3(-225f, transform.localPosition.y, 0f), 0f);
        }
        else if (!isPlayer && isAdditional)
        {
            transform.DOLocalMove(new Vector3(-225f, transform.localPosition.y, 0f), 0f);
        }
        else if (!isPlayer && !isAdditional)
        {
            transform.DOLocalMove(new Vector3(225f, transform.localPosition.y, 0f), 0f);
        }
        yield return new WaitForSeconds(0f);
        Object.Destroy(gameObject);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // The enter event alone does not count as hovering; a raycast under the mouse must also
        // hit a "popup"-tagged object.
        if (IsPointerOverUIElement())
        {
            isBeingHovered = true;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isBeingHovered = false;
        if (isCompleted)
        {
            isCompleted = false;
            startRoutine();
        }
    }

    public bool IsPointerOverUIElement()
    {
        return IsPointerOverUIElement(GetEventSystemRaycastResults());
    }

    private bool IsPointerOverUIElement(List<RaycastResult> eventSystemRaysastResults)
    {
        for (int i = 0; i < eventSystemRaysastResults.Count; i++)
        {
            RaycastResult raycastResult = eventSystemRaysastResults[i];
            if (raycastResult.gameObject.tag == "popup")
            {
                return true;
            }
        }
        return false;
    }

    private static List<RaycastResult> GetEventSystemRaycastResults()
    {
        PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
        // The check raycasts at Input.mousePosition, not at the position carried by the incoming
        // event data.
        pointerEventData.position = Input.mousePosition;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointerEventData, results);
        return results;
    }
}
