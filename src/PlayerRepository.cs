/*
 * Static helpers that call a game backend over HTTP with UnityWebRequest and hand back what it
 * returns. Each public method builds a URL from a base address and a route, sets the caller's
 * token as the raw Authorization header, and awaits the request. Most return the response body
 * text on success and null on failure. The two reset methods return an empty ApiResponse instead
 * of the body, and the log upload returns the error text on failure. No fields exist, so nothing
 * carries over from one call to the next.
 */
using UnityEngine.Networking;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using UnityEngine;

public static class PlayerRepository
{
    /// <summary>
    /// Posts an empty form to reset the battle count. Any request error, an HTTP error status
    /// included, yields null; otherwise a fresh, empty ApiResponse is returned.
    /// </summary>
    public static async Task<ApiResponse> ResetBtl(string currentAPI, string loginToken)
    {
        WWWForm data = new WWWForm();
        // The using block disposes the request even when the method returns from inside it.
        // currentAPI is joined straight to the route, so it must end with a slash for the URL to
        // form.
        using (UnityWebRequest www = UnityWebRequest.Post(currentAPI + "users/reset-battle-count", data))
        {
            // The token is sent exactly as given, with no scheme prefix added, so the caller must
            // pass whatever format the server expects.
            www.SetRequestHeader("Authorization", loginToken);
            await www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.Log(www.error);
                return null;
            }
            else
            {
                // The body is read only to log it; none of it reaches the returned ApiResponse.
                string json = www.downloadHandler.text;
                Debug.LogError("Success data : " + json);

                return new ApiResponse();
            }
        }
    }

    /// <summary>
    /// Sends seriesId with every league stat set to zero, to the same endpoint SetNewUserLeague
    /// uses. Field names, including "loose", must match what the server expects. As with ResetBtl,
    /// any request error returns null, and the response body is never parsed.
    /// </summary>
    public static async Task<ApiResponse> ResetLeague(string currentAPI, string loginToken, int seriesId)
    {
        WWWForm data = new WWWForm();
        data.AddField("seriesId", seriesId);
        data.AddField("rating", 0);
        data.AddField("battles", 0);
        data.AddField("wins", 0);
        data.AddField("loose", 0);
        data.AddField("draw", 0);
        data.AddField("maxStreak", 0);
        data.AddField("rewards", 0);
        // The route text must match the server path character for character, because it is
        // concatenated as is.
        using (UnityWebRequest www = UnityWebRequest.Post(currentAPI + "v2/users/update-user-leage-details", data))
        {
            www.SetRequestHeader("Authorization", loginToken);
            await www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.Log(www.error);

                return null;
            }
            else
            {
                string json = www.downloadHandler.text;
                Debug.LogError("Success data : " + json);

                return new ApiResponse();
            }
        }
    }

    /// <summary>
    /// A UnityWebRequest built from a URL alone defaults to GET and has no download handler. That
    /// is why a DownloadHandlerBuffer is attached before sending; without it, reading the text on
    /// success would fail.
    /// </summary>
    public static async Task<string> GetUserDetailsAPI(string currentAPI, string loginToken)
    {
        UnityWebRequest www = new UnityWebRequest(currentAPI + "users/get-user-details-v3");
        www.SetRequestHeader("Authorization", loginToken);
        www.downloadHandler = new DownloadHandlerBuffer();
        await www.SendWebRequest();

        // A non-null error stands for any failed request here, and the caller sees null rather
        // than partial text.
        if (www.error != null)
        {
            Debug.Log(www.error);

            return null;
        }
        else
        {
            string json = www.downloadHandler.text;
            Debug.LogError("GET USER DETAILS Success data : " + json);

            return json;
        }
    }

    /// <summary>
    /// The wallet address is appended as the last path segment; for example, "abc" gives currentAPI
    /// + "users/get-user/abc".
    /// </summary>
    public static async Task<string> GetUserDetailsAPI_New(string currentAPI, string loginToken, string walletAdress)
    {
        UnityWebRequest www = new UnityWebRequest(currentAPI + "users/get-user/" + walletAdress);
        www.SetRequestHeader("Authorization", loginToken);
        www.downloadHandler = new DownloadHandlerBuffer();
        await www.SendWebRequest();

        // The empty string is never returned, because both branches overwrite it: null on error,
        // the body text on success.
        string responseData = "";
        if (www.error != null)
        {
            Debug.LogError("GET USER DETAILS NEW Error : " + www.error);
            responseData = null;
        }
        else
        {
            responseData = www.downloadHandler.text;
            Debug.Log("GET USER DETAILS NEW Success data : " + responseData);               
        }

        return responseData;
    }

    /// <summary>
    /// Same GET pattern as the user-details call, but a successful body is returned without being
    /// logged.
    /// </summary>
    public static async Task<string> GetMatchingTime(string currentAPI, string loginToken)
    {
        UnityWebRequest www = new UnityWebRequest(currentAPI + "battle/get-matching-times");
        www.SetRequestHeader("Authorization", loginToken);
        www.downloadHandler = new DownloadHandlerBuffer();
        await www.SendWebRequest();

        string responseData = "";
        if (www.error != null)
        {
            Debug.LogError("GetMatchingTime Error : " + www.error);
            responseData = null;
        }
        else
        {
            responseData = www.downloadHandler.text;
        }

        return responseData;
    }

    /// <summary>
    /// Uses the same path pattern as GetUserDetailsAPI_New, with the wallet address as the final
    /// segment. It returns null on error and the raw body text on success.
    /// </summary>
    public static async Task<string> GetUserInDuel(string currentAPI, string loginToken, string walletAdress)
    {
        UnityWebRequest www = new UnityWebRequest(currentAPI + "users/get-user-in-duel/" + walletAdress);
        www.SetRequestHeader("Authorization", loginToken);
        www.downloadHandler = new DownloadHandlerBuffer();
        await www.SendWebRequest();

        string responseData = "";
        if (www.error != null)
        {
            Debug.LogError("GetUserInDuel Error : " + www.error);
            responseData = null;
        }
        else
        {
            responseData = www.downloadHandler.text;
            Debug.Log("GetUserInDuel Success data : " + responseData);
        }

        return responseData;
    }

    /// <summary>
    /// Plain authorized GET for the league list; the caller gets the unparsed JSON text or null.
    /// </summary>
    public static async Task<string> GetLeaguedata(string currentAPI, string loginToken)
    {
        UnityWebRequest www = new UnityWebRequest(currentAPI + "users/get-all-leagues");
        www.SetRequestHeader("Authorization", loginToken);
        www.downloadHandler = new DownloadHandlerBuffer();
        await www.SendWebRequest();

        if (www.error != null)
        {
            Debug.Log(www.error);

            return null;
        }
        else
        {
            string json = www.downloadHandler.text;
            Debug.LogError("Success data : " + json);

            return json;
        }
    }

    /// <summary>
    /// Plain authorized GET for the latest season; the caller gets the unparsed JSON text or null.
    /// </summary>
    public static async Task<string> GetLatestSeason(string currentAPI, string loginToken)
    {
        UnityWebRequest www = new UnityWebRequest(currentAPI + "season/get-latest-season");
        www.SetRequestHeader("Authorization", loginToken);
        www.downloadHandler = new DownloadHandlerBuffer();
        await www.SendWebRequest();

        if (www.error != null)
        {
            Debug.Log(www.error);

            return null;
        }
        else
        {
            string json = www.downloadHandler.text;
            Debug.LogError("Success data : " + json);

            return json;
        }
    }

    /// <summary>
    /// Posts the same zeroed form to the same route as ResetLeague. Unlike it, this returns the raw
    /// response text and tests error instead of result.
    /// </summary>
    public static async Task<string> SetNewUserLeague(string currentAPI, string loginToken, int seriesId)
    {
        WWWForm data = new WWWForm();
        data.AddField("seriesId", seriesId);
        data.AddField("rating", 0);
        data.AddField("battles", 0);
        data.AddField("wins", 0);
        data.AddField("loose", 0);
        data.AddField("draw", 0);
        data.AddField("maxStreak", 0);
        data.AddField("rewards", 0);
        using (UnityWebRequest www = UnityWebRequest.Post(currentAPI + "v2/users/update-user-leage-details", data))
        {
            www.SetRequestHeader("Authorization", loginToken);
            await www.SendWebRequest();

            if (www.error != null)
            {
                Debug.Log(www.error);

                return null;
            }
            else
            {
                string json = www.downloadHandler.text;
                Debug.LogError("Success data : " + json);

                return json;
            }
        }
    }

    /// <summary>
    /// Plain authorized GET for the series list; the caller gets the unparsed JSON text or null.
    /// </summary>
    public static async Task<string> GetSeriesDetails(string currentAPI, string loginToken)
    {
        UnityWebRequest www = new UnityWebRequest(currentAPI + "users/get-all-series");
        www.SetRequestHeader("Authorization", loginToken);
        www.downloadHandler = new DownloadHandlerBuffer();
        await www.SendWebRequest();

        if (www.error != null)
        {
            Debug.Log(www.error);

            return null;
        }
        else
        {
            string json = www.downloadHandler.text;
            Debug.LogError("Success data : " + json);

            return json;
        }
    }

    /// <summary>
    /// The three arguments go out as form fields named "dualId", "userWallet" and "oponentWallet".
    /// Those spellings are what the server receives, so they must match its field names.
    /// </summary>
    public static async Task<string> FourceEndBattle(string currentAPI, string loginToken, string dualId, string userAdress, string oppnentAdress)
    {
        WWWForm data = new WWWForm();
        data.AddField("dualId", dualId);
        data.AddField("userWallet", userAdress);
        data.AddField("oponentWallet", oppnentAdress);
        using (UnityWebRequest www = UnityWebRequest.Post(currentAPI + "battle/force-end-battle", data))
        {
            www.SetRequestHeader("Authorization", loginToken);
            await www.SendWebRequest();

            if (www.error != null)
            {
                Debug.Log(www.error);

                return null;
            }
            else
            {
                string json = www.downloadHandler.text;
                Debug.LogError("Success data : " + json);

                return json;
            }
        }
    }

    public static async Task<string> GetRoomName(string currentAPI, string loginToken, int gameMode, string serverStatus)
    {
        // Both values go into the query string as given; for example, gameMode 2 and serverStatus
        // "eu" give currentAPI + "game-rooms/random?mode=2&serverName=eu".
        UnityWebRequest www = new UnityWebRequest(currentAPI + "game-rooms/random?mode="+gameMode+"&serverName="+serverStatus);
        www.SetRequestHeader("Authorization", loginToken);
        www.downloadHandler = new DownloadHandlerBuffer();
        await www.SendWebRequest();

        if (www.error != null)
        {
            Debug.Log(www.error);

            return null;
        }
        else
        {
            string json = www.downloadHandler.text;
            Debug.LogError("Success data : " + json);

            return json;
        }
    }

    /// <summary>
    /// Reads the local client log, posts it as multipart form data to the full URL given, and
    /// deletes the file once the upload succeeds. A missing file yields null, success yields the
    /// response body, and a failed request yields the error text rather than null.
    /// </summary>
    public static async Task<string> UploadLoggerFile(string apiUrl,string loginToken)
    {
        // The log is expected at persistentDataPath/GameLogs/GameClientLog.txt, which stays valid
        // across sessions on each platform.
        string path = Application.persistentDataPath + "/GameLogs";
        string filePath = Path.Combine(path, "GameClientLog.txt");
        Debug.Log(filePath);

        if (!File.Exists(filePath))
        {
            Debug.LogError("File not found at: " + filePath);
            return null;
        }

        // The whole file is loaded into memory before sending, so memory use grows with the log
        // size.
        byte[] fileData = File.ReadAllBytes(filePath);
        string fileName = "GameClientLog.txt";

        WWWForm form = new WWWForm();

        form.AddField("file", fileName);
        
        // AddBinaryData makes the form multipart, sending the bytes as a file part named "file"
        // with a text/plain content type.
        form.AddBinaryData("file", fileData, fileName, "text/plain");

        UnityWebRequest www = UnityWebRequest.Post(apiUrl, form);
        www.SetRequestHeader("Authorization", loginToken);
        await www.SendWebRequest();

        if (www.result == UnityWebRequest.Result.Success)
        {
            Debug.Log("File upload successful!");
            // Deleting only after success keeps the log for a later retry when an upload fails.
            // After a success, further calls return null until the log is written again.
            File.Delete(filePath);
            return www.downloadHandler.text;
        }
        else
        {
            Debug.LogError("File upload error: " + www.error);
            return www.error;
        }
    }

    /// <summary>
    /// Gzip-compresses inputFile into outputFile, creating the output or overwriting an existing
    /// one.
    /// </summary>
    private static void CompressFile(string inputFile, string outputFile)
    {
        using (FileStream originalFileStream = File.OpenRead(inputFile))
        {
            using (FileStream compressedFileStream = File.Create(outputFile))
            {
                // The gzip stream is nested innermost so it is disposed first, writing its final
                // block and trailer before the file stream closes. Reversing the order would leave
                // a truncated archive.
                using (GZipStream gzipStream = new GZipStream(compressedFileStream, CompressionLevel.Optimal))
                {
                    originalFileStream.CopyTo(gzipStream);
                }
            }
        }
    }

    /// <summary>
    /// Sends an empty POST form; only the route and token identify the claim. It returns the body
    /// text, or null on error.
    /// </summary>
    public static async Task<string> ClaimDailyLoginReward(string currentAPI,string token)
    {
        WWWForm data = new WWWForm();
        using (UnityWebRequest www = UnityWebRequest.Post(currentAPI + "rewards/claim-daily-login-reward", data))
        {
            www.SetRequestHeader("Authorization", token);
            await www.SendWebRequest();

            if (www.error != null)
            {
                Debug.LogError("Error: " + www.error);
                return null;
            }
            else
            {

                return www.downloadHandler.text;
            }
        }
    }

    public static async Task<string> GetDailyUnclaimedRewards(string currentAPI,string token)
    {
        // UnityWebRequest.Get attaches a download buffer by itself, so no handler is set by hand
        // here.
        using (UnityWebRequest www = UnityWebRequest.Get(currentAPI + "rewards/daily-unclaimed-rewards"))
        {
            www.SetRequestHeader("Authorization", token);
           
            await www.SendWebRequest();

            if (www.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError("Error: " + www.error);
                return null;
            }
            else
            {
                return www.downloadHandler.text;
            }
        }
    }

    /// <summary>
    /// rewardId becomes the last path segment; for example, "r1" gives currentAPI +
    /// "rewards/claim-reward/r1".
    /// </summary>
    public static async Task<string> ClaimReward(string currentAPI, string token, string rewardId)
    {
        string apiUrl = currentAPI + "rewards/claim-reward/" + rewardId;
        // The request is a PUT with an empty string body, so no payload goes out and the route
        // alone names the reward.
        using (UnityWebRequest request = UnityWebRequest.Put(apiUrl,""))
        {
            request.SetRequestHeader("Authorization", token);
            await request.SendWebRequest();

            if (request.result != UnityWebRequest.Result.Success)
            {
                Debug.LogError("Error: " + request.error);
                return null;
            }
            else
            {
                return request.downloadHandler.text;
            }
        }
    }
}
