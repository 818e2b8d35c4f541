using System;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Signs the player in on start: the device id goes to the game server over the socket, the
/// returned token is stored, then the user details and the decks are fetched. The splash waits on
/// getUserDetail, Getdeck and Settoken.
/// </summary>
public class UserRegisterationManager : MonoBehaviour
{
    public static UserRegisterationManager instance;

    /// <summary>
    /// REST base address of the game server, from the GAME_API_URL setting.
    /// </summary>
    public static string currentAPI => Environment.GetEnvironmentVariable("GAME_API_URL") ?? "http://localhost:3000/api/";
    public static string CurrentVersion = Application.version;
    public static bool LoggedIn;

    public bool getUserDetail;
    public bool Getdeck;
    public bool Settoken;
    public bool getuserData;

    private void Awake()
    {
        // The newest instance wins, so a splash loaded again signs in again.
        if (instance != null)
        {
            Destroy(instance.gameObject);
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        SocketHandler socket = SocketHandler.Instance ? SocketHandler.Instance : new GameObject("SocketHandler").AddComponent<SocketHandler>();
        var device = new DeviceIdData { device = SystemInfo.deviceUniqueIdentifier, type = "guest" };
        // The socket side is served at the root of the API's host.
        socket.Login(new Uri(new Uri(currentAPI), "/socket.io/"), device, OnLogin);
    }

    private async void OnLogin(SocketLoginResponse response)
    {
        string token = response.data.access_token;
        PlayerPrefs.SetString("LoginToken", token);
        UserStatics.userToken = token;
        UserStatics.user = response.data.user;
        UserStatics.walletAddress = response.data.user.walletAddress;
        UserStatics.isWeb2User = response.data.user.isWeb2User;
        Settoken = true;

        getUserDetail = await PlayerRepository.GetUserDetailsAPI_New(currentAPI, token, UserStatics.walletAddress) != null;
        Getdeck = await GetDecks(token);
        LoggedIn = getUserDetail && Getdeck;
    }

    /// <summary>
    /// Writes the server's deck list to decks.json, the file the home and deck scenes read.
    /// </summary>
    private async Task<bool> GetDecks(string token)
    {
        using (UnityWebRequest www = UnityWebRequest.Get(currentAPI + "users/get-decks"))
        {
            www.SetRequestHeader("Authorization", token);
            await www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError("Get decks Error : " + www.error);
                return false;
            }
            File.WriteAllText(Application.persistentDataPath + "/decks.json", JObject.Parse(www.downloadHandler.text)["data"].ToString());
            return true;
        }
    }

    [Serializable]
    public class MyClassOfPostingEmail
    {
        public string email;

        public MyClassOfPostingEmail GetEmaildata(string email)
        {
            this.email = email;
            return this;
        }
    }

    [Serializable]
    public class MyClassOfPostingOTP
    {
        public string email;
        public string otp;

        public MyClassOfPostingOTP GetdataFromClass(string email, string otp)
        {
            this.email = email;
            this.otp = otp;
            return this;
        }
    }
}
