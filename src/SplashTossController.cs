/*
 * Runs the matchmaking loading panel. While waiting, it fills a progress slider up to 15% and, if
 * no PVP match has started by then, spawns an AI opponent. When player info arrives, LoadGameScene
 * takes over the slider and runs it to 100%. It then shows the versus screen, picks the background
 * cutscene and skybox by index, and hands off to the card-change view. A watchdog stops the client
 * if loading stalls, and cancelling returns home.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Fusion.Sample.DedicatedServer;

public class SplashTossController : MonoBehaviour
{
    /// <summary>
    /// The first instance to wake claims this, and any later copy destroys its own GameObject.
    /// </summary>
    public static SplashTossController Singleton;
    public TextMeshProUGUI CurrentPlayerText;
    public TextMeshProUGUI CurrentPlayerWinStreak;
    public TextMeshProUGUI CurrentOpponentrWinStreak;
    public TextMeshProUGUI OpponentPlayerText;
    public GameObject LoadingScreen;
    public Slider slider;
    public TextMeshProUGUI sliderValueText;
    public GameObject CardChange;
    public GameObject cancelBtn;
    public GameObject vsLogo;

    public Image vsImage;
    public List<Sprite> vsAnimList;
    /// <summary>
    /// Only LoadGameScene's slow branch decrements this field; Start declares its own local time,
    /// so the tween length does not come from here.
    /// </summary>
    private float time = 20;
    /// <summary>
    /// This is LoadGameScene's loop bound, and the slow branch rewrites it, so a later run starts
    /// from whatever value remains.
    /// </summary>
    private float animtime = 2;

    /// <summary>
    /// LoadGameScene sets this true before its loop; if other code clears it while the loop yields,
    /// the slider switches to the slow fill.
    /// </summary>
    public bool conti;
    Tween sliderTween;
    Coroutine sliderCoroutine;
    public static string playerName;
    public static string opponentName;
    public bool loadingStuck;

    private void Awake()
    {
        
        if (Singleton == null)
        {
            Singleton = this;
        }
        else
        {
            Destroy(gameObject);
        }
        print("................................" + gameObject.name);
    }
    private void OnEnable()
    {
        // The local opponentName shadows the static field, which is therefore assigned explicitly
        // on the next lines.
        if(OnlineMultiplayerManager.Instance.isSinglePlayer)
        {
            CurrentPlayerText.text = PlayerPrefs.GetString("player_name");
            CurrentPlayerWinStreak.text = LeagueManager.Instance.getUserDetails.data.battle_data.winStreak;
            playerName = PlayerPrefs.GetString("player_name");
            string opponentName = OnlineMultiplayerManager.Instance.currentAI.Name;
            OpponentPlayerText.text = opponentName;
            SplashTossController.opponentName = opponentName;
        }
    }

    private void OnDisable()
    {
        // This also runs when LoadGameScene deactivates the panel at the end of its sequence,
        // clearing GameUI's loading flag.
        GameUI.Instance.isGameLoading = false;
    }

    public void StopTimers()
    {
        // The guards on both handles let this run after the countdown has already ended.
        if (sliderTween != null && sliderTween.IsPlaying()) sliderTween.Kill();
        if (sliderCoroutine != null) StopCoroutine(sliderCoroutine);
        GameUI.Instance.GameOverGoArena();
    }

    void Start()
    {
        // The tween lasts time*60 seconds, which is 60 s in NonBattle mode and 3600 s in any other
        // mode.
        float time = 60;
        if (OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.NonBattle) time = 1;
        else time = 60;
        sliderCoroutine = StartCoroutine(StartCountdownTimer());
        sliderTween = DOTween.To(() => 0, x => slider.value = x, 1, time * 60);
    }

    IEnumerator StartCountdownTimer()
    {
        // Mathf.Lerp with t = 1 returns its end value, so the slider reads i/100: 0% up to 15%
        // over sixteen one-second steps.
        for (int i = 0; i <= 15; i++)
        {
            slider.value = Mathf.Lerp(0, (i / 100f), 1);
            sliderValueText.text = (slider.value * 100).ToString("F0") + "%";
            yield return new WaitForSeconds(1);
        }
        if (sliderTween.IsPlaying()) sliderTween.Kill();

        // If no PVP match started during the countdown, the room is dropped and an AI opponent for
        // the current mode is selected and instantiated.
        if (!FindObjectOfType<ClientManager>().StartPVP)
        {
            FindObjectOfType<ClientManager>().OnDisableRoom();
            DemoHumanPlayer.Instance.manager.updateAI();
            PhotonNetworkManager.Instance.AI = true;
            if (OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.NonBattle)
            {
                OnlineMultiplayerManager.Instance.SelectAi();
            }
            else if (OnlineMultiplayerManager.mode == OnlineMultiplayerManager.GameMode.League)
            {
                OnlineMultiplayerManager.Instance.SelectAi_LeagueMode();
            }
            Instantiate(OnlineMultiplayerManager.Instance.aiplayer, Vector3.zero, Quaternion.identity);
        }
        StartCoroutine(GameStuckHandler());
    }
    IEnumerator GameStuckHandler()
    {
        yield return new WaitForSeconds(20);
        // A value still at or below 15% after 20 seconds means LoadGameScene never took over the
        // slider, so the client is stopped and loadingStuck is left set.
        if(slider.value <= 0.15f)
        {
            loadingStuck = true;
            ClientManager.Singleton.StopClient();
        }
    }
    void ChangeTextColorBasedOnElements(TextMeshProUGUI text, CCGKit.Card card)
    {
        // Each known element sets its own colour, and any other value leaves the text colour
        // unchanged.
        if (card.GetStringProperty("Element") == "Fire")
        {
            text.color = new Color32(137, 0, 0, 255);

        }
        if (card.GetStringProperty("Element") == "Water")
        {
            text.color = new Color32(0, 82, 137, 255);

        }
        if (card.GetStringProperty("Element") == "Earth")
        {
            text.color = new Color32(169, 40, 0, 255);

        }
        if (card.GetStringProperty("Element") == "Tree")
        {
            text.color = new Color32(13, 84, 0, 255);

        }
        if (card.GetStringProperty("Element") == "Metal")
        {
            text.color = new Color32(219, 134, 42, 255);

        }
    }
    public void DisablePanel()
    {
        gameObject.SetActive(false);
    }
    public void ActivatePanel()
    {
        CurrentPlayerText.text =PlayerPrefs.GetString("player_name");
        CurrentPlayerWinStreak.text =  LeagueManager.Instance.getUserDetails.data.battle_data.winStreak;
    }
    public void GetPlayersInfo(string currentPlayer, string OpponentPlayer,bool currentturn,int bgIndex)
    {
        // The coroutine runs on this panel, so the panel must be active when this is called.
        StartCoroutine(LoadGameScene(3, currentPlayer, OpponentPlayer, currentturn, bgIndex));
    }
    public IEnumerator LoadGameScene(float seconds, string currentPlayer, string OpponentPlayer, bool currentturn, int bgIndex)
    {
        // The countdown and its tween are stopped first so they cannot overwrite the slider values
        // set below.
        if (sliderTween.IsPlaying()) sliderTween.Kill();
        if (sliderCoroutine != null) StopCoroutine(sliderCoroutine);

        loadingDotsAnimation.INSTANCE.MATCH = false;
        if (cancelBtn != null)
        {
            cancelBtn.gameObject.SetActive(false);
        }
        slider.gameObject.SetActive(true);
        float animationTime = 0f;
       
        conti = true;

        // In the fast path, animationTime grows at four times real time and Lerp clamps t*2. With
        // animtime 2, the bar is full at 1 unit (about 0.25 s) and the loop ends at 2 units (about
        // 0.5 s); for example, at 50 fps each frame adds 0.08.
        while (animtime  > animationTime)
        {
            if (conti)
            {
                animationTime += (Time.deltaTime) * 4;
                float t = animationTime / animtime;
                slider.value = Mathf.Lerp(0.15f, 1f, t*2);
                sliderValueText.text = (slider.value * 100).ToString("F0") + "%";
                yield return null;
            }
            else
            {
                
                // In the slow path, animtime is kept 2 ahead so the loop keeps running, and the
                // bar fills as animationTime/50, reaching full at 25 units. Once animationTime
                // passes 50, animtime drops to 40, which ends the loop.
                animationTime += (Time.deltaTime) * 4;
                animtime = animationTime + 2;
                time--;
                if (animationTime > 50)
                {
                    animtime = 40;
                }
                float t = animationTime / 50f;
                
                slider.value = Mathf.Lerp(0.15f, 1f, t*2);
                sliderValueText.text = (slider.value * 100).ToString("F0") + "%";
                yield return null;
            }
        }

        yield return new WaitForSeconds(0.5f);
        LoadingScreen.gameObject.SetActive(false);
        EventManager.OnBackgroundMusicDelegateEvent("_Game", 0.17f);
        EventManager.OnInvokePlayerVsPlayerSoundEvent();
        this.CurrentPlayerText.text = currentPlayer;
        this.OpponentPlayerText.text = OpponentPlayer;
        opponentName = OpponentPlayer;
        vsLogo.SetActive(true);
        StartCoroutine(RunAnimation());

        // bgIndex must be a valid index into cutSceneVideos, cubeMapMaterials and cubeMapPos, so
        // that the video, skybox material and sky placement all match.
        VideoPlayer cutSceneVideoPlayer = GameUI.Instance.cutSceneVideo.transform.GetChild(1).GetComponent<VideoPlayer>();
        MeshRenderer skyMesh = GameUI.Instance.sky.GetComponent<MeshRenderer>();
        Transform skyTransform = GameUI.Instance.sky.GetComponent<Transform>();

        int index = bgIndex;
        cutSceneVideoPlayer.clip = GameUI.Instance.cutSceneVideos[index];
        skyMesh.material = GameUI.Instance.cubeMapMaterials[index];
        skyTransform.position = GameUI.Instance.cubeMapPos[index].position;
        skyTransform.rotation = GameUI.Instance.cubeMapPos[index].rotation;
        skyTransform.localScale = GameUI.Instance.cubeMapPos[index].localScale;
        yield return new WaitForSeconds(3.5f);
        GameUI.Instance.cutSceneVideo.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        CardChange.SetActive(true);
        // Deactivating stops this object's coroutines and fires OnDisable, but ManageObj still
        // runs because no yield comes in between.
        gameObject.SetActive(false);
        ManageObj();
    }


    public void ManageObj()
    {
        GameUI.Instance.enableVideoCanvas();
    }
    public void OnCancelButtonClick()
    {
        try
        {
            TossSceneManager.switchermode = TossSceneManager.nextScene.P2P;
            OnlineMultiplayerManager.Instance.ClearPlayerFromList();
            // Only an AI match leaves a DemoAIPlayer to remove, and the flag is then reset for the
            // next match.
            if (PhotonNetworkManager.Instance.AI)
                if (FindObjectOfType<DemoAIPlayer>() != null)
                    Destroy(FindObjectOfType<DemoAIPlayer>().gameObject);
            PhotonNetworkManager.Instance.AI = false;
            foreach(CCGKit.Player player in FindObjectsOfType<CCGKit.Player>())
            {
                Destroy(player.gameObject);
            }
            Debug.Log($"==> _Home Scene Loaded from SplashTossController.cs -> OnCancelButtonClick()");
            SceneManager.LoadSceneAsync("_Home");
        }
        catch (Exception e)
        {
            // Any failure during the cleanup still sends the user to _Home.
            Debug.LogError($"exception raises in cancel button click");
            SceneManager.LoadSceneAsync("_Home");
        }

    }
    public void leaveroom()
    {
        FindObjectOfType<GameUI>().LeaveRoom();
    }

    IEnumerator RunAnimation()
    {
        // vsAnimList must not be empty. The first sprite is set before the image is enabled, then
        // each sprite follows after a 0.01 s wait, which comes to roughly one per frame.
        vsImage.sprite = vsAnimList[0];
        vsImage.enabled = true;
        for(int i = 0; i < vsAnimList.Count; i++)
        {
            yield return new WaitForSeconds(.01f);
            vsImage.sprite = vsAnimList[i];
        }
        yield return null;
    }
}
