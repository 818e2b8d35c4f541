/*
 * Rescales its transform every physics step to fit the camera's world view. It rounds the world
 * width-to-height ratio to two decimals and finds the myRatios entries whose x:y ratio rounds to
 * the same value. It then sets the local x and y scale to the world size times that entry's
 * factors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
internal class MyValueObject
{
    public float widthScaleFactor;

    public float heightScaleFactor;

    public float handCardsMaxWidth;
}

[Serializable]
internal class MyAspectRatio
{
    public float x;

    public float y;

    [SerializeField]
    public MyValueObject myObject;
}

public class SpriteScaler : MonoBehaviour
{
    [SerializeField]
    private List<MyAspectRatio> myRatios;

    private void FixedUpdate()
    {
        float worldWidth = ScreenSize.GetScreenToWorldWidth;
        float worldHeight = ScreenSize.GetScreenToWorldHeight;
        float screenRatio = Mathf.Round(worldWidth / worldHeight * 100f) / 100f;
        foreach (MyAspectRatio ratio in myRatios)
        {
            // Example: a 16:9 entry rounds to 1.78 and matches a 1.78 screen. If several entries
            // match, the last one's scale stays.
            if (Mathf.Approximately(Mathf.Round(ratio.x / ratio.y * 100f) / 100f, screenRatio))
            {
                Vector3 scale = transform.localScale;
                scale.x = worldWidth * ratio.myObject.widthScaleFactor;
                scale.y = worldHeight * ratio.myObject.heightScaleFactor;
                transform.localScale = scale;
            }
        }
    }
}
