using UnityEngine;

public class tazo_rotate : MonoBehaviour
{
    public float rotate_x = 0f;
    public float rotate_y = 0f;
    public float rotate_z = 0f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Speeds are degrees per second on each axis; for example, rotate_y of 90 turns a quarter
        // turn each second at any frame rate.
        this.transform.Rotate(
            rotate_x * Time.deltaTime,
            rotate_y * Time.deltaTime,
            rotate_z * Time.deltaTime
        );
    }
}
