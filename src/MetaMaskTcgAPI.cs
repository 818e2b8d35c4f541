using UnityEngine;

/// <summary>The wallet link's persistent object; logout destroys it.</summary>
public class MetaMaskTcgAPI : MonoBehaviour
{
    public static MetaMaskTcgAPI Instance;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
