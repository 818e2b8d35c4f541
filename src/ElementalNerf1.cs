using UnityEngine;

/// <summary>
/// MonoBehaviour with empty lifecycle methods; it has no effect on the ability of the same name.
/// </summary>
public class ElementalNerf1 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
