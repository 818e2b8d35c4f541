// Stands in for the game's server: the leaderboard, battle log, rewards and tips endpoints. Part of BackendServer.
namespace Backend
{
    public partial class BackendServer
    {
        (int, object)? LeaderboardApi(Call call) => null;
    }
}
