/*
 * Keeps one persistent AvatarInfoAPI component that sends authorized requests to the server at
 * UserRegisterationManager.currentAPI: a bodyless PUT to users/set-tcg-first-login-to-false and a
 * form POST to users/set-user-avatar carrying the chosen name and index. Each request sends the
 * PlayerPrefs value stored under LoginToken as the Authorization header. Each method returns null
 * only on a connection error; any other result, HTTP errors included, logs the body and yields an
 * empty ApiResponse. GetFuelData and FuelData mirror a reply with success, message and a nested
 * fuel_won value.
 */
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.Networking;
using System.Threading.Tasks;

[System.Serializable]
public class GetFuelData
{
    public bool success;
    public string message;
    public FuelData data;
}

// Create a separate class for the 'data' structure
[System.Serializable]
public class FuelData
{
    public float fuel_won;
}

public class AvatarInfoAPI : MonoBehaviour
{
    public static AvatarInfoAPI instance;
    public int fuelAmount;
    public int duelID;

    /// <summary>
    /// Keeps the first non-zero value: once duelID is set, later calls are ignored, while passing 0
    /// leaves it open for a later call.
    /// </summary>
    public void SetDuelID(int value)
    {
        if (duelID == 0)
        {
            duelID = value;
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(this);
        // The first instance claims the static slot, and any later copy destroys its own
        // GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public async Task<ApiResponse> UpdateNewLoginStatus()
    {
        using (UnityWebRequest request = UnityWebRequest.Put(UserRegisterationManager.currentAPI + "users/set-tcg-first-login-to-false", ""))
        {
            request.SetRequestHeader("Authorization", PlayerPrefs.GetString("LoginToken"));
            await request.SendWebRequest();
            if (request.result == UnityWebRequest.Result.ConnectionError)
            {
                Debug.Log(request.error);
                return null;
            }
            else
            {
                string jsonString = request.downloadHandler.text;


                Debug.LogError("Success data : " + jsonString);
                return new ApiResponse();
            }
        }
    }

    public async Task<ApiResponse> UpdateAvatarAPI(string name, int index)
    {
        WWWForm param = new WWWForm();
        param.AddField("name", name);
        param.AddField("index", index);
        using UnityWebRequest request = UnityWebRequest.Post(UserRegisterationManager.currentAPI + "users/set-user-avatar", param);

        request.SetRequestHeader("Authorization", PlayerPrefs.GetString("LoginToken"));
        await request.SendWebRequest();
        if (request.result == UnityWebRequest.Result.ConnectionError)
        {
            Debug.Log(request.error);
            return null;
        }
        else
        {
            string jsonString = request.downloadHandler.text;
            Debug.LogError("Success data : " + jsonString);
            return new ApiResponse();
        }
    }
}
