/*
 * Snaps an avatar scrollbar to evenly spaced stops and highlights the avatar at the current stop.
 * Each frame Update rebuilds the stops from the avatar count. While the mouse is held, scrollPos
 * follows the bar; otherwise the bar eases toward the stop around scrollPos. The chosen avatar
 * turns red and grows toward full size, and the others turn white and shrink by 5% per step away.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProfileCreationSwipeController : MonoBehaviour
{
    [SerializeField]  private List<GameObject> AvatarsSelectable;

    [SerializeField] private float scrollSpeed;
    [SerializeField] private int cardInPerspective;
    private float scrollPos;

    [SerializeField] private float[] positions;

    [SerializeField] private Scrollbar scrollBar;

   
    [Header("Debugging")]
    public float debug_Distance;
    public float debug_ScrollPos;



    // Start is called before the first frame update
    void Start()
    {
        // Starts centered on the 0–1 scrollbar.
        scrollBar.value = 0.5f;
        scrollPos = 0.5f;
        
    }

    public void SetScrollBarPosition(float position)
    {
        // scrollPos is set at once while the bar tweens over 0.1 s, so snapping and highlighting
        // follow the new target immediately.
        DG.Tweening.DOTween.To(() => scrollBar.value, (x) => scrollBar.value = x, position, 0.1f);
        scrollPos = position;


    }


    void Update()
    {
        positions = new float[AvatarsSelectable.Count];
        // With five avatars, distance is 0.25 and the stops are 0, 0.25, 0.5, 0.75 and 1.
        float distance = 1f / (positions.Length - 1f);
        debug_Distance = distance;
        for (int i = 0; i < positions.Length; i++)
        {
            positions[i] = distance * i;

        }

        if(Input.GetMouseButton(0))
        {
            scrollPos = scrollBar.value;
            debug_ScrollPos = scrollPos;
        }

        else
        {
            for (int i = 0; i < positions.Length; i++)
            {
                // A stop matches when scrollPos is within half a spacing of it; e.g. 0.6 with five
                // avatars lies within 0.5 ± 0.125. Because the comparisons are strict, a value
                // exactly halfway matches no stop.
                if (scrollPos < positions[i] + (distance / 2) && scrollPos > positions[i] - (distance / 2))
                {
                    scrollBar.value = Mathf.Lerp(scrollBar.value, positions[i], scrollSpeed);
                    debug_ScrollPos = scrollPos;
                }
            }
        }

      

        for (int i = 0; i < positions.Length; i++)
        {
            if (scrollPos < positions[i] + (distance / 2) && scrollPos > positions[i] - (distance / 2))
            {
                cardInPerspective = i;
                AvatarsSelectable[i].GetComponent<Image>().color = Color.red;
                AvatarsSelectable[i].transform.localScale = Vector2.Lerp(AvatarsSelectable[i].transform.localScale, new Vector2(1f, 1f), scrollSpeed / 10000);
               

                for (int j = 0; j < positions.Length; j++)
                {
                    if (j != i)
                    {
                        int difference =Mathf.Abs(j-cardInPerspective);
                        
                        // An avatar two steps from the chosen one gets scale 0.9.
                        float scale = 1 - (difference * 0.05f);
                        AvatarsSelectable[j].transform.localScale = Vector2.Lerp(AvatarsSelectable[j].transform.localScale, new Vector2(scale, scale), scrollSpeed);
                        AvatarsSelectable[j].GetComponent<Image>().color = Color.white;
                    }
                }
            }
        }
    }
}
