/// <summary>
/// Persistent holder of the player's session state between scenes.
/// </summary>
public partial class UserDataManager : Singleton<UserDataManager>
{
    /// <summary>
    /// Set once the player has already been through a login on this run.
    /// </summary>
    public bool alreadyLogin;
    /// <summary>
    /// Set when the wallet login button was tapped, so the splash shows the login options.
    /// </summary>
    public bool WalletLoginTap;
}
