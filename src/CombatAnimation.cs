/*
 * Moves an attacking card onto its target and back with DOTween, running a hit callback on contact
 * and a completion callback after the return. For the whole trip the attacker's SortingGroup order
 * is set to 1, and it is restored once the card is back. The player variant has no motion and runs
 * both callbacks at once, hit first.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Rendering;
using System;
public static class CombatAnimation
{
    // Fight animation that works with GameObjects (cards)
    public static void PlayFightAnimation(GameObject source, GameObject target, float shakeStrength, Action onHitCallback, Action onCompleteCallback = null)
    {
        // The starting position is captured before any tween so the return move can go back to it.
        Vector3 originalPosition = source.transform.position;

        SortingGroup sourceSortingGroup = source.GetComponent<SortingGroup>();
        int originalSortingOrder = sourceSortingGroup.sortingOrder;
        // Setting the order to 1 draws the attacker above cards with a lower order while it
        // travels.
        sourceSortingGroup.sortingOrder = 1;


        if (source != null && target != null)
        {
            // A 0.35 second InQuad move speeds up into the target, and the contact logic runs only
            // when it arrives.
            source.transform.DOMove(target.transform.position, 0.35f)
                .SetEase(Ease.InQuad)
                .OnComplete(() =>
                {
                    // Only targets with an Image component get the color sequence.
                    if (target.GetComponent<Image>() != null)
                    {
                        DOTween.Sequence()
                            .Append(target.GetComponent<Image>().DOColor(Color.white, 0.25f))
                            .Append(target.GetComponent<Image>().DOColor(Color.white, 0.25f)).Play();
                    }

                    // The hit callback fires at contact, before the return move starts.
                    if (onHitCallback != null)
                    {
                        onHitCallback();
                    }
                    // The attacker goes back to its place and drawing order, then the fight is over.
                    source.transform.DOMove(originalPosition, 0.35f).OnComplete(() =>
                    {
                        sourceSortingGroup.sortingOrder = originalSortingOrder;
                        onCompleteCallback?.Invoke();
                    });
                });


        }
    }

    // Player fight animation
    public static void PlayPlayerFightAnimation(
        GameObject source,
        GameObject target,
        float shakeStrength,
        Action onHitCallback,
        Action onCompleteCallback = null
    )
    {
        // The player variant has no motion; the hit and completion callbacks run at once.
        if (onHitCallback != null)
        {
            onHitCallback();
        }
        onCompleteCallback?.Invoke();
    }
}
