/*
 * Loads the scene named sceneName time seconds after Start; Invoke finds LoadScene by its string
 * name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneAfterGivenTime : MonoBehaviour
{
    public string sceneName;

    public float time;

    private void Start()
    {
        Invoke("LoadScene", time);
    }

    private void LoadScene()
    {
        SceneManager.LoadScene(sceneName);
    }
}
