/*
 * Destroys its GameObject selfdestruct_in seconds after Start, unless that value is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SelfDestruct : MonoBehaviour
{
    public float selfdestruct_in = 4;
        private void Start() {
        if (selfdestruct_in != 0)
        {
            Destroy(gameObject, selfdestruct_in);
        }
    }
}
