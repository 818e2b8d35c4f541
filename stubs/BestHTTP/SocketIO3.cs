// Stands in for BestHTTP's Socket.IO 3 client (BestHTTP.SocketIO3): a manager that opens a
// connection to a socket server, and a socket to subscribe to events and emit them. Transport here
// is plain HTTP to the backend stand-in's socket side: each emit is one POST of
// {sid, event, args}, and the answer lists the events to raise. Callbacks run on the thread that
// created the manager, through the SynchronizationContext captured then (the engine's player loop).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BestHTTP.SocketIO3
{
    public enum SocketIOEventTypes { Connect, Disconnect, Error }

    /// <summary>The argument of the error event.</summary>
    public class Error
    {
        public string message;
        public override string ToString() => message;
    }

    public class SocketManager
    {
        static readonly HttpClient http = new HttpClient();
        readonly SynchronizationContext context = SynchronizationContext.Current;
        Task sending = Task.CompletedTask;
        string sid;

        public Uri Uri { get; }
        public Socket Socket { get; }

        public SocketManager(Uri uri)
        {
            Uri = uri;
            Socket = new Socket(this);
        }

        public void Open() => Send("connect", new object[0]);

        public void Close() => Send("disconnect", new object[0]);

        /// <summary>Sends in call order: each request starts when the one before has answered.</summary>
        internal void Send(string eventName, object[] args)
        {
            JArray values = JArray.FromObject(args);
            // Counted as a request in flight, so the player loop waits for the answer as it does
            // for a web request.
            Interlocked.Increment(ref UnityEngine.Host.requestsInFlight);
            sending = sending.ContinueWith(_ => Post(eventName, values)).Unwrap();
        }

        async Task Post(string eventName, JArray args)
        {
            try
            {
                // The sid is known only once connect has answered, so it is read at sending time.
                string body = JsonConvert.SerializeObject(new { sid, @event = eventName, args });
                HttpResponseMessage response = await http.PostAsync(Uri, new StringContent(body, Encoding.UTF8, "application/json"));
                string text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    Raise("error", new JArray(JObject.Parse(text)));
                    return;
                }
                if (eventName == "disconnect")
                {
                    sid = null;
                    Raise("disconnect", null);
                }
                foreach (JToken raised in JArray.Parse(text))
                {
                    if ((string)raised["event"] == "connect")
                        sid = (string)raised["args"][0]["sid"];
                    Raise((string)raised["event"], (JArray)raised["args"]);
                }
            }
            catch (Exception e)
            {
                Raise("error", new JArray(JObject.FromObject(new Error { message = e.Message })));
            }
            finally
            {
                Interlocked.Decrement(ref UnityEngine.Host.requestsInFlight);
            }
        }

        void Raise(string eventName, JArray args)
        {
            if (context != null)
                context.Post(_ => Socket.Raise(eventName, args), null);
            else
                Socket.Raise(eventName, args);
        }
    }

    public class Socket
    {
        readonly SocketManager manager;
        readonly Dictionary<string, List<Action<JArray>>> handlers = new Dictionary<string, List<Action<JArray>>>();

        internal Socket(SocketManager manager) => this.manager = manager;

        public void On(SocketIOEventTypes type, Action callback) => Add(Name(type), _ => callback());

        public void On<T>(SocketIOEventTypes type, Action<T> callback) => On(Name(type), callback);

        /// <summary>The callback gets the event's first argument, read as T.</summary>
        public void On<T>(string eventName, Action<T> callback) =>
            Add(eventName, args => callback(args == null || args.Count == 0 ? default : args[0].ToObject<T>()));

        public void Emit(string eventName, params object[] args) => manager.Send(eventName, args);

        void Add(string eventName, Action<JArray> handler)
        {
            if (!handlers.TryGetValue(eventName, out var list))
                handlers[eventName] = list = new List<Action<JArray>>();
            list.Add(handler);
        }

        internal void Raise(string eventName, JArray args)
        {
            if (handlers.TryGetValue(eventName, out var list))
                foreach (var handler in list.ToArray())
                    handler(args);
        }

        static string Name(SocketIOEventTypes type) => type.ToString().ToLowerInvariant();
    }
}
