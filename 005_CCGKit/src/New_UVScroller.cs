using UnityEngine;

public class New_UVScroller : MonoBehaviour
{
    public float speedy = 0.5f;
    public float speedx;
    
    /// <summary>
    /// The offset is set, not added: it equals speed times one step's delta each time, not a
    /// running total.
    /// </summary>
    void FixedUpdate () {
		float movey = Time.deltaTime * speedy;
        float movex = Time.deltaTime * speedx;
		
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2(movex, movey);
    }
}
