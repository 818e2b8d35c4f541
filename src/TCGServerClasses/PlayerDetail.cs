/*
 * Player record: id, name and the player's per-league UserLeague entries.
 */
namespace TCGServerClasses;
public class PlayerDetail
{
	public int id;

	public string name;

	public UserLeague[] userLeagues;
}
