using System.Collections.Generic;
using Fusion;
using UnityEngine;

/// <summary>
/// The host's registry of the players' network objects: by PlayerRef, and their ServerRpcManager
/// by the player's netId.
/// </summary>
public class ServerRunnerManager : MonoBehaviour
{
    public static ServerRunnerManager Instance;

    public Dictionary<PlayerRef, NetworkObject> _playerMap = new Dictionary<PlayerRef, NetworkObject>();
    public Dictionary<int, ServerRpcManager> Objects = new Dictionary<int, ServerRpcManager>();

    void Awake()
    {
        Instance = this;
    }
}
