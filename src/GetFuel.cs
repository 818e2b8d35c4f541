using UnityEngine;
using Fusion;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Start and Update are empty, and the component holds no state.
/// </summary>
public class GetFuel : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
