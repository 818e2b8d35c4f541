/*
 * Serializable data classes that mirror JSON responses from the web API. Each top-level response
 * carries success, msg and a data payload, and the other classes describe those payloads. Field
 * names bind to JSON keys by name, so a renamed field no longer receives its value.
 */
using System.Collections.Generic;

[System.Serializable]
public class CardDataAbility
{
    public bool success;
    public string msg;
    public List<CardAbilityJSON> data;
}

[System.Serializable]
public class SeriesDataClass
{
    public bool success;
    public string msg;
    /// <summary>
    /// The payload wraps a count and the rows of series.
    /// </summary>
    public InBetween data;
}

[System.Serializable]
public class CardAbilityJSON
{
    public string id;
    public string seriesId;
    public string seriesName;
    public string cardName;
    public string abilityId;
    public string description;
    public string timeToUseAbilties;
    public string cardEffects;
    public string createdAt;
    public string updatedAt;
}

[System.Serializable]
public class SeriesDataJSON
{
    public string id;
    public string name;
    public string createdAt;
    public string updatedAt;
}

[System.Serializable]
public class InBetween
{
    /// <summary>
    /// The count is held as a string, not a number.
    /// </summary>
    public string count;
    public List<SeriesDataJSON> rows;
}

[System.Serializable]
public class SignInData
{
    public bool success;
    public string msg;
    public SignInOutput data;
}

[System.Serializable]
public class SignInOutput
{
    public string token;
    public string xanaliaToken;
    public string encryptedId;
    public bool isAdmin;
    public UserData user;
}

[System.Serializable]
public class UserData
{
    public int id;
    public string name;
    public string email;
    public string phoneNumber;
    /// <summary>
    /// Coins is held as a string, and its key is capitalised, unlike the other fields.
    /// </summary>
    public string Coins;
}

[System.Serializable]
public class CustomDataReliableData
{
    public int leagueGroupId;
    public int userId;
    public int leagueAiMatchingTime;
    public int leagueId;
}
