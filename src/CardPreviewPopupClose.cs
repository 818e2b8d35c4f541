/*
 * Closes a card preview popup by shrinking and flipping the card toward the popup's parent over
 * 0.5 seconds. The parent is destroyed 0.51 seconds after a 0.15-second delay, once the tweens
 * have finished.
 */
using System.Collections;

using DG.Tweening;

using UnityEngine;


public class CardPreviewPopupClose : MonoBehaviour
{
	public GameObject previewCard;

	private void OnMouseDown ()
	{
		FindObjectOfType<DemoHumanPlayer>().DestroyCardPreview ();
	}

	public void OnClickPreviewScreen ()
	{
		previewCard.transform.DOScale(Vector3.zero, 0.5f);
		previewCard.transform.DOLocalRotate(new Vector3 (0, 180, 0), 0.5f);
		previewCard.transform.DOMove(new Vector3(transform.parent.transform.position.x, transform.parent.transform.position.y, 0), 0.5f);
		StartCoroutine (ChangeTurn ());

		if (FindObjectOfType<DemoHumanPlayer>() != null) {
			FindObjectOfType<DemoHumanPlayer>().DestroyCardPreview ();
		}
	}

	IEnumerator ChangeTurn ()
	{
		// The preview flag clears 0.15 seconds after the click, and the parent object is destroyed
		// 0.66 seconds after it.
		yield return new WaitForSeconds (0.15f);
		VfxHandlerScript.Instance.isPreviewPopupActive = false;
		Destroy (transform.parent.gameObject, 0.51f);
	}
}
