using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

public partial class UserDataManager
{
    /// <summary>The player's crafted cards, one set a card series.</summary>
    public List<UserCraftCardSet> userCraftCardSets = new List<UserCraftCardSet>();
    /// <summary>Set once every crafted-card request of the last GetOwnCards has answered.</summary>
    public bool getCraftCards;
    private bool craftCardsSuccess;

    /// <summary>Whether every request of the last GetOwnCards succeeded.</summary>
    public bool GetCraftCardsSuccessBool() => craftCardsSuccess;

    /// <summary>
    /// Fetches the crafted cards of the nine card series (users/get-craft-cards/{serie}); each answer
    /// counts up LeagueManager.getOwnCardsApiCount.
    /// </summary>
    public void GetOwnCards() => StartCoroutine(GetOwnCardsRoutine());

    private IEnumerator GetOwnCardsRoutine()
    {
        getCraftCards = false;
        craftCardsSuccess = true;
        var sets = new List<UserCraftCardSet>();
        for (int serie = 1; serie <= 9; serie++)
        {
            using (UnityWebRequest request = UnityWebRequest.Get(UserRegisterationManager.currentAPI + "users/get-craft-cards/" + serie))
            {
                request.SetRequestHeader("Authorization", PlayerPrefs.GetString("LoginToken"));
                yield return request.SendWebRequest();
                if (request.result == UnityWebRequest.Result.Success)
                    sets.Add(JsonConvert.DeserializeObject<UserCraftCardSet>(request.downloadHandler.text) ?? new UserCraftCardSet());
                else
                    craftCardsSuccess = false;
            }
            if (LeagueManager.Instance != null) LeagueManager.Instance.getOwnCardsApiCount++;
        }
        userCraftCardSets = sets;
        getCraftCards = true;
    }
}
