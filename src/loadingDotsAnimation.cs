using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// The "matching..." dots of the toss screen; they run while MATCH is true.
/// </summary>
public class loadingDotsAnimation : MonoBehaviour
{
    public static loadingDotsAnimation INSTANCE;

    public TMP_Text dotsText;
    public bool MATCH = true;

    void Awake()
    {
        INSTANCE = this;
    }

    IEnumerator Start()
    {
        int dots = 0;
        while (true)
        {
            if (dotsText != null)
                dotsText.text = MATCH ? new string('.', dots % 4) : "";
            dots++;
            yield return new WaitForSeconds(0.5f);
        }
    }
}
