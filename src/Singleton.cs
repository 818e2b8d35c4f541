using UnityEngine;

/// <summary>
/// Base of the persistent managers: the first instance is kept across scene loads, and a later
/// one (a scene loaded again) destroys its own object.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = (T)this;
        DontDestroyOnLoad(gameObject);
    }
}
