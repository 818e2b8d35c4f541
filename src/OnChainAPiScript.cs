using UnityEngine;

/// <summary>Holds the id the server gave the current duel, for the end-of-duel requests.</summary>
public class OnChainAPiScript : MonoBehaviour
{
    public static OnChainAPiScript Instance;

    public int duelID;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
