// Stand-in for the "Initiate" scene-fade helper (global namespace): Initiate.Fade covers the
// screen with a full-screen image of the given colour that fades in, loads the scene, then fades
// out and removes itself. Each half lasts 1 / multiplier seconds of simulated time; a call made
// while a fade is running is ignored.
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Initiate
{
    static GameObject fader;

    public static void Fade(string scene, Color color, float multiplier)
    {
        if (fader != null) return;
        fader = new GameObject("Fader");
        Object.DontDestroyOnLoad(fader);
        Image image = fader.AddComponent<Image>();
        image.color = new Color(color.r, color.g, color.b, 0f);
        image.raycastTarget = true;
        fader.AddComponent<Fader>().Run(scene, image, multiplier > 0 ? 1f / multiplier : 0f);
    }

    sealed class Fader : MonoBehaviour
    {
        public void Run(string scene, Image image, float seconds) => StartCoroutine(FadeAndLoad(scene, image, seconds));

        IEnumerator FadeAndLoad(string scene, Image image, float seconds)
        {
            yield return Alpha(image, 0f, 1f, seconds);
            AsyncOperation load = SceneManager.LoadSceneAsync(scene);
            yield return load;
            yield return Alpha(image, 1f, 0f, seconds);
            Destroy(gameObject);
        }

        static IEnumerator Alpha(Image image, float from, float to, float seconds)
        {
            for (float t = 0; t < seconds; t += Time.deltaTime)
            {
                SetAlpha(image, Mathf.Lerp(from, to, t / seconds));
                yield return null;
            }
            SetAlpha(image, to);
        }

        static void SetAlpha(Image image, float alpha)
        {
            Color c = image.color;
            c.a = alpha;
            image.color = c;
        }
    }
}
