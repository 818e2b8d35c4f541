/*
 * One user's row within a league and season: rating, rank, battle counts (wins, loose, draw), plus
 * display name and avatars.
 */
using System;
namespace TCGServerClasses;
[Serializable]
public class UserDetailsData
{
	public int rating;

	public int rank;

	public int leagueId;

	public int battles;

	public int wins;

	public int loose;

	public int draw;

	public int seasonId;

	public int userId;

	public string name;

	public string avatar;

	public string tcgAvatar;
}
