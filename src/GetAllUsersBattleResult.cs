/*
 * Plain data shapes for a season response: Root carries a success flag, a message and one
 * NewSeasonData record with season ids, time bounds, defaults, reward and completion flags and
 * untyped object fields.
 */
using System;
using UnityEngine;


public class NewSeasonData
{
    public int id;
    public int seasonId;
    public DateTime startTime;
    public DateTime endTime;
    public DateTime createdAt;
    public DateTime updatedAt;
    public string block_time;

    public int default_rating;


    public int default_league;


    public bool genesis_reward;


    public bool season_reward;

    public bool completed;


    public object top_users;


    public object genesis_rewards_obj;


    public bool has_reset_users;
    public string totalDuration;
    public int currentDayOrHour;
    public string homeScreenTemplate;
 
}

public class Root
{
    public bool success;
    public NewSeasonData data;
    public string msg;
}
