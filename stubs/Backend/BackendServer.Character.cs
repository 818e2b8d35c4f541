// Stands in for the game's server: the characters' endpoints (outfits, textures, bundles, avatar pictures). Part of BackendServer.
namespace Backend
{
    public partial class BackendServer
    {
        (int, object)? CharacterApi(Call call) => null;
    }
}
