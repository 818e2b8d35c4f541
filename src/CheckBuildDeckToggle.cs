/*
 * Holds a static isCheck flag that SetIsCheckStatus sets, readable without any instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckBuildDeckToggle : MonoBehaviour
{
    public static CheckBuildDeckToggle Instance;
    public bool issettingtoggle;
    public static bool isCheck;

    void Awake()
    {
    }
    public void SetIsCheckStatus(bool status)
    {
        isCheck = status;
    }

}
