// Stands in for the game's server: the home scene's endpoints (users, leagues, leaderboards, OTP, tips, rewards). Part of BackendServer.
namespace Backend
{
    public partial class BackendServer
    {
        (int, object)? HomeApi(Call call) => null;
    }
}
