/*
 * Measures the main camera's visible world size: the world y or x of the top-right viewport
 * corner, doubled, which equals the full extent when the view is centred on world zero.
 */
using UnityEngine;

public class ScreenSize
{
    public static float GetScreenToWorldHeight
    {
        get
        {
            Vector2 position = new Vector2(1f, 1f);
            return Camera.main.ViewportToWorldPoint(position).y * 2f;
        }
    }

    public static float GetScreenToWorldWidth
    {
        get
        {
            Vector2 position = new Vector2(1f, 1f);
            return Camera.main.ViewportToWorldPoint(position).x * 2f;
        }
    }
}
