using Fusion.Sample.DedicatedServer;
using UnityEngine;

/// <summary>
/// The match lobby: the play button starts the client, which connects the runner and spawns the
/// local player's ServerRpcManager.
/// </summary>
public class LobbyScene : MonoBehaviour
{
    public void OnPlayNowButtonPressed()
    {
        var clientManager = ClientManager.Singleton != null ? ClientManager.Singleton : FindObjectOfType<ClientManager>();
        if (clientManager != null)
            clientManager.State_StartClient();
        else
            Debug.LogError("No ClientManager to start the match with");
    }
}
