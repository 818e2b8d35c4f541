using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpponentScreenshot : MonoBehaviour
{
    public Camera camera;

    /// <summary>
    /// Set after the file is written; nothing in this class reads it.
    /// </summary>
    bool alreadyTaken;

    /// <summary>
    /// The camera stays off until a screenshot is asked for, so it does not render every frame.
    /// </summary>
    private void Start()
    {
        camera.enabled = false;
    }

    public void takeScreenshot()
    {
        camera.enabled = true;

        StartCoroutine(screenshot());
    }
    /// <summary>
    /// Waits before and after dressing the character so the pose settles before capture.
    /// </summary>
    public IEnumerator screenshot()
    {
        yield return new WaitForSeconds(0.5f);

        transform.parent.GetComponentInChildren<DefaultClothes>().setcharactertoscreenshot();
        yield return new WaitForSeconds(0.5f);
        byte[] bytes = RTImage(camera).EncodeToPNG();
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/OpponentScreenshot.png", bytes);
        alreadyTaken = true;
        // The Animator is switched on again and the clothes reset only after the capture is
        // written.
        transform.parent.transform.GetComponentInChildren<Animator>().enabled = true;
        transform.parent.GetComponentInChildren<DefaultClothes>().Reset();
        yield return new WaitForSeconds(0.5f);
        camera.enabled = false;

        if (FindObjectOfType<SplashTossController>() != null)
            FindObjectOfType<SplashTossController>().conti = true;
    }
    Texture2D RTImage(Camera camera)
    {
        // The Render Texture in RenderTexture.active is the one
        // that will be read by ReadPixels.
        RenderTexture currentRT = RenderTexture.active;
        RenderTexture.active = camera.targetTexture;

        // Render the camera's view.
        camera.Render();

        // Make a new texture and read the active Render Texture into it.
        Texture2D image = new Texture2D(camera.targetTexture.width, camera.targetTexture.height);
        Rect rect = new Rect(0, 0, camera.targetTexture.width, camera.targetTexture.height);

        image.ReadPixels(rect, 0, 0);

        // Replace the original active Render Texture.
        RenderTexture.active = currentRT;
        return image;
    }
}
