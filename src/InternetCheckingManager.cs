/*
 * Keeps the first instance alive across scene loads while later copies destroy their object, and
 * on start gets a connection tester from its game object, aimed at a public host.
 */
using UnityEngine;

public class InternetCheckingManager : MonoBehaviour
{
    public static InternetCheckingManager Instance;
    public ConnectionTester _connectionTester;
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        _connectionTester = ConnectionTester.GetInstance(gameObject).ipToTest("www.google.com");
    }
}
