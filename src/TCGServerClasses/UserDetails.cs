/*
 * Serializable user profile. name starts empty rather than null, dob is an untyped object, and
 * coins is kept as a string.
 */
using System;
namespace TCGServerClasses;
[Serializable]
public class UserDetails
{
	public int id;

	public string name = "";

	public object dob;

	public string phoneNumber;

	public string walletAddress;

	public string email;

	public string avatar;

	public string tcgAvatar;

	public string coins;

	public bool isHaveMinFuel;

	public UserAvatar user_avatar;

	public UserLeague[] userLeagues;
}
