/*
 * Turns the object about its local up axis by rotationSpeed degrees each second.
 */
using UnityEngine;
namespace DanielLochner.Assets.SimpleScrollSnap;
public class Rotator : MonoBehaviour
{
	[SerializeField]
	private float rotationSpeed;
	private void Update()
	{
		transform.Rotate(Vector3.up, rotationSpeed * Time.deltaTime);
	}
}
