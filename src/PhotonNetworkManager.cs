using UnityEngine;

/// <summary>
/// Persistent match state between scenes: whether the match is against the AI, how the last
/// match ended, and the local player's outfit sent to the opponent.
/// </summary>
public class PhotonNetworkManager : MonoBehaviour
{
    public static PhotonNetworkManager Instance;

    public bool AI;
    public bool Disconnected;
    public string gameEndedUnexpected;
    public string characterCloths;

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
