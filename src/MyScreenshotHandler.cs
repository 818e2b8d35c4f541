/*
 * Captures a character portrait from a dedicated camera, saves it as a PNG and sends it to the
 * server. takeScreenshot enables the camera, which Start keeps off, and starts the screenshot
 * coroutine. That coroutine poses the character through a sibling DefaultClothes, renders the
 * camera's target texture, writes the file, restores the pose, then makes either a new upload or
 * an update depending on whether the user already has an avatar link. A successful response from
 * either request passes the returned image location to OnlineMultiplayerManager to refresh the
 * profile image.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public class MyScreenshotHandler : MonoBehaviour
{
    
    public bool isPlayer;
   
    /// <summary>
    /// Must have a targetTexture, since RTImage takes both the image size and the pixels from it.
    /// </summary>
    public Camera camera;

   

    bool alreadyTaken;


    /// <summary>
    /// Hold the last parsed responses of the upload and update requests, serialized so they show in
    /// the Inspector.
    /// </summary>
    [SerializeField]
    ImageData data;

    [SerializeField]
    UpdateData update;

    // Start is called before the first frame update
    void Start()
    {
        camera.enabled = false;
    }

    public void takeScreenshot()
    {
        camera.enabled = true;
        StartCoroutine(screenshot());
        

    }

    public IEnumerator screenshot()
    {
        // The character is posed first and given 0.7 s before the render, so the capture shows the
        // new pose.
        transform.parent.GetComponentInChildren<DefaultClothes>().setcharactertoscreenshot();
        yield return new WaitForSeconds(0.7f);
        // The same PNG bytes go to the local file and to the request body.
        var bytes = RTImage(camera).EncodeToPNG();
        if (isPlayer)
        {
          
            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/PlayerScreenshot.png", bytes);


        }
        else
        {
         
            System.IO.File.WriteAllBytes(Application.persistentDataPath + "/OpponentScreenshot.png", bytes);

        }

        yield return new WaitForSeconds(0.7f);
        transform.parent.GetComponentInChildren<DefaultClothes>().Reset();

        alreadyTaken = true;

        

        // An empty or missing tcgAvatar means a new upload; otherwise the existing link is sent
        // with the image to the update endpoint.
        if (string.IsNullOrEmpty(LeagueManager.Instance.userDetails.data.tcgAvatar))
        {
            StartCoroutine(UploadImageOnServer(bytes));
        }
        else
        {
            StartCoroutine(UpdateImageOnServer(bytes,LeagueManager.Instance.userDetails.data.tcgAvatar));
        }

    // The camera is switched off as soon as the requests are started; they go on running in their
    // own coroutines.
    camera.enabled=false;
    }


    IEnumerator UploadImageOnServer(byte[] imageData)
    {
       

        WWWForm form = new WWWForm();

        form.AddBinaryData("file", imageData);


        UnityWebRequest www = UnityWebRequest.Post(UserRegisterationManager.currentAPI + "item/upload-tcg-avatar",form);
        www.SetRequestHeader("Authorization", PlayerPrefs.GetString("LoginToken"));

        www.SendWebRequest();
        // Polling isDone ends on failure too, so the response text is parsed only on success.
        while (!www.isDone)
        {
            yield return null; // Wait for the next frame
        }
      
        Debug.Log(www.downloadHandler.text);
        // Starting from a fresh object means a failed request leaves success false and reaches the
        // else branch below.
        data = new ImageData();

        if (www.result == UnityWebRequest.Result.Success)
        {
            data = JsonUtility.FromJson<ImageData>(www.downloadHandler.text);
        }

        if (data.success)
        {
            StartCoroutine(OnlineMultiplayerManager.Instance.updateprofileimage(data.data.file));

        }
        else
        {
            UserRegisterationManager.instance.getuserData = true;
        }
    }


    IEnumerator UpdateImageOnServer(byte[] imageData,string link)
    {
        

        // Keeps the link from the first "Avatars", or failing that "Defaults", onward; e.g. a link
        // ending in "/Avatars/p1.png" becomes "Avatars/p1.png", sent as the file name.
        int index = link.IndexOf("Avatars");
        if (index == -1)
        {
            index = link.IndexOf("Defaults");
        }

        link = link.Substring(index);

        WWWForm form = new WWWForm();

        form.AddField("fileName", link);
        form.AddBinaryData("file", imageData);


        UnityWebRequest www = UnityWebRequest.Post(UserRegisterationManager.currentAPI + "item/update-tcg-avatar-on-s3", form);
        www.SetRequestHeader("Authorization", PlayerPrefs.GetString("LoginToken"));

        www.SendWebRequest();
        while (!www.isDone)
        {
            yield return null; // Wait for the next frame
        }

        Debug.Log(www.downloadHandler.text);
        // Same fresh default as the upload path, so a failed request reads as success false.
        update = new UpdateData();

        if (www.result == UnityWebRequest.Result.Success)
        {
            update = JsonUtility.FromJson<UpdateData>(www.downloadHandler.text);
        }

        // As on the upload path, a failed overwrite leaves the profile image unchanged.
        if (update.success)
        {
            StartCoroutine(OnlineMultiplayerManager.Instance.updateprofileimage(update.data.Location));
        }

    }



    Texture2D RTImage(Camera camera)
    {

        // ReadPixels copies from RenderTexture.active, so the camera's target is made active for
        // the read and the previous one is restored afterwards.
        var currentRT = RenderTexture.active;
        RenderTexture.active = camera.targetTexture;

        camera.Render();
        var image = new Texture2D(camera.targetTexture.width, camera.targetTexture.height);

        Rect rect = new Rect(0, 0, camera.targetTexture.width, camera.targetTexture.height);
        image.ReadPixels(rect, 0, 0);
        image.Apply();
       
        RenderTexture.active = currentRT;



        return image;
    }


  
}


[System.Serializable]
class ImageData
{
    public bool success;
    public data data;
    public string msg;
}

[System.Serializable]
class UpdateData
{
    public bool success;
    public UpdateDat data;
    public string msg;
}
[System.Serializable]
class UpdateDat
{
    public string ETag;
    public string VersionId;
    public string Location;
    public string key;
    public string Key;
    public string Bucket;

}


[System.Serializable]
class data
{
    public string file;
}
