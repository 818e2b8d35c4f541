/*
 * Serializable user summary: league, points, counters, float fuel and battle results.
 */
using UnityEngine;

[System.Serializable]
public class UserDetail
{
    public string league;
    public int points;
    public int missionCount;
    public int chests;
    public float fuel;
    public int wins;
    public int loses;
    public int draws;
}
