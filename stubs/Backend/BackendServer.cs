// Stands in for the game's backend server: its REST API (under /api/) and its socket side
// (/socket.io/, spoken by the BestHTTP SocketIO3 stand-in). A small in-memory HTTP server on
// 127.0.0.1 that keeps users, decks, league stats, rewards and uploaded logs, and answers each
// endpoint in the shape the game's code parses, from what earlier calls stored.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Backend
{
    public partial class BackendServer
    {
        // Seed data: the league ladder (name and lowest rating), the series, the matching times.
        static readonly string[] LeagueNames = { "Trial", "Bronze 1", "Bronze 2", "Bronze 3", "Silver 1", "Silver 2", "Silver 3",
            "Gold 1", "Gold 2", "Gold 3", "Pink 1", "Pink 2", "Pink 3", "Diamond 1", "Diamond 2", "Diamond 3" };
        static readonly int[] LeagueMins = { 0, 1000, 1500, 2000, 2800, 3600, 4400, 5300, 6200, 7100, 8000, 9000, 10000, 10800, 11500, 11900 };
        const int TopRating = 12299;
        static readonly object[] Series = { new { id = 1, name = "Series 1" } };
        public int LeagueMatchingTime = 30, FreeMatchingTime = 16;

        partial class User
        {
            public int id, avatarIndex, seriesId = 1, rating, battles, wins, loses, draws, maxStreak, rewards, battleCount, duelId;
            public string device, type, wallet, name = "", email = "", avatarName = "", opponent;
            public bool newLogin = true;
            public double fuel = 100, xeta;
            public JToken decks = new JArray();
        }

        class Reward
        {
            public int id, user_id, daily_reward_type_id = 1;
            public DateTime login_date;
            public bool is_claimed, is_minted;
            public object claimed_at;
            public string txn_hash;
        }

        readonly List<User> users = new List<User>();
        readonly Dictionary<string, User> tokens = new Dictionary<string, User>();
        readonly Dictionary<string, User> sessions = new Dictionary<string, User>();
        readonly List<Reward> rewards = new List<Reward>();
        readonly Dictionary<string, string> waitingRooms = new Dictionary<string, string>();
        readonly DateTime seasonStart = DateTime.UtcNow.Date;
        int nextRoom = 1;
        HttpListener listener;

        /// <summary>Every uploaded client log: the uploader's wallet and the file's text.</summary>
        public readonly List<KeyValuePair<string, string>> Logs = new List<KeyValuePair<string, string>>();
        /// <summary>http://127.0.0.1:PORT/api/ once started.</summary>
        public string ApiUrl { get; private set; }

        public string Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Task.Run(Serve);
            return ApiUrl = $"http://127.0.0.1:{port}/api/";
        }

        public void Stop() => listener?.Close();

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            int status;
            object reply;
            try
            {
                byte[] body;
                using (var memory = new MemoryStream()) { request.InputStream.CopyTo(memory); body = memory.ToArray(); }
                lock (users)
                {
                    string path = request.Url.AbsolutePath;
                    if (path.StartsWith("/socket.io"))
                        (status, reply) = Socket(JObject.Parse(Encoding.UTF8.GetString(body)));
                    else if (path.StartsWith("/api/"))
                        (status, reply) = Api(request.HttpMethod, path.Substring(5), request, body);
                    else
                        (status, reply) = ServeFile(path) ?? (404, new { success = false, msg = "Not found" });
                }
            }
            catch (Exception e)
            {
                (status, reply) = (400, new { success = false, msg = e.Message, message = e.Message });
            }
            byte[] bytes = reply as byte[] ?? Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        // ---- socket side: each POST carries {sid, event, args}; the answer lists the events to raise.
        (int, object) Socket(JObject message)
        {
            string sid = (string)message["sid"], name = (string)message["event"];
            JToken arg = message["args"]?.FirstOrDefault();
            if (name == "connect")
            {
                sid = Guid.NewGuid().ToString("N");
                sessions[sid] = null;
                return (200, new[] { new { @event = "connect", args = new object[] { new { sid } } } });
            }
            if (sid == null || !sessions.ContainsKey(sid))
                return (400, new { message = "Not connected" });
            if (name == "disconnect")
            {
                sessions.Remove(sid);
                return (200, new object[0]);
            }
            if (name == "login")
            {
                string device = (string)arg?["device"];
                if (string.IsNullOrEmpty(device))
                    return (400, new { message = "Device id missing" });
                User user = users.FirstOrDefault(u => u.device == device);
                if (user == null)
                {
                    user = new User { id = users.Count + 1, device = device, type = (string)arg["type"], wallet = NewToken(20) };
                    users.Add(user);
                }
                sessions[sid] = user;
                string token = NewToken(32);
                tokens[token] = user;
                var login = new
                {
                    data = new
                    {
                        access_token = token,
                        refresh_token = NewToken(32),
                        user = new { id = user.id, name = user.name, walletAddress = user.wallet, new_login = user.newLogin, isWeb2User = true },
                        restrict = false,
                        new_login = user.newLogin
                    }
                };
                return (200, new[] { new { @event = "login", args = new object[] { login } } });
            }
            return HomeSocket(sessions[sid], name, arg) ?? MatchSocket(sessions[sid], name, arg) ?? (200, new object[0]);
        }

        static string NewToken(int bytes)
        {
            var data = new byte[bytes];
            Random.Shared.NextBytes(data);
            return (bytes == 20 ? "0x" : "") + Convert.ToHexString(data).ToLowerInvariant();
        }

        // ---- REST side
        (int, object) Api(string method, string path, HttpListenerRequest request, byte[] body)
        {
            if (method == "GET" && path == "season/get-latest-season")
                return (200, new { success = true, data = Season(), msg = "Latest season" });
            if (method == "GET" && path == "users/random-tips")
                return (200, RandomTip());
            if (method == "GET" && path == "item/v2/get-tcg-version")
                return (200, Versions());
            string auth = request.Headers["Authorization"] ?? "";
            if (auth.StartsWith("Bearer ")) auth = auth.Substring(7);
            if (!tokens.TryGetValue(auth, out User me))
                return (401, new { success = false, msg = "Unauthorized" });
            var form = new Dictionary<string, string>();
            var files = new Dictionary<string, byte[]>();
            ReadForm(request.ContentType, body, form, files);
            string route = method + " " + path;
            string last = path.Substring(path.LastIndexOf('/') + 1);

            switch (route)
            {
                case "POST users/reset-battle-count":
                    me.battleCount = 0;
                    return (200, new { success = true, msg = "Battle count reset" });
                case "POST v2/users/update-user-leage-details":
                    me.seriesId = int.Parse(form["seriesId"]);
                    me.rating = int.Parse(form["rating"]);
                    me.battles = int.Parse(form["battles"]);
                    me.wins = int.Parse(form["wins"]);
                    me.loses = int.Parse(form["loose"]);
                    me.draws = int.Parse(form["draw"]);
                    me.maxStreak = int.Parse(form["maxStreak"]);
                    me.rewards = int.Parse(form["rewards"]);
                    return (200, new { success = true, msg = "League details updated" });
                case "GET users/get-user-details-v3":
                    return (200, new { sucess = true, data = DetailsV3(me), msg = "User details" });
                case "GET battle/get-matching-times":
                    return (200, new { success = true, data = new { LEAGUE = LeagueMatchingTime, FREE_MATCH = FreeMatchingTime }, message = "Matching times" });
                case "GET users/get-all-leagues":
                    return (200, new { success = true, data = Enumerable.Range(0, LeagueNames.Length).Select(League), msg = "All leagues" });
                case "GET users/get-all-series":
                    return (200, new { success = true, data = new { count = Series.Length, rows = Series }, msg = "All series" });
                case "POST battle/force-end-battle":
                    int duel = int.Parse(form["dualId"]);
                    var ended = users.Where(u => u.duelId == duel && duel != 0 && (u.wallet == form["userWallet"] || u.wallet == form["oponentWallet"])).ToList();
                    ended.ForEach(u => { u.duelId = 0; u.opponent = null; });
                    if (ended.Count > 0) duelWinners[form["dualId"]] = form["oponentWallet"];
                    return (200, new { success = true, msg = ended.Count > 0 ? "Battle ended" : "No running battle" });
                case "POST client/create-log":
                    if (!files.TryGetValue("file", out byte[] log))
                        return (400, new { success = false, msg = "File missing" });
                    Logs.Add(new KeyValuePair<string, string>(me.wallet, Encoding.UTF8.GetString(log)));
                    return (200, new { success = true, msg = "Log uploaded" });
                case "POST users/create-update-deck":
                    me.decks = JToken.Parse(form["json"]);
                    return (200, new { success = true, msg = "Decks saved" });
                case "GET users/get-decks":
                    return (200, new { success = true, data = me.decks, msg = "Decks" });
                case "POST rewards/claim-daily-login-reward":
                    if (rewards.Any(r => r.user_id == me.id && r.daily_reward_type_id == 1 && r.login_date == DateTime.UtcNow.Date))
                        return (200, new { success = false, msg = "Daily login reward already given today" });
                    var reward = new Reward { id = rewards.Count + 1, user_id = me.id, login_date = DateTime.UtcNow.Date };
                    rewards.Add(reward);
                    return (200, new { success = true, data = reward, msg = "Daily login reward given" });
                case "GET rewards/daily-unclaimed-rewards":
                    var open = rewards.Where(r => r.user_id == me.id && !r.is_claimed).ToList();
                    return (200, new { success = true, data = new { count = open.Count, rows = open }, msg = "Unclaimed rewards" });
            }
            if (method == "GET" && path.StartsWith("users/get-user/"))
            {
                User user = users.FirstOrDefault(u => u.wallet == last);
                return user == null ? (404, new { success = false, msg = "User not found" })
                                    : (200, new { success = true, data = Details(user), msg = "User details" });
            }
            if (method == "GET" && path.StartsWith("users/get-user-in-duel/"))
            {
                User user = users.FirstOrDefault(u => u.wallet == last);
                if (user == null)
                    return (404, new { success = false, msg = "User not found" });
                return (200, new { success = true, data = new { in_duel = user.duelId != 0, opponent = user.opponent, duel_id = user.duelId }, msg = "Duel state" });
            }
            if (method == "GET" && path == "game-rooms/random")
            {
                // The first player of a mode and server waits in a new room; the next one joins it.
                string key = request.QueryString["mode"] + "/" + request.QueryString["serverName"];
                if (!waitingRooms.Remove(key, out string room))
                    waitingRooms[key] = room = "room-" + nextRoom++;
                return (200, new { success = true, data = new { name = room }, msg = "Room" });
            }
            if (method == "PUT" && path.StartsWith("rewards/claim-reward/"))
            {
                Reward reward = rewards.FirstOrDefault(r => r.id.ToString() == last && r.user_id == me.id && !r.is_claimed);
                // A failed claim is told in the body (success, error.code), as ClamedRewardResponse reads it.
                if (reward == null)
                    return (200, new { success = false, data = (object)null, error = new { code = 404 }, message = "No unclaimed reward with this id" });
                reward.is_claimed = true;
                reward.claimed_at = DateTime.UtcNow;
                return (200, new { success = true, data = (object)reward, error = (object)null, message = "Reward claimed" });
            }
            var call = new Call { route = route, path = path, last = last, me = me, form = form, files = files, request = request };
            (int, object)? answer = HomeApi(call) ?? LeaderboardApi(call) ?? DeckApi(call) ?? CharacterApi(call) ?? MatchApi(call);
            return answer ?? (404, new { success = false, msg = "No such endpoint: " + route });
        }

        /// <summary>One authorized REST call, as the area files (BackendServer.*.cs) see it.</summary>
        class Call
        {
            public string route, path, last;
            public User me;
            public Dictionary<string, string> form;
            public Dictionary<string, byte[]> files;
            public HttpListenerRequest request;
        }

        static void ReadForm(string contentType, byte[] body, Dictionary<string, string> form, Dictionary<string, byte[]> files)
        {
            contentType = contentType ?? "";
            if (contentType.StartsWith("application/x-www-form-urlencoded"))
            {
                var fields = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body));
                foreach (string key in fields.AllKeys)
                    if (key != null) form[key] = fields[key];
            }
            else if (contentType.StartsWith("application/json") && body.Length > 0)
            {
                foreach (JProperty field in JObject.Parse(Encoding.UTF8.GetString(body)).Properties())
                    form[field.Name] = (string)field.Value;
            }
            else if (contentType.StartsWith("multipart/form-data"))
            {
                // Latin-1 maps each byte to one char, so binary parts survive the split.
                string boundary = Regex.Match(contentType, "boundary=\"?([^\";]+)").Groups[1].Value;
                foreach (string part in Encoding.Latin1.GetString(body).Split("--" + boundary))
                {
                    int split = part.IndexOf("\r\n\r\n");
                    if (split < 0) continue;
                    string head = part.Substring(0, split), content = part.Substring(split + 4);
                    if (content.EndsWith("\r\n")) content = content.Substring(0, content.Length - 2);
                    string name = Regex.Match(head, "\\bname=\"([^\"]*)\"").Groups[1].Value;
                    byte[] data = Encoding.Latin1.GetBytes(content);
                    if (head.Contains("filename=")) files[name] = data;
                    else form[name] = Encoding.UTF8.GetString(data);
                }
            }
        }

        int LeagueIndex(int rating) => Array.FindLastIndex(LeagueMins, min => rating >= min);
        int LeagueGroup(int index) => index == 0 ? 1 : 2 + (index - 1) / 3;
        int LeagueMax(int index) => index + 1 < LeagueMins.Length ? LeagueMins[index + 1] - 1 : TopRating;
        int Rank(User user) => 1 + users.Count(u => u.rating > user.rating);

        object League(int index) => new
        {
            id = index + 1, name = LeagueNames[index],
            minFuelReq = (LeagueGroup(index) - 1) * 10, fuelConsuption = (LeagueGroup(index) - 1) * 0.5f
        };

        object Details(User user)
        {
            int league = LeagueIndex(user.rating);
            return new
            {
                userId = user.id, userName = user.name, walletAddress = user.wallet, email = user.email,
                avatar_name = user.avatarName, avatar_index = user.avatarIndex,
                battle_data = new
                {
                    rank = Rank(user), leaguePoints = user.rating, battles = user.battles, wins = user.wins, loses = user.loses,
                    draws = user.draws, winStreak = user.maxStreak.ToString(), fuel = user.fuel.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    xeta = user.xeta.ToString(System.Globalization.CultureInfo.InvariantCulture),
                    isHaveMinFuel = user.fuel >= (LeagueGroup(league) - 1) * 10
                },
                league_data = new
                {
                    leagueId = league + 1, leagueName = LeagueNames[league], leagueGroupId = LeagueGroup(league),
                    defaultPoint = LeagueMins[league], mininumPoints = LeagueMins[league], maximumPoints = LeagueMax(league),
                    pointsToNextLeague = user.rating >= LeagueMins[LeagueMins.Length - 1] ? "MAX" : (LeagueMax(league) + 1 - user.rating).ToString(),
                    playerHp = 20 + 5 * (LeagueGroup(league) - 1), initialManaCost = 1, increaseManaCount = 1, increaseOppHpPercent = 0
                }
            };
        }

        object DetailsV3(User user)
        {
            int league = LeagueIndex(user.rating);
            return new
            {
                id = user.id, name = user.name, walletAddress = user.wallet, email = user.email, avatar = user.avatarName, tcgAvatar = user.tcgAvatar,
                coins = user.xeta.ToString(System.Globalization.CultureInfo.InvariantCulture), isHaveMinFuel = user.fuel >= (LeagueGroup(league) - 1) * 10,
                user_avatar = new { avatar_index = user.avatarIndex, name = user.avatarName },
                userLeagues = new[]
                {
                    new
                    {
                        id = user.id, userId = user.id, leagueId = league + 1, seriesId = user.seriesId, rating = user.rating,
                        battles = user.battles, wins = user.wins, loose = user.loses, draw = user.draws, maxStreak = user.maxStreak,
                        rewards = user.rewards, rankByLeague = 1 + users.Count(u => u.rating > user.rating && LeagueIndex(u.rating) == league),
                        rankBySeries = Rank(user),
                        league = new
                        {
                            id = league + 1, name = LeagueNames[league], groupId = LeagueGroup(league), hp = 20 + 5 * (LeagueGroup(league) - 1),
                            initialManaCost = 1, increaseManaCount = 1,
                            leaguesDetail = new { id = league + 1, leagueId = league + 1, defaultPoint = LeagueMins[league], min = LeagueMins[league], max = LeagueMax(league), target = LeagueMax(league) + 1 }
                        }
                    }
                }
            };
        }

        object Season()
        {
            var top = new Dictionary<string, object>();
            for (int i = 0; i < LeagueNames.Length; i++)
                top[LeagueNames[i]] = users.Where(u => LeagueIndex(u.rating) == i).OrderByDescending(u => u.rating)
                                           .Select(u => new { userId = u.id, name = u.name, rating = u.rating }).ToList();
            return new
            {
                id = 1, seasonId = 1, leagueId = (object)null, startTime = seasonStart, endTime = seasonStart.AddDays(30),
                createdAt = seasonStart, updatedAt = seasonStart, default_rating = 0, default_league = 1,
                genesis_reward = false, season_reward = false, completed = false, top_users = top,
                totalDuration = "30 days", currentDayOrHour = (DateTime.UtcNow - seasonStart).Days + 1
            };
        }
    }
}
