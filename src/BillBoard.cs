using UnityEngine;

public class BillBoard : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Copies the main camera's rotation every frame, so the object stays parallel to the view.
        transform.rotation = Camera.main.transform.rotation;
    }
}
