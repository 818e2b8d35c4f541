/*
 * Shows the end-of-match result screen and its player statistics. Awake publishes the component as
 * the static instance, overwriting any earlier one. Start then hides the battlefield, fires the
 * deck-sound event, hides the treasure box in league 1, stops the dedicated-server client, and in
 * League mode starts a coroutine that fetches the fuel won in the current duel. setdata writes the
 * given stats into parallel arrays of text fields, but always reads fuel, xeta and rank from
 * LeagueManager's user details instead of its arguments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameResultHandler : MonoBehaviour
{
    public static GameResultHandler instance;

    public GameObject winnerNameSurrender;
    public GameObject WinnerPanel;
    public GameObject LooserPanel;
    public GameObject DrawGamePanel;
    public GameObject popUpCanvas;

    public TextMeshProUGUI pointsToAdd;
    public TextMeshProUGUI pointsToAddDraw;
    public TextMeshProUGUI pointsToDeduct;


    public TextMeshProUGUI[] ratingsText;
    public TextMeshProUGUI[] TotalWins;
    public TextMeshProUGUI[] TotalBattle;
    public TextMeshProUGUI[] currentLeague ;
    public TextMeshProUGUI[] currentLeaguetext_2;
    public TextMeshProUGUI[] fuelText ;
    public TextMeshProUGUI[] Draw;
    public TextMeshProUGUI[] nextText ;
    public TextMeshProUGUI[] xetaText ;
    public TextMeshProUGUI[] rankText ;


    public float fuelAmount;
    public TMP_Text fuelAMount;
    public void Awake()
    {
        instance = this;
    }


    void Start()
    {
    
        GameUI.Instance.BattleField.SetActive(false);
        EventManager.OnSaveDeckSoundPopup();

        if (LeagueManager.Instance.getUserDetails.data.league_data.leagueId == 1)
        {
            GameUI.Instance.treasureBoxObject.SetActive(false);
        }
        Fusion.Sample.DedicatedServer.ClientManager.Singleton.StopClient();

        if(OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.League)
        {
            StartCoroutine(GetWinnerFuelAmount(OnChainAPiScript.Instance.duelID));
        }
      
    }

    private void OnEnable()
    {
        
    }
   

    /// <summary>
    /// Every array is indexed up to ratingsText's length, so each of the other nine arrays needs at
    /// least as many entries; the passed Fuel, xeta and rank values are replaced before use.
    /// </summary>
    public void setdata(string ratings,string win,string draw,string next,string Battle,string Fuel,string League,string xeta = "",string rank = "",string _pointsToAdd = "",string _pointsToDeduct = "")
    {
        string leaguename = getLeagueNane(League);
        string leagueNumber = getLeagueNum(League);


        // InvariantCulture reads '.' as the decimal point on any device locale, and the cast drops
        // the fraction, so "1234.9" becomes 1234 and is shown as 1,234.
        long wholeFuel = (int)float.Parse(LeagueManager.Instance.getUserDetails.data.battle_data.fuel, System.Globalization.CultureInfo.InvariantCulture);
        Fuel = wholeFuel.ToString("#,##0");

        xeta = ((long)(int)float.Parse(LeagueManager.Instance.getUserDetails.data.battle_data.xeta, System.Globalization.CultureInfo.InvariantCulture)).ToString("#,##0");
        

        pointsToAdd.text = "+ " + _pointsToAdd;
        pointsToAddDraw.text = "+ " + _pointsToAdd;
        // A value such as "-15" shows as "- 15", matching the "+ " spacing; the draw panel reuses
        // the points-to-add value.
        pointsToDeduct.text = _pointsToDeduct.Replace( "-", "- ");
        rank = LeagueManager.Instance.getUserDetails.data.battle_data.rank.ToString();

        for (int i = 0; i < ratingsText.Length; i++)
        {
            ratingsText[i].text = ratings;
            TotalWins[i].text = win;
            Draw[i].text = draw;
            nextText[i].text = next;
            TotalBattle[i].text = Battle;
            currentLeague[i].text =CustomLocalization.Instance.GetText( leaguename.Trim());
            currentLeaguetext_2[i].text = leagueNumber;
            fuelText[i].text = Fuel;
            xetaText[i].text = xeta;
            rankText[i].text = rank;
        }

    }
    /// <summary>
    /// Returns the last character only if it is a digit, so "Gold3" gives "3" and "Gold" gives "";
    /// the string must be non-empty.
    /// </summary>
    string getLeagueNum(string league)
    {
        char lastChar = league[league.Length - 1]; // Get the last character of the string
        if (Char.IsDigit(lastChar))
        {
            return lastChar.ToString();
        }

        return "";
       
    }
    /// <summary>
    /// "Gold3" gives "Gold"; for "Gold" the shortened copy is discarded and the whole string comes
    /// back.
    /// </summary>
    string getLeagueNane(string league)
    {
        char lastChar = league[league.Length - 1]; // Get the last character of the string
        string leagueName = league.Remove(league.Length - 1);

        if (Char.IsDigit(lastChar))
        {
            return leagueName;
        }

        return league;
    }

    public void homescene()
    {
        // Marks the end as normal before handing over to GameUI's return-to-arena routine.
        LeagueManager.Instance.NormalGameEnd = true;
        GameUI.Instance.GameOverGoArena();
    }


    //Fuel getdata consumption
    #region Fun_GetDataFormAPI
    public IEnumerator GetWinnerFuelAmount(int duelID, int retries = 0)
    {

        using (UnityWebRequest www = UnityWebRequest.Get(UserRegisterationManager.currentAPI + "battle/get-duel-end-details/" + duelID))
        {
            www.SetRequestHeader("Authorization", PlayerPrefs.GetString("LoginToken"));
            yield return www.SendWebRequest();

            // A failed request starts a fresh request a second later, up to ten times, for any
            // nonzero duel ID. For ID 0 there is no second request.
            if (www.result != UnityWebRequest.Result.Success)
            {

                if (duelID != 0 && retries < 10)
                {
                    yield return new WaitForSeconds(1f);
                    // The retry runs as a new coroutine with the count raised by one, so this one
                    // ends and at most eleven requests go out.
                    StartCoroutine(GetWinnerFuelAmount(duelID, retries + 1));
                }

            }
            else
            {
                var duelEndDetails = JsonConvert.DeserializeObject<GetFuelData>(www.downloadHandler.text);
                fuelAmount = duelEndDetails.data.fuel_won;
                fuelAMount.text = fuelAmount.ToString();
            }
            yield return null;
        }
    }
    #endregion



}
