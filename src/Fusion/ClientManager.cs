// Stands in for the client manager of Photon Fusion's dedicated-server sample, with the members
// the game calls: there is no dedicated server here, so the client starts its runner as host (one
// process as host and client) with the match scene and, once that is loaded, spawns the local
// player's ServerRpcManager in it. No second machine joins, so StartPVP stays false and the match
// goes to the AI.
using UnityEngine.SceneManagement;

namespace Fusion.Sample.DedicatedServer
{
    public class ClientManager : UnityEngine.MonoBehaviour, INetworkRunnerCallbacks
    {
        public static ClientManager Singleton;
        public static ServerType StaticServerType;

        /// <summary>The runner in the scene; the match runs on a copy of it.</summary>
        public NetworkRunner runnerPrefab;
        public NetworkRunner _instanceRunner;
        /// <summary>The local player's network object, as the scene holds it.</summary>
        public ServerRpcManager playerPrefab;
        public bool StartPVP;
        public bool ConnectionCanceled;
        public string mAuthenticationToken;

        private void Awake()
        {
            Singleton = this;
            DontDestroyOnLoad(gameObject);
        }

        public async void State_StartClient()
        {
            ConnectionCanceled = false;
            _instanceRunner = Instantiate(runnerPrefab);
            DontDestroyOnLoad(_instanceRunner.gameObject);
            _instanceRunner.AddCallbacks(this);
            // The scene manager holds the match scene until matchmaking lets it load.
            StartGameResult result = await _instanceRunner.StartGame(new StartGameArgs { GameMode = GameMode.Host, Scene = SceneRef.FromIndex(SceneUtility.GetBuildIndexByScenePath("_Game")), SceneManager = FindObjectOfType<NetworkSceneManagerDefault>() });
            if (result.Ok)
            {
                // The host runs the scene's game server too, in the started session.
                if (CCGKit.Server.Instance != null)
                {
                    CCGKit.Server.Instance.currentSession = _instanceRunner.SessionInfo;
                    CCGKit.Server.Instance.isMaster = _instanceRunner.IsServer;
                }
                _instanceRunner.Spawn(playerPrefab, inputAuthority: _instanceRunner.LocalPlayer);
            }
            else
                UnityEngine.Debug.LogError("Client start failed : " + result.ErrorMessage);
        }

        /// <summary>Closes the session to other players, as the toss does before an AI match.</summary>
        public void OnDisableRoom()
        {
            _instanceRunner.SessionInfo.IsOpen = false;
            _instanceRunner.SessionInfo.IsVisible = false;
        }

        /// <summary>However the runner shuts down, the connection check learns of it.</summary>
        public void OnShutdown(NetworkRunner runner, ShutdownReason shutdownReason)
        {
            if (InternetCheck.Singleton != null)
                InternetCheck.Singleton.isFusionShutdown = true;
        }

        public void StopClient()
        {
            if (_instanceRunner != null)
                _instanceRunner.Shutdown();
            _instanceRunner = null;
        }
    }
}
