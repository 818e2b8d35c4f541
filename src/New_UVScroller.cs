using UnityEngine;

public class New_UVScroller : MonoBehaviour
{
    public float speedy = 0.5f;
    public float speedx;
    
    /// <summary>
    /// Adds speed times one step's delta to the offset each step, so the texture keeps scrolling.
    /// </summary>
    void FixedUpdate () {
		float movey = Time.deltaTime * speedy;
        float movex = Time.deltaTime * speedx;
		
		GetComponent<Renderer>().material.mainTextureOffset += new Vector2(movex, movey);
    }
}
