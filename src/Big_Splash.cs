using System.Collections;
using UnityEngine;

public class Big_Splash : MonoBehaviour
{
    public GameObject BigSplash;
    private float splashFlag = 0f;

    // Start is called before the first frame update
    private void Start()
    {
        BigSplash.SetActive(false);
    }

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            // splashFlag blocks re-entry, so Fire1 presses are ignored while the 3.5 s splash is
            // showing.
            if (splashFlag == 0f)
            {
                StartCoroutine("TriggerSplash");
            }
        }
    }

    private IEnumerator TriggerSplash()
    {
        // The flag stays at 1 for the whole splash and drops back to 0 only after it hides.
        splashFlag = 1f;
        BigSplash.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        BigSplash.SetActive(false);
        splashFlag = 0f;
    }
}
