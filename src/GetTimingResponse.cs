/*
 * Matching-time response: a success flag, a message, and the LEAGUE and FREE_MATCH integer values.
 */
using System;
[Serializable]
public class GetMatchingTimeData
{
	public int LEAGUE;

	public int FREE_MATCH;
}
[Serializable]
public class GetMatchingTime
{
	public bool success;

	public GetMatchingTimeData data;

	public string message;
}
