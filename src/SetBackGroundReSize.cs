/*
 * Sets its RectTransform size once at Start from the screen aspect ratio, picking one of three
 * fixed sizes by ratio band.
 */
using UnityEngine;

public class SetBackGroundReSize : MonoBehaviour
{
    private RectTransform RawImageObj;

    private void Start()
    {
        RawImageObj = GetComponent<RectTransform>();
        ScreenResolution();
    }

    public void ScreenResolution()
    {
        float aspectRatio = (float)Screen.width / Screen.height;
        // Example: 2340x1080 gives 2.17, inside (1.78, 2.17], so the size is 2131.2x1198.8. A 4:3
        // screen gives 1.33 and gets 2246.4x1263.6. Exactly 1.6, or anything above 2.17, falls to
        // 1920x1080.
        if (aspectRatio <= 2.17f && aspectRatio > 1.78f)
        {
            RawImageObj.sizeDelta = new Vector2(2131.2f, 1198.8f);
        }
        else if (aspectRatio <= 1.78f && aspectRatio > 1.6f)
        {
            RawImageObj.sizeDelta = new Vector2(1920f, 1080f);
        }
        else if (aspectRatio < 1.6f)
        {
            RawImageObj.sizeDelta = new Vector2(2246.4f, 1263.6f);
        }
        else
        {
            RawImageObj.sizeDelta = new Vector2(1920f, 1080f);
        }
    }
}
