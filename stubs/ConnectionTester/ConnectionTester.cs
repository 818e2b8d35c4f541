// Stand-in for the ConnectionTester asset (global namespace): a component that checks whether a
// host answers, by opening a TCP connection to it (timeout 2 s), and polls it every
// `checkInterval` seconds of simulated time while enabled. `net(callback)` checks once; both
// report on the main thread, and onInternetUpdate is raised whenever the known state changes (the
// first result included). Checks count as requests in flight, so the player loop waits for them
// as it does for web requests.
//
// Setting: the environment variable CONNECTION_TEST_HOST, when set, replaces the host the game
// asks for (ipToTest). It takes "host", "host:port" or a URL such as "http://127.0.0.1:5000/api/";
// the port is 80 unless given (443 for an https URL). The start and the tests point it at this
// machine (the backend stand-in).
using System;
using System.Collections;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

public class ConnectionTester : MonoBehaviour
{
    public const string HostSetting = "CONNECTION_TEST_HOST";

    [Serializable] public class InternetEvent : UnityEvent<bool> { }

    public InternetEvent onInternetUpdate = new InternetEvent();
    public float checkInterval = 2f;
    string host = "www.google.com";
    bool? reachable;

    /// <summary>The tester on `go`, added if it has none.</summary>
    public static ConnectionTester GetInstance(GameObject go) => go.GetComponent<ConnectionTester>() ?? go.AddComponent<ConnectionTester>();

    /// <summary>Sets the host to check (unless CONNECTION_TEST_HOST overrides it).</summary>
    public ConnectionTester ipToTest(string address)
    {
        host = address;
        return this;
    }

    /// <summary>Checks once and calls back with the result on the main thread.</summary>
    public void net(Action<bool> callback) => Check(result =>
    {
        Record(result);
        callback?.Invoke(result);
    });

    void OnEnable() => StartCoroutine(Poll());
    void OnDisable() => StopAllCoroutines();

    IEnumerator Poll()
    {
        while (true)
        {
            bool? result = null;
            Check(r => result = r);
            yield return new WaitUntil(() => result.HasValue);
            Record(result.Value);
            yield return new WaitForSeconds(checkInterval);
        }
    }

    void Record(bool result)
    {
        if (reachable == result) return;
        reachable = result;
        onInternetUpdate.Invoke(result);
    }

    void Check(Action<bool> done)
    {
        (string name, int port) = Target();
        Interlocked.Increment(ref Host.requestsInFlight);
        Action<Action> post = Host.Poster();
        Task.Run(async () =>
        {
            bool ok;
            try
            {
                using var client = new TcpClient();
                using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(2));
                await client.ConnectAsync(name, port, timeout.Token);
                ok = client.Connected;
            }
            catch (Exception) { ok = false; }
            post(() =>
            {
                if (this != null) done(ok);
            });
            // Counted down once the answer is queued, so an answer to a player that has since been
            // reset does not hold up the next one.
            Interlocked.Decrement(ref Host.requestsInFlight);
        });
    }

    (string, int) Target()
    {
        string address = Environment.GetEnvironmentVariable(HostSetting);
        if (string.IsNullOrEmpty(address)) address = host;
        if (Uri.TryCreate(address, UriKind.Absolute, out Uri uri) && !string.IsNullOrEmpty(uri.Host) && address.Contains("://"))
            return (uri.Host, uri.Port);
        int colon = address.LastIndexOf(':');
        if (colon > 0 && int.TryParse(address.Substring(colon + 1), out int port)) return (address.Substring(0, colon), port);
        return (address, 80);
    }
}
