/*
 * Runs the matchmaking countdown shown on the play button. StartMatching sets the countdown length
 * and whether AI may take over early, then starts StartCountdownTimer. Once per second it updates
 * the mm:ss label and the dots, and it polls both Fusion runners held by ClientManager. Two active
 * players on either runner set NetworkSceneManagerDefault.StartGame for a PVP match and stop the
 * countdown. Otherwise, at the AI cut-off or when the countdown ends, StartPVP is cleared and
 * StartGame is set, so the game starts with AI.
 */
using Fusion;
using Fusion.Sample.DedicatedServer;
using System;
using System.Collections;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MatchPlayers : MonoBehaviour
{
    private int timeInsec = 59;
    public Coroutine sliderCoroutine;
    public TMP_Text buttonText;
    public TMP_Text PlayButtonHeading;
    public TMP_Text PlayButtonHeadingDot;
    public GameObject PlayButtonNormalText;
    public GameObject ConnectionObject;
    public GameObject MatchingObject;
    /// <summary>
    /// Minute value at or below which a non-casual countdown stops waiting for a human;
    /// StartMatching recalculates it.
    /// </summary>
    private int leagueAiTime = 55;
    private ClientManager clientManager;
    private bool startWithAi;

    public void Start()
    {
        clientManager = FindObjectOfType<ClientManager>();
    }

    public void StartMatching()
    {
        var min = 60;
        var leaguemins = LeagueManager.Instance.leagueAiMatchingTime;
        // In casual mode the countdown lasts casualMatchingTime minutes, with a non-positive value
        // giving 1 minute.
        if (OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.Casual)
        {
			if (LeagueManager.Instance.casualMatchingTime > 0)
			{
				min = LeagueManager.Instance.casualMatchingTime;
			}
			else
			{
				min = 1;
			}
			startWithAi = false;
		}
        else
        {
            min = 60;
            // With leagueAiMatchingTime 5, leagueAiTime is 55, so the check after each minute
            // breaks once minute 55 finishes, after five minutes of waiting (59 down to 55).
            leagueAiTime = min - leaguemins;
            startWithAi = true; // Enforce AI players
        }
        // Reset so each minute of the countdown starts at second 59 and lasts 60 one-second ticks.
        timeInsec = 59;
        CountPlayerConnectedTime.instance.StartConnectingTimer();

        sliderCoroutine = StartCoroutine(StartCountdownTimer(min));
    }

    IEnumerator StartCountdownTimer(int mins)
    {
        PlayButtonHeading.text = "MATCHING";
        ConnectionObject.SetActive(false);
        MatchingObject.SetActive(true);

        for (int minute = (mins - 1); minute >= 0; minute--)
        {
            for (int second = timeInsec; second >= 0; second--)
            {
                yield return new WaitForSeconds(1);

                // The dots cycle as the seconds fall: 59 gives one dot, 58 two and 57 three.
                if (second % 3 == 2)
                {
                    PlayButtonHeadingDot.text = ".";
                }
                else if (second % 3 == 1)
                {
                    PlayButtonHeadingDot.text = "..";
                }
                else if (second % 3 == 0)
                {
                    PlayButtonHeadingDot.text = "...";
                }

                buttonText.text = minute.ToString("00") + ":" + second.ToString("00");
                if (clientManager == null)
                    clientManager = FindObjectOfType<ClientManager>();

                // Either runner reporting two players sets StartGame, checked every second, and
                // ends the countdown so the PVP match is not turned into an AI one below.
                if (clientManager._instanceRunner.ActivePlayers.Count() == 2 || clientManager.runnerPrefab.ActivePlayers.Count() == 2)
                {
                    // Hosting PVP match
                    FindObjectOfType<NetworkSceneManagerDefault>().StartGame = true;
                    yield break;
                }
            }

            if (startWithAi && minute <= leagueAiTime)
            {
                // Starting match with AI

                break;
            }
        }
        // Reached after the AI cut-off break or, in casual mode, when the whole countdown runs
        // out, so both paths start an AI match.
        Debug.Log("==> start with AI");
        FindObjectOfType<ClientManager>().StartPVP = false;
        FindObjectOfType<NetworkSceneManagerDefault>().StartGame = true;

    }
}
