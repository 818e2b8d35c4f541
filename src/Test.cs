using UnityEngine;

public class Test : MonoBehaviour
{
    [SerializeField] private GameObject dialog;

    private void Start()
    {
        
    }

    /// <summary>
    /// Logs each status change, then hides the dialog when online and shows it when offline.
    /// </summary>
    public void OnNetworkChanged(bool networkStatus)
    {
        print(LogX.CreateLog(this, networkStatus.ToString()));
        if (networkStatus)
        {
            dialog.SetActive(false);
        }
        else
        {
            dialog.SetActive(true);
        }
    }

    /// <summary>
    /// Overload with no arguments for events that pass no value; it only logs.
    /// </summary>
    public void OnNetworkChanged()
    {
        print(LogX.CreateLog(this, "Network Status Changed"));
    }
}
