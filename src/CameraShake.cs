/*
 * Shakes this object's position horizontally for 0.2 seconds, but only when the target passed to
 * cameraShakem has a BoardCreature component.
 */
using DG.Tweening;

using UnityEngine;


public class CameraShake : MonoBehaviour
{
	public DemoHumanPlayer DemoHumanPlayer;

	public bool canIPlayAnimation = true;

	public bool isAnimationPlaying;

	public void cameraShakem (GameObject target)
	{
		if (target.GetComponent<BoardCreature> () != null) {
			NewShake ();
		}
	}

	private void NewShake ()
	{
		transform.DOShakePosition (0.2f, new Vector3 (0.55f, 0, 0), 30, 90, false, true);
	}
}
