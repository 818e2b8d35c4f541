// Stands in for the game's server: the match endpoints and the socket's match events. Part of BackendServer.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Backend
{
    public partial class BackendServer
    {
        int lastDuel;

        /// <summary>The winner's wallet of each finished duel: who ends a duel by force gives it up to the other.</summary>
        readonly Dictionary<string, string> duelWinners = new Dictionary<string, string>();

        /// <summary>Every reported matchmaking time: the reporter's wallet and the seconds.</summary>
        public readonly List<KeyValuePair<string, float>> MatchTimes = new List<KeyValuePair<string, float>>();

        (int, object)? MatchApi(Call call)
        {
            if (!call.route.StartsWith("GET battle/get-duel-end-details/"))
                return null;
            // The end of a finished duel: its winner wins the fuel its league's battles are played for.
            if (!duelWinners.TryGetValue(call.last, out string winner))
                return (404, new { success = false, message = "No such duel" });
            return (200, new { success = true, message = "Duel end details", data = new { fuel_won = winner == call.me.wallet ? (LeagueGroup(LeagueIndex(call.me.rating)) - 1) * 0.5f : 0 } });
        }

        /// <summary>A socket event from a signed-in user's session; null when it has no answer.</summary>
        (int, object)? MatchSocket(User user, string name, JToken arg)
        {
            if (name == "averageMatchTime" && user != null)
            {
                MatchTimes.Add(new KeyValuePair<string, float>(user.wallet, (float)arg));
                return (200, new object[0]);
            }
            if (name != "match" || user == null)
                return null;
            // A match was made (its first argument: against the AI): the user is in a new duel,
            // which counts towards the day's battles, until the duel is force-ended.
            user.duelId = ++lastDuel;
            user.opponent = (bool)arg ? "AI" : null;
            user.battleCount++;
            return (200, new object[0]);
        }
    }
}
