// Stands in for the game's server: the match endpoints and the socket's match events. Part of BackendServer.
using Newtonsoft.Json.Linq;

namespace Backend
{
    public partial class BackendServer
    {
        int lastDuel;

        (int, object)? MatchApi(Call call)
        {
            if (!call.route.StartsWith("GET battle/get-duel-end-details/"))
                return null;
            // The end of the caller's duel: the fuel its league's battles are played for.
            if (call.me.duelId == 0 || call.last != call.me.duelId.ToString())
                return (404, new { success = false, message = "No such duel" });
            return (200, new { success = true, message = "Duel end details", data = new { fuel_won = (LeagueGroup(LeagueIndex(call.me.rating)) - 1) * 0.5f } });
        }

        /// <summary>A socket event from a signed-in user's session; null when it has no answer.</summary>
        (int, object)? MatchSocket(User user, string name, JToken arg)
        {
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
