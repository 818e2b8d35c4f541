/*
 * Serializable league record with values such as hp and the mana settings, plus a nested
 * leagueDetail.
 */
using System;
namespace TCGServerClasses;
[Serializable]
public class League
{
	public int id;

	public string name;

	public int groupId;

	public int hp;

	public int initialManaCost;

	public int increaseManaCount;

	public leagueDetail leaguesDetail;
}
