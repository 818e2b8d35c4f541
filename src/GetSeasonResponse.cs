/*
 * Data shapes for a season response: SeasonResponse wraps a success flag, a message and a
 * SeasonData record. SeasonData holds season timing, default rating and league, reward and
 * completion flags, and a TopUsers table. Newtonsoft.Json uses the JsonProperty attributes to pick
 * the JSON key that fills each tier list.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
[Serializable]
public class SeasonData
{
	public int id;

	public int seasonId;

	public object leagueId;

	public DateTime startTime;

	public DateTime endTime;

	public string createdAt;

	public string updatedAt;

	public string block_time;

	public int default_rating;

	public int default_league;

	public bool genesis_reward;

	public bool season_reward;

	public bool completed;

	public TopUsers top_users;
}
public class TopUsers
{
	[JsonProperty("Trial")]
	public List<object> Trial;

	[JsonProperty("Bronze 1")]
	public List<object> Bronze1;

	[JsonProperty("Bronze 2")]
	public List<object> Bronze2;

	[JsonProperty("Bronze 3")]
	public List<object> Bronze3;

	[JsonProperty("Silver 1")]
	public List<object> Silver1;

	[JsonProperty("Silver 2")]
	public List<object> Silver2;

	[JsonProperty("Silver 3")]
	public List<object> Silver3;

	[JsonProperty("Gold 1")]
	public List<object> Gold1;

	[JsonProperty("Gold 2")]
	public List<object> Gold2;

	[JsonProperty("Gold 3")]
	public List<object> Gold3;

	/// <summary>
	/// The JSON key and the field name differ here: the "Pink" tiers fill the Platinum fields, and
	/// below them the "Diamond" tiers fill the Elite fields.
	/// </summary>
	[JsonProperty("Pink 1")]
	public List<object> Platinum1;

	[JsonProperty("Pink 2")]
	public List<object> Platinum2;

	[JsonProperty("Pink 3")]
	public List<object> Platinum3;

	[JsonProperty("Diamond 1")]
	public List<object> Elite1;

	[JsonProperty("Diamond 2")]
	public List<object> Elite2;

	[JsonProperty("Diamond 3")]
	public List<object> Elite3;
}
[Serializable]
public class SeasonResponse
{
	public bool success;

	public SeasonData data;

	public string msg;
}
