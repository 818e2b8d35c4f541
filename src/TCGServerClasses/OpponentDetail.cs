/*
 * Opponent record: id, name and the opponent's per-league UserLeague entries.
 */
namespace TCGServerClasses;
public class OpponentDetail
{
	public int id;

	public string name;

	public UserLeague[] userLeagues;
}
