using System;

/// <summary>
/// The user inside the login reply. No JsonProperty attributes, so field names must match the
/// JSON keys exactly.
/// </summary>
[Serializable]
public class User
{
    public string walletAddress;
    public bool new_login;
    public bool isWeb2User;
}
