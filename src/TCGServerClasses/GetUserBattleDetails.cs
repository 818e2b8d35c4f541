/*
 * Battle entry with a status plus opponent, player and series records.
 */
namespace TCGServerClasses;
public class GetUserBattleDetails
{
	public string status;

	public OpponentDetail oponents;

	public PlayerDetail players;

	public SeriesDetail series;
}
