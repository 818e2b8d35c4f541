/*
 * Shows an offline popup and reacts to the connection changes reported by
 * InternetCheckingManager's connection tester, which it subscribes to in Awake and unsubscribes
 * from in OnDestroy. Losing the connection during a started game shows the popup and loads the
 * _Home scene; in every other case, and when the connection returns, the popup is hidden. In
 * matches outside casual AI play where Fusion was shut down, regaining the connection instead
 * waits five seconds and then starts the Fusion client once, unless the popup has already been
 * shown. The cancellation token source ends that wait if the object is destroyed.
 */
using System.Threading;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;

public class InternetCheck : MonoBehaviour
{
    public static InternetCheck Singleton;

    [SerializeField]
    [FormerlySerializedAs("_container")]
    private GameObject container;
    public GameObject greenDot;

    private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

    [FormerlySerializedAs("IsFusionShutdown")]
    public bool isFusionShutdown = false;
    public bool isFusionStarted = false;
    public TMPro.TextMeshProUGUI noteText;

    public bool NetworkPopupShowned = false;

    void Awake()
    {
        // The first instance is kept and any later one destroys its own GameObject.
        if (Singleton == null)
        {
            Singleton = this;
        }
        else
        {
            Destroy(gameObject);
        }

        InternetCheckingManager.Instance._connectionTester.onInternetUpdate.AddListener(OnNetworkStatusChanged);
    }

    private void Start()
    {
        // The note text is picked by ForceJapanese.
        if (!ProjectSetting.Singleton.ForceJapanese())
            noteText.text = "You are offline. Please wait for reconnect...";
        if (ProjectSetting.Singleton.ForceJapanese())
            noteText.text = "オフラインです。 再接続するまでお待ちください...";
    }

    private void Show()
    {
        container.SetActive(true);

        NetworkPopupShowned = true;

        // Showing the popup also loads the _Home scene, which leaves the match.
        SceneManager.LoadScene("_Home");
    }

    private void Hide()
    {
        container.SetActive(false);
    }

    public async void OnNetworkStatusChanged(
    bool status
    )
    {
        // In a casual AI match there is no reconnect step; only showing or hiding happens.
        if (OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.Casual && PhotonNetworkManager.Instance.AI)
        {
            DemoHumanPlayer instance = DemoHumanPlayer.Instance;

            // When no game has started, or there is no DemoHumanPlayer, the popup is hidden
            // whatever the status.
            if (instance != null && instance.IsGameStarted())
            {
                if (status == true)
                {
                    Hide();
                }
                else
                {
                    Show();
                }
            }
            else
            {
                Hide();
            }
        }
        else
        {
            DemoHumanPlayer instance = DemoHumanPlayer.Instance;

            if (instance != null && instance.IsGameStarted())
            {
                if (status == true)
                {
                    // When Fusion was shut down, this path restarts the client instead of hiding
                    // the popup.
                    if (isFusionShutdown)
                    {
                        // isFusionStarted is set only after State_StartClient runs, so the client
                        // is started at most once.
                        if (!isFusionStarted)
                        {
                            try
                            {
                                // If OnDestroy cancels the token during the five-second wait, the
                                // resulting cancellation exception is caught and printed below.
                                await Task.Delay(5000, _cancellationTokenSource.Token);
                                Debug.LogError("hERE tHIS SHOULD CALL");
                                if (!NetworkPopupShowned)
                                {
                                    Fusion.Sample.DedicatedServer.ClientManager.Singleton.State_StartClient();
                                    isFusionStarted = true;
                                }
                            }
                            catch (System.Exception e)
                            {
                                print(">>>>> " + e.Message);
                            }
                        }
                    }
                    else
                    {
                        Hide();
                    }


                }

                else
                {
                    Show();
                }
            }
            else
            {
                Hide();
            }
        }
    }

    void OnDestroy()
    {
        // The token is cancelled only once, so a pending reconnect wait ends when this object goes
        // away.
        if (!_cancellationTokenSource.IsCancellationRequested)
        {
            _cancellationTokenSource.Cancel();
        }
        InternetCheckingManager.Instance._connectionTester.onInternetUpdate.RemoveListener(OnNetworkStatusChanged);
    }
}
