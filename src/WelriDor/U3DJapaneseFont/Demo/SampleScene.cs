/*
 * Turns the object about its local Y axis at RotateY degrees per second.
 */
using UnityEngine;
namespace WelriDor.U3DJapaneseFont.Demo;
public class SampleScene : MonoBehaviour
{
	public float RotateY = 10f;
	private void Update()
	{
		transform.Rotate(0f, RotateY * Time.deltaTime, 0f);
	}
}
