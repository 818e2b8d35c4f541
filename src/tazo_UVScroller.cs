using UnityEngine;

public class tazo_UVScroller : MonoBehaviour
{
    #region Variables
    public float speedY = 0.5f;
    public int targetMaterialSlot = 0;

    private Renderer myrender;
    public float speedX = 0;
    float timeWentX;
    float timeWentY;

    #endregion

    #region Monobehaviour Callbacks
    // Start is called before the first frame update
    void Start()
    {
        myrender = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Offsets build up over time; at speedY 0.5 the texture moves one full tile every 2
        // seconds.
        timeWentY += Time.deltaTime * speedY;
        timeWentX += Time.deltaTime * speedX;
        // Reading .material gives this renderer its own material copy, so objects sharing the
        // original do not scroll.
        myrender.material.SetTextureOffset("_MainTex", new Vector2(timeWentX, timeWentY));
    }
    #endregion
}
