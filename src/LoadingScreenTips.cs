/*
 * Polls the tips endpoint every five seconds from the first frame, with each tick starting a GET
 * coroutine. A successful reply is deserialized and its tip text passed through CustomLocalization
 * before display. A failed one is logged and leaves the current text in place.
 */
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;

public class LoadingScreenTips : MonoBehaviour
{
    public List<string> tipList;

    public List<string> tipListJP;

    public TMP_Text tipAreaText;

    public string GetTipsAPI = "users/random-tips";

    private void Start()
    {
        InvokeRepeating("GetRandomTip", 0.0f, 5.0f);
    }

    void OnDisable()
    {
        CancelInvoke("GetRandomTip");
    }

    public void GetRandomTip()
    {
        StartCoroutine(GetTip());
    }

    public IEnumerator GetTip()
    {
        using (UnityWebRequest webRequest = UnityWebRequest.Get(UserRegisterationManager.currentAPI + GetTipsAPI))
        {
            // Ticks do not wait for each other, so a reply slower than five seconds overlaps the
            // next request, and whichever finishes last sets the text.
            yield return webRequest.SendWebRequest();

            if (webRequest.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError("API did not work, use old value");
            }
            else
            {
                //json deseralise
                TipResult tipResult = JsonConvert.DeserializeObject<TipResult>(webRequest.downloadHandler.text);
                tipAreaText.text = CustomLocalization.Instance.GetText(tipResult.data.tips);
            }

        }
        yield return null;
    }
}
