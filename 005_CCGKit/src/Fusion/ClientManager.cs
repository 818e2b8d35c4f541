// Stands in for the client manager of Photon Fusion's dedicated-server sample, with the members
// the game calls: there is no dedicated server here, so the client starts its runner as host (one
// process as host and client) and spawns the local player's ServerRpcManager. No second machine
// joins, so StartPVP stays false and the match goes to the AI.
namespace Fusion.Sample.DedicatedServer
{
    public class ClientManager : UnityEngine.MonoBehaviour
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
            StartGameResult result = await _instanceRunner.StartGame(new StartGameArgs { GameMode = GameMode.Host, SceneManager = FindObjectOfType<NetworkSceneManagerDefault>() });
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

        public void StopClient()
        {
            if (_instanceRunner != null)
                _instanceRunner.Shutdown();
            _instanceRunner = null;
        }
    }
}
