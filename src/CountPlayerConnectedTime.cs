/*
 * Measures how long a connection attempt takes and hands the result to SocketHandler.
 * StartConnectingTimer runs a coroutine that resets connectingTime and adds each frame's delta
 * time to it. StopConnectingTimer, also reached through OnMatchingTextDisplayed, needs a prior
 * start; it stops that coroutine and copies the elapsed seconds to
 * SocketHandler.Instance.totalTimer when that instance exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CountPlayerConnectedTime : MonoBehaviour
{
    public static CountPlayerConnectedTime instance;
    private Coroutine connectingTimerCoroutine;
    public float connectingTime = 0;

    /// <summary>
    /// A newer instance replaces the existing one by destroying the older object, then survives
    /// scene loads.
    /// </summary>
    private void Awake()
    {
        if (instance != null)
        {
            Destroy(instance.gameObject);
            instance = this;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(gameObject);
    }

    public void StartConnectingTimer()
    {
        connectingTimerCoroutine = StartCoroutine(ConnectingTimerCoroutine());
    }

    private IEnumerator ConnectingTimerCoroutine()
    {
        connectingTime = 0;
        while (true)
        {
            connectingTime += Time.deltaTime;
            yield return null;
        }
    }

    public void StopConnectingTimer()
    {
        StopCoroutine(connectingTimerCoroutine);

        float timeToMatching = connectingTime;

        if (SocketHandler.Instance != null)
        {
            Debug.Log("Connecting time: " + timeToMatching);
            SocketHandler.Instance.totalTimer = timeToMatching;
        }
    }

    public void OnMatchingTextDisplayed()
    {
        StopConnectingTimer();
    }
}
