/*
 * Tests of sign-in, game logging and the PlayerRepository calls, each run against its own local
 * backend that BackendFixture starts and disposes at the end of the test. The fixture signs the
 * device in first, and every later request takes the token from PlayerPrefs and the API base from
 * UserRegisterationManager. Host advances frames until a condition holds or a time runs out, and
 * the tests assert its result. Repository coroutines are driven to a string result by
 * BackendFixture.Await.
 */
using System.IO;
using Backend;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class LoginTests
{
    // A2: the device signs in over the socket; token, user and decks are stored, the flags set.
    [Fact]
    public void DeviceLoginStoresTokenUserAndTheServersDecks()
    {
        using var backend = new BackendFixture();
        backend.SignIn();
        string token = PlayerPrefs.GetString("LoginToken");
        Assert.False(string.IsNullOrEmpty(token));
        Assert.Equal(token, UserStatics.userToken);
        Assert.True(UserStatics.user.new_login);
        Assert.StartsWith("0x", UserStatics.walletAddress);
        Assert.True(UserRegisterationManager.LoggedIn);

        // Decks saved the way the deck builder saves them come back on the next sign-in.
        var form = new WWWForm();
        form.AddField("json", "[{\"name\":\"NEW DECK\",\"cards\":[]}]");
        var save = UnityWebRequest.Post(UserRegisterationManager.currentAPI + "users/create-update-deck", form);
        // The header carries the stored token exactly as sign-in saved it, with nothing added.
        save.SetRequestHeader("Authorization", token);
        var sending = save.SendWebRequest();
        // The request only advances while Host runs frames, so a request that never finishes fails
        // this assertion.
        Assert.True(Host.RunUntil(() => sending.isDone));
        // Kept so the second sign-in can be checked to reach the same account.
        string wallet = UserStatics.walletAddress;

        // The reset comes before the second sign-in, so the wallet and the deck file checked below
        // come from that sign-in.
        Engine.Fresh();
        backend.SignIn();
        Assert.Equal(wallet, UserStatics.walletAddress);
        // The deck file is read only after the second sign-in, so its first entry must be the deck
        // saved above.
        Assert.Equal("NEW DECK", (string)JArray.Parse(File.ReadAllText(Application.persistentDataPath + "/decks.json"))[0]["name"]);
    }

    // A3: every log line goes to the file; the upload posts it to the server, which keeps it; after
    // an upload that gets no answer (the file had gone, so there was nothing to send) logging goes on.
    [Fact]
    public void GameLoggerWritesUploadsAndClearsTheLog()
    {
        using var backend = new BackendFixture();
        backend.SignIn();
        GameLogger logger = null;
        Host.Load(() => logger = new GameObject("GameLogger").AddComponent<GameLogger>());
        string file = Path.Combine(Application.persistentDataPath, "GameLogs", "GameClientLog.txt");
        // FileShare.ReadWrite lets this read open the file while another handle still has it open
        // for writing.
        string Read() { using var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)); return reader.ReadToEnd(); }

        Debug.Log("first line");
        Assert.Contains("first line", Read());

        logger.UploadLogFile();
        // The upload finishes over several frames: the test waits up to 10 for the server to hold
        // one log and for the file to have lost the uploaded line.
        Assert.True(Host.RunUntil(() => backend.Server.Logs.Count == 1 && !Read().Contains("first line"), 10));
        Assert.Contains("first line", backend.Server.Logs[0].Value);
        // Each stored log is a key and value pair whose key is the signed-in wallet address.
        Assert.Equal(UserStatics.walletAddress, backend.Server.Logs[0].Key);

        Debug.Log("second line");
        Assert.Contains("second line", Read());
        logger.ClearLogs();
        Assert.DoesNotContain("second line", Read());

        // With the file gone the next upload has nothing to send, and RunFor(1) lets it end before
        // logging resumes.
        File.Delete(file);
        logger.UploadLogFile();
        Host.RunFor(1);
        Debug.Log("after the upload");
        Assert.Contains("after the upload", Read());
        // An exception thrown in any frame, including during the failed upload, would show up in
        // this list.
        Assert.Empty(Host.Exceptions);
    }

    // B4: PlayerRepository's calls answer from what the server holds; a dead server gives null.
    [Fact]
    public void PlayerRepositoryCallsAnswerFromTheServer()
    {
        using var backend = new BackendFixture();
        backend.SignIn();
        // All three values come from the single sign-in above and are reused by every call below.
        string api = UserRegisterationManager.currentAPI, token = PlayerPrefs.GetString("LoginToken"), wallet = UserStatics.walletAddress;

        Assert.NotNull(BackendFixture.Await(PlayerRepository.ResetBtl(api, token)));
        Assert.NotNull(BackendFixture.Await(PlayerRepository.ResetLeague(api, token, 1)));
        Assert.Contains("\"success\":true", BackendFixture.Await(PlayerRepository.SetNewUserLeague(api, token, 1)));
        var details = JObject.Parse(BackendFixture.Await(PlayerRepository.GetUserDetailsAPI_New(api, token, wallet)));
        Assert.Equal("Trial", (string)details["data"]["league_data"]["leagueName"]);
        Assert.Equal(wallet, (string)JObject.Parse(BackendFixture.Await(PlayerRepository.GetUserDetailsAPI(api, token)))["data"]["walletAddress"]);
        Assert.Equal(16, (int)JObject.Parse(BackendFixture.Await(PlayerRepository.GetMatchingTime(api, token)))["data"]["FREE_MATCH"]);
        Assert.False((bool)JObject.Parse(BackendFixture.Await(PlayerRepository.GetUserInDuel(api, token, wallet)))["data"]["in_duel"]);
        Assert.Equal(16, ((JArray)JObject.Parse(BackendFixture.Await(PlayerRepository.GetLeaguedata(api, token)))["data"]).Count);
        Assert.Equal(1, (int)JObject.Parse(BackendFixture.Await(PlayerRepository.GetLatestSeason(api, token)))["data"]["seasonId"]);
        Assert.Equal(1, (int)JObject.Parse(BackendFixture.Await(PlayerRepository.GetSeriesDetails(api, token)))["data"]["count"]);
        Assert.Contains("\"success\":true", BackendFixture.Await(PlayerRepository.FourceEndBattle(api, token, "0", wallet, "")));
        // The first player waits in a room and the next one is sent to it.
        string room = BackendFixture.Await(PlayerRepository.GetRoomName(api, token, 1, "eu"));
        // The same league and region asked for twice gives back the same room name.
        Assert.Equal(room, BackendFixture.Await(PlayerRepository.GetRoomName(api, token, 1, "eu")));

        // One daily claim leaves exactly one unclaimed row, and claiming that row by its id brings
        // the count from 1 to 0.
        BackendFixture.Await(PlayerRepository.ClaimDailyLoginReward(api, token));
        var unclaimed = JObject.Parse(BackendFixture.Await(PlayerRepository.GetDailyUnclaimedRewards(api, token)));
        Assert.Equal(1, (int)unclaimed["data"]["count"]);
        string claimed = BackendFixture.Await(PlayerRepository.ClaimReward(api, token, (string)unclaimed["data"]["rows"][0]["id"]));
        Assert.True((bool)JObject.Parse(claimed)["success"]);
        Assert.Equal(0, (int)JObject.Parse(BackendFixture.Await(PlayerRepository.GetDailyUnclaimedRewards(api, token)))["data"]["count"]);

        // A rejected token gives null, as does a server that was started and then stopped, since
        // its address no longer answers.
        Assert.Null(BackendFixture.Await(PlayerRepository.GetLeaguedata(api, "wrong token")));
        var stopped = new BackendServer();
        string deadApi = stopped.Start();
        stopped.Stop();
        Assert.Null(BackendFixture.Await(PlayerRepository.GetLeaguedata(deadApi, token)));
    }
}
