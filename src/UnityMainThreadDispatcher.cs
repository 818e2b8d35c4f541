using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs coroutines handed to it from the network callbacks on the main thread, one after the other,
/// each after its delay.
/// </summary>
public class UnityMainThreadDispatcher : MonoBehaviour
{
    static UnityMainThreadDispatcher instance;
    readonly Queue<KeyValuePair<IEnumerator, float>> queue = new Queue<KeyValuePair<IEnumerator, float>>();
    bool running;

    static UnityMainThreadDispatcher Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<UnityMainThreadDispatcher>();
                if (instance == null)
                {
                    var go = new GameObject("UnityMainThreadDispatcher");
                    instance = go.AddComponent<UnityMainThreadDispatcher>();
                    DontDestroyOnLoad(go);
                }
            }
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null) instance = this;
    }

    /// <summary>Queues the ability coroutine; it starts after the ones before it have finished.</summary>
    public static void ScheduleAbility(IEnumerator ability, float delay)
    {
        var dispatcher = Instance;
        dispatcher.queue.Enqueue(new KeyValuePair<IEnumerator, float>(ability, delay));
        if (!dispatcher.running)
            dispatcher.StartCoroutine(dispatcher.RunQueue());
    }

    IEnumerator RunQueue()
    {
        running = true;
        while (queue.Count > 0)
        {
            var next = queue.Dequeue();
            if (next.Value > 0) yield return new WaitForSeconds(next.Value);
            yield return StartCoroutine(next.Key);
        }
        running = false;
    }
}
