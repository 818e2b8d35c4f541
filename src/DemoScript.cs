/*
 * Button hook that calls Initiate.Fade with the configured scene name, loadToColor and a fixed 1f
 * value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DemoScript : MonoBehaviour
{
	public string scene;
    public Color loadToColor = Color.white;

    public void GoFade() {
        Initiate.Fade(scene, loadToColor, 1f);
    }
}
