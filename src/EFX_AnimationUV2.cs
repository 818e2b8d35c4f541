using UnityEngine;

public class EFX_AnimationUV2 : MonoBehaviour
{
    public float speed = 0.5f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Scrolls x by speed per second. Leaving [0, 1] wraps to the opposite end, so negative
        // speeds also loop.
        Vector2 offset = GetComponent<Renderer>().material.mainTextureOffset;
        offset.x += speed * Time.deltaTime;

        if (offset.x > 1)
            offset.x = 0;

        if (offset.x < 0)
            offset.x = 1;

        GetComponent<Renderer>().material.mainTextureOffset = offset;
    }
}
