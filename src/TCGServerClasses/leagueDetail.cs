/*
 * Same league detail fields as LeaguesDetail, but held as plain ints, target included.
 */
using System;
namespace TCGServerClasses;
[Serializable]
public class leagueDetail
{
	public int id;

	public int leagueId;

	public int defaultPoint;

	public int min;

	public int max;

	public int target;
}
