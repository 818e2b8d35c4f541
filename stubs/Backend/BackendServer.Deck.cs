// Stands in for the game's server: the deck builder's endpoints. Part of BackendServer.
namespace Backend
{
    public partial class BackendServer
    {
        (int, object)? DeckApi(Call call) => null;
    }
}
