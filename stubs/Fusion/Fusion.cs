// Stand-in for Photon Fusion (namespace Fusion) in host mode: one process is the server and the
// only client, with no transport and no cloud. A NetworkRunner started as Host/Server/Single/
// AutoHostOrClient (or Shared, as its master) owns a session (name, open/visible flags, custom
// properties) and one local player; a scene it is started with is loaded before StartGame's task
// completes. Spawn instantiates a prefab, gives it input and state authority and calls Spawned()
// on its NetworkBehaviours; Despawn and Shutdown undo that, and Shutdown calls the runner's
// callbacks' OnShutdown. An [Rpc] method is a plain method here: it runs its body where it is
// called, which on the one machine is also where its target is. Client mode has no host to join
// and fails to start.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Fusion
{
    public enum GameMode { Single = 1, Shared, Server, Host, Client, AutoHostOrClient }

    public enum ShutdownReason { Ok, Error, GameNotFound }

    /// <summary>A player of the session; the default value is None.</summary>
    [Serializable]
    public struct PlayerRef : IEquatable<PlayerRef>
    {
        readonly int raw;
        PlayerRef(int raw) { this.raw = raw; }
        public static PlayerRef None => default;
        public static PlayerRef FromIndex(int index) => new PlayerRef(index + 1);
        public int PlayerId => raw - 1;
        public bool IsNone => raw == 0;
        public bool IsRealPlayer => raw > 0;
        public bool Equals(PlayerRef other) => raw == other.raw;
        public override bool Equals(object obj) => obj is PlayerRef p && Equals(p);
        public override int GetHashCode() => raw;
        public static bool operator ==(PlayerRef a, PlayerRef b) => a.raw == b.raw;
        public static bool operator !=(PlayerRef a, PlayerRef b) => a.raw != b.raw;
        public override string ToString() => IsNone ? "[Player:None]" : $"[Player:{PlayerId}]";
    }

    [Serializable]
    public struct NetworkId : IEquatable<NetworkId>
    {
        public uint Raw;
        public bool IsValid => Raw != 0;
        public bool Equals(NetworkId other) => Raw == other.Raw;
        public override bool Equals(object obj) => obj is NetworkId n && Equals(n);
        public override int GetHashCode() => (int)Raw;
        public static bool operator ==(NetworkId a, NetworkId b) => a.Raw == b.Raw;
        public static bool operator !=(NetworkId a, NetworkId b) => a.Raw != b.Raw;
        public override string ToString() => $"[Id:{Raw}]";
    }

    /// <summary>A build-settings scene, by index.</summary>
    public struct SceneRef
    {
        public int AsIndex { get; private set; }
        public static SceneRef FromIndex(int index) => new SceneRef { AsIndex = index };
    }

    /// <summary>A session property value: an int, a string or a bool.</summary>
    public sealed class SessionProperty
    {
        public object PropertyValue { get; }
        SessionProperty(object value) { PropertyValue = value; }
        public static implicit operator SessionProperty(int value) => new SessionProperty(value);
        public static implicit operator SessionProperty(string value) => new SessionProperty(value);
        public static implicit operator SessionProperty(bool value) => new SessionProperty(value);
        public override string ToString() => PropertyValue?.ToString();
    }

    /// <summary>The running session of a runner.</summary>
    public sealed class SessionInfo
    {
        readonly Dictionary<string, SessionProperty> properties = new Dictionary<string, SessionProperty>();
        internal NetworkRunner runner;
        public string Name { get; internal set; }
        public bool IsValid => runner != null && runner.IsRunning;
        public bool IsOpen { get; set; } = true;
        public bool IsVisible { get; set; } = true;
        public int MaxPlayers { get; internal set; }
        public int PlayerCount => runner == null ? 0 : runner.ActivePlayers.Count();
        public IReadOnlyDictionary<string, SessionProperty> Properties => properties;

        /// <summary>Adds or replaces the given properties; the others stay.</summary>
        public bool UpdateCustomProperties(Dictionary<string, SessionProperty> changed)
        {
            if (!IsValid || changed == null) return false;
            foreach (var pair in changed) properties[pair.Key] = pair.Value;
            return true;
        }
    }

    public sealed class StartGameArgs
    {
        public GameMode GameMode;
        public string SessionName;
        public Dictionary<string, SessionProperty> SessionProperties;
        public int? PlayerCount;
        public bool? IsOpen;
        public bool? IsVisible;
        public SceneRef? Scene;
        public NetworkSceneManagerDefault SceneManager;
    }

    public sealed class StartGameResult
    {
        public bool Ok { get; internal set; }
        public ShutdownReason ShutdownReason { get; internal set; }
        public string ErrorMessage { get; internal set; }
    }

    public delegate void OnBeforeSpawned(NetworkRunner runner, NetworkObject obj);

    /// <summary>The runner's callbacks that the game implements: here only its shutdown.</summary>
    public interface INetworkRunnerCallbacks
    {
        void OnShutdown(NetworkRunner runner, ShutdownReason shutdownReason);
    }

    /// <summary>Fusion's base for its components.</summary>
    public class Behaviour : MonoBehaviour { }

    public class SimulationBehaviour : Behaviour
    {
        public NetworkRunner Runner { get; internal set; }
    }

    public class NetworkRunner : Behaviour
    {
        readonly List<PlayerRef> players = new List<PlayerRef>();
        readonly Dictionary<NetworkId, NetworkObject> objects = new Dictionary<NetworkId, NetworkObject>();
        readonly List<INetworkRunnerCallbacks> callbacks = new List<INetworkRunnerCallbacks>();
        uint nextId;

        public bool IsRunning { get; private set; }
        public GameMode GameMode { get; private set; }
        public bool IsServer => IsRunning && GameMode != GameMode.Client;
        public bool IsClient => IsRunning && GameMode != GameMode.Server;
        public PlayerRef LocalPlayer { get; private set; }
        public IEnumerable<PlayerRef> ActivePlayers => players;
        public SessionInfo SessionInfo { get; } = new SessionInfo();
        public NetworkSceneManagerDefault SceneManager { get; private set; }

        /// <summary>
        /// Starts the session. Every mode but Client makes this process the host: the session
        /// opens with the given properties and the local player joins it. A scene in the args
        /// is loaded through the scene manager, and the start completes once it is loaded.
        /// </summary>
        public Task<StartGameResult> StartGame(StartGameArgs args)
        {
            if (IsRunning) return Task.FromResult(new StartGameResult { Ok = false, ShutdownReason = ShutdownReason.Error, ErrorMessage = "Runner already started" });
            if (args.GameMode == GameMode.Client)
            {
                return Task.FromResult(new StartGameResult { Ok = false, ShutdownReason = ShutdownReason.GameNotFound, ErrorMessage = "No host to join on this machine" });
            }
            GameMode = args.GameMode;
            IsRunning = true;
            SessionInfo.runner = this;
            SessionInfo.Name = args.SessionName ?? Guid.NewGuid().ToString();
            SessionInfo.MaxPlayers = args.PlayerCount ?? (GameMode == GameMode.Single ? 1 : 2);
            SessionInfo.IsOpen = args.IsOpen ?? true;
            SessionInfo.IsVisible = args.IsVisible ?? true;
            SessionInfo.UpdateCustomProperties(args.SessionProperties);
            LocalPlayer = PlayerRef.FromIndex(0);
            players.Add(LocalPlayer);
            SceneManager = args.SceneManager;
            var result = new StartGameResult { Ok = true, ShutdownReason = ShutdownReason.Ok };
            if (args.Scene.HasValue)
            {
                if (SceneManager == null) SceneManager = gameObject.AddComponent<NetworkSceneManagerDefault>();
                return SceneManager.Request(args.Scene.Value.AsIndex).ContinueWith(t => result, TaskContinuationOptions.ExecuteSynchronously);
            }
            return Task.FromResult(result);
        }

        public void AddCallbacks(params INetworkRunnerCallbacks[] added) => callbacks.AddRange(added);

        public NetworkObject Spawn(NetworkObject prefab, Vector3? position = null, Quaternion? rotation = null,
            PlayerRef? inputAuthority = null, OnBeforeSpawned onBeforeSpawned = null)
        {
            if (!IsRunning) throw new InvalidOperationException("Spawn needs a running NetworkRunner");
            NetworkObject obj = UnityEngine.Object.Instantiate(prefab, position ?? prefab.transform.position, rotation ?? prefab.transform.rotation);
            obj.Runner = this;
            obj.Id = new NetworkId { Raw = ++nextId };
            obj.InputAuthority = inputAuthority ?? PlayerRef.None;
            obj.StateAuthority = LocalPlayer;
            objects[obj.Id] = obj;
            onBeforeSpawned?.Invoke(this, obj);
            foreach (NetworkBehaviour b in obj.GetComponentsInChildren<NetworkBehaviour>(true))
            {
                b.Runner = this;
                b.Object = obj;
            }
            foreach (NetworkBehaviour b in obj.GetComponentsInChildren<NetworkBehaviour>(true))
            {
                try { b.Spawned(); }
                catch (Exception e) { Host.Report(e); }
            }
            return obj;
        }

        public NetworkObject Spawn(GameObject prefab, Vector3? position = null, Quaternion? rotation = null,
            PlayerRef? inputAuthority = null, OnBeforeSpawned onBeforeSpawned = null) =>
            Spawn(prefab.GetComponent<NetworkObject>(), position, rotation, inputAuthority, onBeforeSpawned);

        public T Spawn<T>(T prefab, Vector3? position = null, Quaternion? rotation = null,
            PlayerRef? inputAuthority = null, OnBeforeSpawned onBeforeSpawned = null) where T : NetworkBehaviour =>
            Spawn(prefab.GetComponent<NetworkObject>(), position, rotation, inputAuthority, onBeforeSpawned).GetComponent<T>();

        /// <summary>Calls Despawned() on the object's NetworkBehaviours and destroys it.</summary>
        public void Despawn(NetworkObject obj)
        {
            if (obj == null || !objects.Remove(obj.Id)) return;
            foreach (NetworkBehaviour b in obj.GetComponentsInChildren<NetworkBehaviour>(true))
            {
                try { b.Despawned(this, false); }
                catch (Exception e) { Host.Report(e); }
            }
            UnityEngine.Object.Destroy(obj.gameObject);
        }

        /// <summary>Despawns every object, closes the session and (by default) destroys the runner's object.</summary>
        public Task Shutdown(bool destroyGameObject = true, ShutdownReason shutdownReason = ShutdownReason.Ok)
        {
            if (IsRunning)
            {
                foreach (NetworkObject obj in objects.Values.ToList()) Despawn(obj);
                IsRunning = false;
                players.Clear();
                SceneManager?.Cancel();
                foreach (INetworkRunnerCallbacks callback in callbacks.ToList()) callback.OnShutdown(this, shutdownReason);
            }
            if (destroyGameObject && this != null) UnityEngine.Object.Destroy(gameObject);
            return Task.CompletedTask;
        }
    }

    public class NetworkObject : Behaviour
    {
        public NetworkRunner Runner { get; internal set; }
        public NetworkId Id { get; internal set; }
        public string Name => name;
        public bool IsValid => Runner != null && Runner.IsRunning && Id.IsValid;
        public PlayerRef InputAuthority { get; internal set; }
        public PlayerRef StateAuthority { get; internal set; }
        public bool HasInputAuthority => IsValid && !InputAuthority.IsNone && InputAuthority == Runner.LocalPlayer;
        public bool HasStateAuthority => IsValid && (Runner.IsServer || StateAuthority == Runner.LocalPlayer);
    }

    public class NetworkBehaviour : SimulationBehaviour
    {
        public NetworkObject Object { get; internal set; }
        public bool HasInputAuthority => Object != null && Object.HasInputAuthority;
        public bool HasStateAuthority => Object != null && Object.HasStateAuthority;

        /// <summary>Called once the object is spawned and has its runner and authorities.</summary>
        public virtual void Spawned() { }
        public virtual void Despawned(NetworkRunner runner, bool hasState) { }
    }

    /// <summary>
    /// The runner's scene loader. A scene the runner asks for (StartGameArgs.Scene) is loaded once
    /// StartGame is set, so the game can hold the scene change until its matchmaking says go; a
    /// shut-down runner's request is dropped and never completes.
    /// </summary>
    public class NetworkSceneManagerDefault : Behaviour
    {
        public bool StartGame;
        int? pending;
        TaskCompletionSource<bool> loaded;

        internal Task Request(int sceneIndex)
        {
            pending = sceneIndex;
            loaded = new TaskCompletionSource<bool>();
            return loaded.Task;
        }

        internal void Cancel() => pending = null;

        void Update()
        {
            if (!StartGame || pending == null) return;
            int scene = pending.Value;
            TaskCompletionSource<bool> done = loaded;
            pending = null;
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scene).completed += _ => done.SetResult(true);
        }
    }

    [Flags] public enum RpcSources { StateAuthority = 1, InputAuthority = 2, Proxies = 4, All = 7 }
    [Flags] public enum RpcTargets { StateAuthority = 1, InputAuthority = 2, Proxies = 4, All = 7 }
    public enum RpcHostMode { SourceIsServer, SourceIsHostPlayer }

    /// <summary>Marks a remote procedure call; here the call runs its body in place.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RpcAttribute : Attribute
    {
        public RpcAttribute() : this(RpcSources.All, RpcTargets.All) { }
        public RpcAttribute(RpcSources sources, RpcTargets targets) { Sources = sources; Targets = targets; }
        public RpcSources Sources { get; }
        public RpcTargets Targets { get; }
        public RpcHostMode HostMode { get; set; }
    }

    /// <summary>Marks networked state; with one process the property is plain state.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class NetworkedAttribute : Attribute { }
}
