/// <summary>
/// The signed-in user, as the login stored it.
/// </summary>
public static class UserStatics
{
    public static User user;
    public static string walletAddress;
    public static string userToken;
    public static bool isWeb2User;
}
