/*
 * Each Expand call flips a flag and sends it to the attached Animator.
 */
using UnityEngine;
namespace DanielLochner.Assets.SimpleScrollSnap;
public class ExpandInformation : MonoBehaviour
{
	private bool expanded;
	public void Expand()
	{
		expanded = !expanded;
		GetComponent<Animator>().SetBool("expanded", expanded);
	}
}
