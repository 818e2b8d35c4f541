using System.Collections;
using UnityEngine;

public class Small_Splash : MonoBehaviour
{
    public GameObject SmallSplash;
    private float splashFlag = 0f;

    // Start is called before the first frame update
    private void Start()
    {
        SmallSplash.SetActive(false);
    }

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetButtonDown("Fire2"))
        {
            // splashFlag blocks re-entry, so Fire2 presses are ignored while the 2.1 s splash is
            // showing.
            if (splashFlag == 0f)
            {
                StartCoroutine("TriggerSplash");
            }
        }
    }

    private IEnumerator TriggerSplash()
    {
        // The flag stays at 1 until the splash hides, which ends the 2.1 s lockout.
        splashFlag = 1f;
        SmallSplash.SetActive(true);
        yield return new WaitForSeconds(2.1f);
        SmallSplash.SetActive(false);
        splashFlag = 0f;
    }
}
