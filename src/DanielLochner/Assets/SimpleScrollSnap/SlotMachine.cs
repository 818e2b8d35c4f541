/*
 * Spin adds a random upward velocity between 2500 and 4999 to every listed scroll snap.
 */
using UnityEngine;
namespace DanielLochner.Assets.SimpleScrollSnap;
public class SlotMachine : MonoBehaviour
{
	[SerializeField]
	private SimpleScrollSnap[] slots;
	public void Spin()
	{
		foreach (SimpleScrollSnap slot in slots)
		{
			slot.Velocity += Random.Range(2500, 5000) * Vector2.up;
		}
	}
}
