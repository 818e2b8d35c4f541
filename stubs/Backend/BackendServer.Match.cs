// Stands in for the game's server: the match endpoints and the socket's match events. Part of BackendServer.
using Newtonsoft.Json.Linq;

namespace Backend
{
    public partial class BackendServer
    {
        (int, object)? MatchApi(Call call) => null;

        /// <summary>A socket event from a signed-in user's session; null when it has no answer.</summary>
        (int, object)? MatchSocket(User user, string name, JToken arg) => null;
    }
}
