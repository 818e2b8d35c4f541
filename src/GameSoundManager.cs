/*
 * Plays the game's music and sound effects in response to static EventManager events, and keeps
 * three volume levels in both an AudioMixer and PlayerPrefs. OnEnable attaches one private handler
 * to each event and OnDisable detaches them. Each handler plays a clip on a chosen AudioSource
 * with PlayOneShot, and many chain a second clip through Invoke by method name after a short
 * delay. Several handlers share integer counters that drop repeat calls until a delayed reset
 * runs. Background music uses one source whose clip is swapped on a scene-change event, with fades
 * on a second mixer, and the three game tracks rotate without repeats. Two destroy handlers also,
 * after 0.1 s, tell ServerRpcManager objects with input authority that an ability is done, so
 * sound timing feeds into game flow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Fusion;
/// <summary>
/// Reached through the Singleton base. Its handlers only fire while the component is enabled,
/// because the event subscriptions are made in OnEnable.
/// </summary>
public class GameSoundManager : Singleton<GameSoundManager>
{
    #region Public Variable
    [Header("Mixer")]
    [SerializeField] private AudioMixer BGAudioMixer;
    [Header("Audio Source")]
    [SerializeField] private AudioSource buttonClickAudioSource;
    [SerializeField] private AudioSource buttonClickAudioSource1;
    [SerializeField] private AudioSource buttonClickAudioSource2;
    [SerializeField] private AudioSource buttonClickHighSound;
    /// <summary>
    /// This source plays music by assigning clip and calling Play, so a new track replaces the
    /// current one. The other sources use PlayOneShot, which layers clips without stopping any that
    /// are already playing.
    /// </summary>
    [SerializeField] private AudioSource longBGAudioSource;
    [SerializeField] private AudioSource cardAudioSource;
    [SerializeField] private AudioSource gamePlayAudioSource;
    [SerializeField] private AudioSource gamePlayAudioSourceMulti;
    [SerializeField] private AudioSource gamePlayAudioSourceMultiSecond;
    [SerializeField] private AudioSource gamePlayAudioSourceLow;
    [SerializeField] private AudioSource gamePlayAudioSourceLow2;
    [SerializeField] private AudioSource voiceSource;
    [SerializeField] private AudioSource voiceHighSource;
    [SerializeField] private AudioSource voiceHighSource1;
    [SerializeField] private AudioSource tooSlowSoundSource;
    [SerializeField] private AudioSource deckBuilderSource;
    [Header("Background Audio Clip")]
    [SerializeField] private AudioClip longBgClip;
    [SerializeField] private AudioClip homeBgClip;
    [SerializeField] private AudioClip gameBgClip;
    [SerializeField] private AudioClip gameBgClip1;
    [SerializeField] private AudioClip gameBgClip2;
    [SerializeField] private AudioClip winBgClip;
    [SerializeField] private AudioClip loseBgClip;
    [Header("Audio Clips")]
    [SerializeField] private AudioClip signupButtonClickClip;
    [SerializeField] private AudioClip innerButtonClickClip;
    [SerializeField] private AudioClip inputFiledClip;
    [SerializeField] private AudioClip inputFiledChangeClip;
    [SerializeField] private AudioClip nextButtonAudioClip;
    [SerializeField] private AudioClip popupClose;
    [SerializeField] private AudioClip otpScreenOpenClip;
    [SerializeField] private AudioClip onScrollChangeClip;
    [SerializeField] private AudioClip sceneSwitchSoundClip;
    [SerializeField] private AudioClip saveDeckClip;
    [SerializeField] private AudioClip futuristicGameSoundsPack16;
    [Header("Card")]
    [SerializeField] private AudioClip cardPickClip;
    [SerializeField] private AudioClip cardDragEndClip;
    [SerializeField] private AudioClip deckSaveClip;
    [SerializeField] private AudioClip addNewDeckClip;
    [SerializeField] private AudioClip arenaClip;
    [Header("Game Play Sound")]
    [SerializeField] private AudioClip playerVsPlayerClip;
    [SerializeField] private AudioClip robotVoiceActivatedClip;
    [SerializeField] private AudioClip robotVoiceActivatedWithSound;
    [SerializeField] private AudioClip gamePlayCardSelectClip;
    [SerializeField] private AudioClip gameStartClip;
    [SerializeField] private AudioClip gameStartWithClip;
    [Space]
    [SerializeField] private AudioClip cardInfoPopupSoundClip;
    [SerializeField] private AudioClip cardSignClip;

    [Space]
    [SerializeField]
    private AudioClip yourTurnSoundClip;
    [SerializeField]
    private AudioClip yourTurnEndSoundClip;
    [SerializeField]
    private AudioClip yourTurnEndSoundTwoClip;

    [SerializeField]
    private AudioClip yourTurnSoundWithClip;
    [Space]
    [SerializeField] private AudioClip grabGameCardSoundClip;
    [SerializeField] private AudioClip grabGameAttackCardSoundClip;
    [SerializeField] private AudioClip newCardAddSoundClip;
    [Space]
    [SerializeField] private AudioClip cardPlaceSoundClip0;
    [SerializeField] private AudioClip cardPlaceSoundClip1;
    [SerializeField] private AudioClip cardPlaceSoundClip2;
    [SerializeField] private AudioClip cardPlaceSoundClip4;
    [Space]
    [SerializeField] private AudioClip cardReadySoundClip;
    [Space]
    [SerializeField] private AudioClip enemyRobotClip;
    [SerializeField] private AudioClip enemyRobotDefeatClip;
    [SerializeField] private AudioClip enemyRobotCrushThemClip;
    [SerializeField] private AudioClip enemyGirlIncomingClip;

    [Header("Attack")]

    [SerializeField] private AudioClip AimGirlVoiceClip;
    [SerializeField] private AudioClip FuturisticGameLevelUp12;
    [SerializeField] private AudioClip FirGirlVoiceClip;
    [SerializeField] private AudioClip returnAttackClip;
    [SerializeField] private AudioClip cardDestroyClip;

    [SerializeField] private AudioClip FirGirlVoiceClip2;
    [SerializeField] private AudioClip enemyFollowUpVoiceClip;
    [SerializeField] private AudioClip enemyHandsUpVoiceClip;
    [Header("Audio Clip With Name")]
    [SerializeField] private AudioClip ChristmasSwooshClip;
    [SerializeField] private AudioClip RobotVoiceEnemyDetectedClip;
    [SerializeField] private AudioClip AttackExplosion;
    [SerializeField] private AudioClip EnemyCardDestroyedClip1;
    [SerializeField] private AudioClip Card_Game_Upgrades_Reverse_Shimmer_01;
    [SerializeField] private AudioClip whoosh_swish_small;
    [SerializeField] private AudioClip cardPriviewPopup;
    [SerializeField] private AudioClip AttackExplosion2;
    [Space]
    [SerializeField] private AudioClip playButtonClip;
    [Header("Audio Mixer")]
    [SerializeField] private AudioMixer longBgAudioMixer;
    
    [Header("NEW _ CHANGES")]
    [SerializeField] AudioSource voice1;
    [SerializeField] AudioSource voice2;
    [SerializeField] AudioSource voice3;
    [SerializeField] AudioSource voice4;
    [Space]
    [SerializeField] AudioSource SFX1;
    [SerializeField] AudioSource SFX2;
    #endregion

    #region Public Properties
    /// <summary>
    /// Each property stores the raw value, not the converted decibel figure, under its PlayerPrefs
    /// key. Every get reads PlayerPrefs again and returns 0.5 when the key has never been written.
    /// </summary>
    public float SaveBG
    {
        get => PlayerPrefs.GetFloat("BGSOUND", 0.5f);
        set => PlayerPrefs.SetFloat("BGSOUND", value);
    }

    public float SaveGP
    {
        get => PlayerPrefs.GetFloat("GPSOUND", 0.5f);
        set => PlayerPrefs.SetFloat("GPSOUND", value);
    }

    public float SaveSFX
    {
        get => PlayerPrefs.GetFloat("SFXSOUND", 0.5f);
        set => PlayerPrefs.SetFloat("SFXSOUND", value);
    }
    #endregion

    #region Volume Parameter
    [Header("Volume Parameter")]
    [SerializeField] private string masterVolume;
    [SerializeField] private string musicVolume;
    [SerializeField] private string SFXVolume;
    [SerializeField] private string BGVolume;
    [SerializeField] private string GPVolume;
    [SerializeField] private string sfxVolume;

    #endregion

    #region Private Variable 
    /// <summary>
    /// These counters act as gates: 0 means the sound may play, a handler sets the counter to 1,
    /// and a delayed Invoke sets it back to 0. Calls made while a counter is 1 are dropped, not
    /// queued.
    /// </summary>
    private int saveDeckCount = 0;
    private int cardPickCount = 0;
    private int cardSingCount = 0;
    private int CardGameUpgradesReverseCount = 0;
    private int newCardCount = 0;
    /// <summary>
    /// Stays 0 from a background change until the first NewCardCountReset runs. While it is 0,
    /// NewCardAddSound skips the whoosh layer.
    /// </summary>
    private int enterFirstTime = 0;
    private int destroyCardOne = 0;
    private int Lenght = 3;
    /// <summary>
    /// Track indices already drawn in the current no-repeat cycle of GenerateRandom.
    /// </summary>
    List<int> usedTracks = new List<int>();
    #endregion

    #region Unity Event Functions///////////////////////////////////////////////////////

    /// <summary>
    /// The events are static, so the matching removal in OnDisable is required. A static event
    /// keeps its delegate to this instance after disable, and would keep calling these handlers.
    /// NextButtonClickEvent and ButtonSoundClickEvent share NextButtonAudioClick.
    /// CardAddGamePlayEvent calls AddNewCardWith directly, which skips the newCardCount gate.
    /// </summary>
    private void OnEnable()
    {
        EventManager.SingupButtonClickSoundEvent += SingupButtonClick;
        EventManager.InputFieldClickSoundEvent += InputFieldClick;
        EventManager.InnerButtonClickSoundEvent += InnerButtonClick;
        EventManager.InputFieldChangeSoundEvent += InputFieldChange;
        EventManager.NextButtonClickEvent += NextButtonAudioClick;
        EventManager.OpenOTPScreenEvent += OpenOTPScreenSound;
        EventManager.OnScrollChangeSoundEvent += OnChangeScrollSound;
        EventManager.ButtonSoundClickEvent += NextButtonAudioClick;
        EventManager.OnChangeSceneSoundEvent += OnChangeSceneSound;
        EventManager.SaveDeckSoundEvent += OnSaveDeckSound;
        EventManager.CardClickSoundEvent += CardPickAudio;
        EventManager.CardDragEndSoundEvent += CardDragEndSound;
        EventManager.AddNewDeckSoundEvent += AddNewDeckSound;
        EventManager.ArenaSoundEvent += ArenaSoundButtonClickSound;
        EventManager.PlayerVsPlayerSoundEvent += PlayerVsPlayerSound;
        EventManager.RobotVoiceActivatedSoundEvent += RobotVoiceActivatedSound;
        EventManager.GamePlayCardSelectionSoundEvent += GamePlayCardSelectSound;
        EventManager.GameStartSoundEvent += GameStartSound;
        EventManager.GameCardInfoSoundEvent += CardInfoSound;
        EventManager.CardSingSoundEvent += CardSignSound;
        EventManager.YourTurnEvent += YourTurnSound;
        EventManager.YourTurnEndEvent += EndTurnSound;
        EventManager.GrabGameCardSoundEvent += GrabGameCardSound;
        EventManager.NewCardAddSoundEvent += NewCardAddSound;
        EventManager.CardPlaceSoundEvent += CardPlaceSound1;
        EventManager.CardPlaceSoundTwoEvent += CardPlaceSound2;
        EventManager.CardReadySoundEvent += CardIsReadySound;
        EventManager.EnemyRobotSoundEvent += EnemyCardRobotSound;
        EventManager.EnemyRobotDefeatSoundEvent += EnenmyDefeatSound;
        EventManager.EnemyGirlIncomingSoundEvent += EnemyGirlIncomingSound;
        EventManager.ReadyAimFireSoundEvent += ReadyAimFireSound;
        EventManager.FireSoundEvent += FireGirlSound;
        EventManager.ReturnAttackEvent += ReturnAttackSound;
        EventManager.CardDestorySoundEvent += CardDestorySound;
        EventManager.EnemyUpFollowUpSoundEvent += EnemyFollowUpSound;
        EventManager.EnemyHandsUpSoundEvent += EnemyHandUpSound;
        EventManager.GrabGameAttackCardSoundEvent += GrabGameAttackCardSound;
        EventManager.CardPlayerDestorySoundEvent += CardPlayerDestorySound;
        EventManager.FuturisticGameSoundsPack16Event += FuturisticGameSoundsPack16;
        EventManager.ChristmasSwooshEvent += ChristmasSwoosh;
        EventManager.RobotVoiceEnemyDetectedEvent += RobotVoiceEnemyDetected;
        EventManager.BackgroundMusicDelegateEvent += OnChangeBackgroundAudio;
        EventManager.PlayButtonClickEvent += PlayButtonAudio;
        EventManager.PlayButtonClickEvent2 += PlayButtonClick;
        EventManager.GamePopupCloseEvent += GamePopupCloseEvent;
        EventManager.PlayerCardDestorySoundEvent += PlayerCardDestorySound;
        EventManager.InputFieldChangeSoundEvent1 += InputFieldChange1;
        EventManager.FireSoundEvent1 += FireGirlSound1;
        EventManager.CardGameUpgradesEvent += CardGameUpgradesReverseShimmer;
        EventManager.CardPreviewPopupEvent += CardPreview;
        EventManager.CardAttackExplosionEvent += CardAttackExpo;
        EventManager.CardAddGamePlayEvent += AddNewCardWith;
        EventManager.EnemyCardAddEvent += EnemeyCardAddSound;
    }

    /// <summary>
    /// Must list the same event/handler pairs as OnEnable. A pair missing here stays subscribed
    /// after disable, and the next OnEnable adds that handler a second time, so its sound plays
    /// twice.
    /// </summary>
    private void OnDisable()
    {
        EventManager.SingupButtonClickSoundEvent -= SingupButtonClick;
        EventManager.InputFieldClickSoundEvent -= InputFieldClick;
        EventManager.InnerButtonClickSoundEvent -= InnerButtonClick;
        EventManager.InputFieldChangeSoundEvent -= InputFieldChange;
        EventManager.InputFieldChangeSoundEvent1 -= InputFieldChange1;
        EventManager.NextButtonClickEvent -= NextButtonAudioClick;
        EventManager.OpenOTPScreenEvent -= OpenOTPScreenSound;
        EventManager.OnScrollChangeSoundEvent -= OnChangeScrollSound;
        EventManager.ButtonSoundClickEvent -= NextButtonAudioClick;
        EventManager.OnChangeSceneSoundEvent -= OnChangeSceneSound;
        EventManager.SaveDeckSoundEvent -= OnSaveDeckSound;
        EventManager.CardClickSoundEvent -= CardPickAudio;
        EventManager.CardDragEndSoundEvent -= CardDragEndSound;
        EventManager.AddNewDeckSoundEvent -= AddNewDeckSound;
        EventManager.ArenaSoundEvent -= ArenaSoundButtonClickSound;
        EventManager.PlayerVsPlayerSoundEvent -= PlayerVsPlayerSound;
        EventManager.RobotVoiceActivatedSoundEvent -= RobotVoiceActivatedSound;
        EventManager.GamePlayCardSelectionSoundEvent -= GamePlayCardSelectSound;
        EventManager.GameStartSoundEvent -= GameStartSound;
        EventManager.GameCardInfoSoundEvent -= CardInfoSound;
        EventManager.CardSingSoundEvent -= CardSignSound;
        EventManager.YourTurnEvent -= YourTurnSound;
        EventManager.YourTurnEndEvent -= EndTurnSound;
        EventManager.GrabGameCardSoundEvent -= GrabGameCardSound;
        EventManager.NewCardAddSoundEvent -= NewCardAddSound;
        EventManager.CardPlaceSoundEvent -= CardPlaceSound1;
        EventManager.CardPlaceSoundTwoEvent -= CardPlaceSound2;
        EventManager.CardReadySoundEvent -= CardIsReadySound;
        EventManager.EnemyRobotSoundEvent -= EnemyCardRobotSound;
        EventManager.EnemyRobotDefeatSoundEvent -= EnenmyDefeatSound;
        EventManager.EnemyGirlIncomingSoundEvent -= EnemyGirlIncomingSound;
        EventManager.ReadyAimFireSoundEvent -= ReadyAimFireSound;
        EventManager.FireSoundEvent -= FireGirlSound;
        EventManager.ReturnAttackEvent -= ReturnAttackSound;
        EventManager.CardDestorySoundEvent -= CardDestorySound;
        EventManager.EnemyUpFollowUpSoundEvent -= EnemyFollowUpSound;
        EventManager.EnemyHandsUpSoundEvent -= EnemyHandUpSound;
        EventManager.GrabGameAttackCardSoundEvent -= GrabGameAttackCardSound;
        EventManager.CardPlayerDestorySoundEvent -= CardPlayerDestorySound;
        EventManager.FireSoundEvent1 -= FireGirlSound1;
        EventManager.FuturisticGameSoundsPack16Event -= FuturisticGameSoundsPack16;
        EventManager.ChristmasSwooshEvent -= ChristmasSwoosh;
        EventManager.RobotVoiceEnemyDetectedEvent -= RobotVoiceEnemyDetected;
        EventManager.BackgroundMusicDelegateEvent -= OnChangeBackgroundAudio;
        EventManager.PlayButtonClickEvent -= PlayButtonAudio;
        EventManager.PlayButtonClickEvent2 -= PlayButtonClick;
        EventManager.GamePopupCloseEvent -= GamePopupCloseEvent;
        EventManager.PlayerCardDestorySoundEvent -= PlayerCardDestorySound;
        EventManager.CardGameUpgradesEvent -= CardGameUpgradesReverseShimmer;
        EventManager.CardPreviewPopupEvent -= CardPreview;
        EventManager.CardAttackExplosionEvent -= CardAttackExpo;
        EventManager.CardAddGamePlayEvent -= AddNewCardWith;
        EventManager.EnemyCardAddEvent -= EnemeyCardAddSound;
    }

    /// <summary>
    /// Pushes the saved volumes back through the StopPlay setters so the mixer matches PlayerPrefs
    /// before any sound plays; each setter also rewrites the same value. It then starts longBgClip,
    /// the same clip used for SplashScene and unknown scenes, and runs the fade helper on the music
    /// parameter with 0.01 and 0.2.
    /// </summary>
    private void Start()
    {
        Debug.Log("SAVE BG " + SaveBG);
        StopPlayBG(SaveBG);
        StopPlayGP(SaveGP);
        StopPlaySFX(SaveSFX);
        longBGAudioSource.clip = longBgClip;
        longBGAudioSource.Play();
        StartCoroutine(FadeMixerGroup.StartFade(longBgAudioMixer, musicVolume, 0.01f, 0.2f));
    }
    #endregion
    #region Public Method ///////////////////////////////////////////////////////
    /// <summary>
    /// Converts the slider value to decibels as 20 times the natural log. For example, 0.5 gives ln
    /// 0.5 ≈ -0.693, or about -13.9 dB, and 1 gives 0 dB. A value of 0 passes Mathf.Log(0),
    /// negative infinity, to SetFloat. The raw slider value is saved, so Start can replay it
    /// through the same conversion.
    /// </summary>
    public void SetBGVolume(Slider volume)
    {
        BGAudioMixer.SetFloat(BGVolume, Mathf.Log(volume.value) * 20);
        SaveBG = volume.value;
        Debug.Log((Mathf.Log(volume.value) * 20).ToString() + " BG::::::::" + SaveBG);
    }
    /// <summary>
    /// Same conversion and save as SetBGVolume, applied to the GP parameter and the GPSOUND key.
    /// </summary>
    public void SetGPVolume(Slider volume)
    {
        BGAudioMixer.SetFloat(GPVolume, Mathf.Log(volume.value) * 20);
        SaveGP = volume.value;
    }
    /// <summary>
    /// Same conversion and save as SetBGVolume, applied to the sfx parameter and the SFXSOUND key.
    /// </summary>
    public void SetsfxVolumee(Slider volume)
    {
        BGAudioMixer.SetFloat(sfxVolume, Mathf.Log(volume.value) * 20);
        SaveSFX = volume.value;
    }

    /// <summary>
    /// Float versions of the slider setters, used by Start to reapply saved levels. They write the
    /// mixer and PlayerPrefs the same way the slider versions do.
    /// </summary>
    public void StopPlayBG(float value)
    {
        Debug.Log("Value :::::::::::::" + (Mathf.Log(value) * 20));
        BGAudioMixer.SetFloat(BGVolume, Mathf.Log(value) * 20);
        SaveBG = value;
    }
    public void StopPlayGP(float value)
    {
        BGAudioMixer.SetFloat(GPVolume, Mathf.Log(value) * 20);
        SaveGP = value;
    }
    public void StopPlaySFX(float value)
    {
        BGAudioMixer.SetFloat(sfxVolume, Mathf.Log(value) * 20);
        SaveSFX = value;
    }
    #endregion
    #region private Method ///////////////////////////////////////////////////////

    /// <summary>
    /// Handles a scene change. It starts the fade helper on the music parameter with 0.2 and 0.0;
    /// FadeSound then swaps the clip 0.01 s later and starts a second fade toward the requested
    /// volume, and both coroutines run at once. It also re-arms the once-per-background shimmer and
    /// the skip of the first-card whoosh.
    /// </summary>
    private void OnChangeBackgroundAudio(string sceneName ,float volume)
    {
        StartCoroutine(FadeMixerGroup.StartFade(longBgAudioMixer, musicVolume, 0.2f, 0.0f));
        StartCoroutine(FadeSound(sceneName, volume));
        CardGameUpgradesReverseCountReset();
        enterFirstTime = 0;
    }
    /// <summary>
    /// Draws 0, 1 or 2 with no repeat until all three have been used. The list is cleared at the
    /// start of the call after the third draw, so a cycle such as 2, 0, 1 can be followed by any of
    /// the three, including 1 again. The retry loop always ends, because when it runs at most two
    /// values are excluded.
    /// </summary>
    public int GenerateRandom()
    {
        int value = UnityEngine.Random.Range(0, 3);
        if (usedTracks.Count == 3)
        {
            usedTracks.Clear();
        }
        while (usedTracks.Contains(value))
        {
            value = UnityEngine.Random.Range(0, 3);
        }
        usedTracks.Add(value);
        return value;
    }


    /// <summary>
    /// After waiting 0.01 s, picks the clip by exact, case-sensitive scene name. Names other than
    /// the four listed fall back to longBgClip, the same clip as SplashScene. Calling Play restarts
    /// the source with the new clip.
    /// </summary>
    IEnumerator FadeSound(string sceneName, float volume)
    {
        yield return new WaitForSeconds(0.01f);
        if (sceneName.Equals("_Game"))
        {
            // One value is drawn from the no-repeat cycle for each game scene.
            int track = GenerateRandom();
            // track 0 selects gameBgClip, 1 selects gameBgClip1, and 2 reaches the else branch and
            // selects gameBgClip2.
            if(track == 0)
            {
                longBGAudioSource.clip = gameBgClip;
            }
            else if (track == 1)
            {
                longBGAudioSource.clip = gameBgClip1;
            }
            else
            {
                longBGAudioSource.clip = gameBgClip2;
            }
            longBGAudioSource.Play();
            StartCoroutine(FadeMixerGroup.StartFade(longBgAudioMixer, musicVolume, 1f, volume));
        }
        else if (sceneName.Equals("SplashScene"))
        {
            longBGAudioSource.clip = longBgClip;
            longBGAudioSource.Play();
            StartCoroutine(FadeMixerGroup.StartFade(longBgAudioMixer, musicVolume, 1f, volume));
        }
        else if (sceneName.Equals("win"))
        {
            longBGAudioSource.clip = winBgClip;
            longBGAudioSource.Play();
            StartCoroutine(FadeMixerGroup.StartFade(longBgAudioMixer, musicVolume, 1f, volume));
        }
        else if (sceneName.Equals("lose"))
        {
            longBGAudioSource.clip = loseBgClip;
            longBGAudioSource.Play();
            StartCoroutine(FadeMixerGroup.StartFade(longBgAudioMixer, musicVolume, 1f, volume));
        }
        else
        {
            longBGAudioSource.clip = longBgClip;
            longBGAudioSource.Play();
            StartCoroutine(FadeMixerGroup.StartFade(longBgAudioMixer, musicVolume, 1f, volume));
        }
    }

    private void CardAttackExpo()
    {
        Debug.Log("Enter in card explosion");
        gamePlayAudioSource.PlayOneShot(AttackExplosion2);
    }

    /// <summary>
    /// PlayButtonClickEvent plays the same swoosh as ChristmasSwooshEvent. PlayButtonClickEvent2
    /// goes to PlayButtonClick instead.
    /// </summary>
    private void PlayButtonAudio()
    {
        buttonClickAudioSource.PlayOneShot(ChristmasSwooshClip);
    }
    /// <summary>
    /// PlayerVsPlayerSound also runs this method by name through Invoke, so renaming it breaks that
    /// call without a compile error.
    /// </summary>
    private void RobotVoiceEnemyDetected()
    {
        voice3.PlayOneShot(RobotVoiceEnemyDetectedClip);
    }

    private void ChristmasSwoosh()
    {
        buttonClickAudioSource.PlayOneShot(ChristmasSwooshClip);
    }
    private void FuturisticGameSoundsPack16()
    {
        buttonClickAudioSource.PlayOneShot(futuristicGameSoundsPack16);
    }

    private void OnChangeSceneSound()
    {
        tooSlowSoundSource.PlayOneShot(sceneSwitchSoundClip);
    }

    private void OnChangeScrollSound()
    {
        buttonClickAudioSource.PlayOneShot(onScrollChangeClip);
    }
    private void SingupButtonClick()
    {
        tooSlowSoundSource.PlayOneShot(signupButtonClickClip);
    }

    private void InputFieldClick()
    {
        buttonClickAudioSource2.PlayOneShot(inputFiledClip);
    }
    private void InnerButtonClick()
    {
        deckBuilderSource.PlayOneShot(innerButtonClickClip);
    }

    private void InputFieldChange()
    {
        buttonClickAudioSource.PlayOneShot(inputFiledChangeClip);
    }
    private void InputFieldChange1()
    {
        buttonClickAudioSource1.PlayOneShot(inputFiledChangeClip);
    }
    
    /// <summary>
    /// Shared handler for NextButtonClickEvent and ButtonSoundClickEvent.
    /// </summary>
    private void NextButtonAudioClick()
    {
        buttonClickAudioSource.PlayOneShot(nextButtonAudioClip);
    }

    private void GamePopupCloseEvent()
    {
        Debug.Log("Popup Close Sound ::::: ");
        gamePlayAudioSourceMulti.PlayOneShot(popupClose);
    }

    private void OpenOTPScreenSound()
    {
        tooSlowSoundSource.PlayOneShot(otpScreenOpenClip);
    }
    /// <summary>
    /// Plays at most once per 0.5 s. The first call sets saveDeckCount to 1 and schedules
    /// WaitOnSaveDack to clear it, and calls in between are dropped. The Invoke string must match
    /// the reset method's name exactly.
    /// </summary>
    private void OnSaveDeckSound()
    {
        if(saveDeckCount == 0)
        {
            Debug.Log("Dack save button ------");
            deckBuilderSource.PlayOneShot(saveDeckClip);
            saveDeckCount++;
            Invoke("WaitOnSaveDack", 0.5f);
        }
       
    }

    private void CardPreview()
    {
        deckBuilderSource.PlayOneShot(cardPriviewPopup);
    }

    /// <summary>
    /// Reached only through the Invoke string in OnSaveDeckSound.
    /// </summary>
    private void WaitOnSaveDack()
    {
        saveDeckCount = 0;
    }
    /// <summary>
    /// Same 0.5 s gate as OnSaveDeckSound. Scheduling the reset before the increment changes
    /// nothing, because Invoke runs it on a later frame.
    /// </summary>
    private void CardPickAudio()
    {
        if(cardPickCount == 0)
        {
            Debug.Log("Card Pick-------");
            cardAudioSource.PlayOneShot(cardPickClip);
            Invoke("CardPickReset", 0.5f);
            cardPickCount++;
        }
    }

    private void CardPickReset()
    {
        cardPickCount = 0;
    }
    private void CardDragEndSound()
    {
        gamePlayAudioSourceLow.PlayOneShot(cardDragEndClip);
    }

    private void DeckSaveSound()
    {
        deckBuilderSource.PlayOneShot(deckSaveClip);
    }
    private void AddNewDeckSound()
    {
        tooSlowSoundSource.PlayOneShot(addNewDeckClip);
    }
    private void ArenaSoundButtonClickSound()
    {
        Debug.Log("------------------- ARENACLIP");
        tooSlowSoundSource.PlayOneShot(arenaClip);
    }

    private void CardIsReadySound()
    {
        voiceHighSource1.PlayOneShot(cardReadySoundClip);
    }

    /// <summary>
    /// Plays the same lead-in clip as YourTurnSound, then the enemy voice 0.5 s later through
    /// EnemyTurnAudio. The player's turn voice follows after 0.4 s instead.
    /// </summary>
    private void EnemyCardRobotSound()
    {
        Debug.Log("------->>> ENENMY");
        gamePlayAudioSourceLow.PlayOneShot(yourTurnSoundWithClip);
        Invoke("EnemyTurnAudio", 0.5f);
    }

    private void EnemyTurnAudio()
    {
        voiceSource.PlayOneShot(enemyRobotClip);
    }

    /// <summary>
    /// The enemy-detected voice follows the versus sound 0.3 s later.
    /// </summary>
    private void PlayerVsPlayerSound()
    {
        gamePlayAudioSource.PlayOneShot(playerVsPlayerClip);
        Invoke("RobotVoiceEnemyDetected", 0.3f);
    }
    /// <summary>
    /// The voice and its effect start in the same frame on different sources.
    /// </summary>
    private void RobotVoiceActivatedSound()
    {
        voiceSource.PlayOneShot(robotVoiceActivatedClip);
        RobotActivatedWithSound();
    }

    private void GamePlayCardSelectSound()
    {
        gamePlayAudioSourceMulti.PlayOneShot(gamePlayCardSelectClip);
    }

    /// <summary>
    /// Same pattern as RobotVoiceActivatedSound: a voice plus an effect layered on a second source.
    /// </summary>
    private void GameStartSound()
    {
        voiceSource.PlayOneShot(gameStartClip);
        GameStartWithSound();
    }

    private void CardInfoSound()
    {
        gamePlayAudioSource.PlayOneShot(cardInfoPopupSoundClip);
    }

    private void YourTurnSound()
    {
        gamePlayAudioSourceLow.PlayOneShot(yourTurnSoundWithClip);
        Invoke("PlayWithYourTurnSound", 0.4f);
    }
    /// <summary>
    /// Reached only through the Invoke string in YourTurnSound.
    /// </summary>
    private void PlayWithYourTurnSound()
    {
        voiceSource.PlayOneShot(yourTurnSoundClip);
    }
    /// <summary>
    /// GetRandom returns 0 half the time, so each end-turn clip is heard with probability 1/2.
    /// </summary>
    private void EndTurnSound()
    {
        if (GetRandom() == 0)
        {
            voiceSource.PlayOneShot(yourTurnEndSoundClip);
        }
        else
        {
            voiceSource.PlayOneShot(yourTurnEndSoundTwoClip);
        }
    }
    /// <summary>
    /// The int overload of Random.Range excludes the upper bound, so roll is 0 to 3. Roll 0 maps to
    /// 1, roll 1 maps to 2, and rolls 2 or 3 map to 0, so 0 comes back with probability 1/2 and 1
    /// and 2 each with 1/4. Callers compare the result with 0 or 2.
    /// </summary>
    private int GetRandom()
    {
        int roll = Random.Range(0, 4);
        if (roll == 0)
            return 1;
        else if (roll == 1)
            return 2;
        else
            return 0;
    }

    /// <summary>
    /// The card effect plays at once on SFX1, and the grab voice follows 0.1 s later through
    /// WithGrabCard.
    /// </summary>
    private void GrabGameCardSound()
    {
        Invoke("WithGrabCard", 0.1f);
        SFX1.PlayOneShot(cardPlaceSoundClip4);
    }

    private void EnemeyCardAddSound()
    {
        Debug.Log("Enter in enemy Card add");
        SFX1.PlayOneShot(cardPlaceSoundClip4);
    }

    private void WithGrabCard()
    {
        voiceSource.PlayOneShot(grabGameCardSoundClip);
    }

    private void GrabGameAttackCardSound()
    {
        voiceSource.PlayOneShot(grabGameAttackCardSoundClip);
    }
    private void CardPlaceSound2()
    {
        gamePlayAudioSourceLow.PlayOneShot(cardPlaceSoundClip2);
    }

    private void RobotActivatedWithSound()
    {
        gamePlayAudioSourceMulti.PlayOneShot(robotVoiceActivatedWithSound);
    }

    private void GameStartWithSound()
    {
        Debug.Log("------------ Game start");
        gamePlayAudioSourceLow.PlayOneShot(gameStartWithClip);
    }


    /// <summary>
    /// One-second gate on cardSingCount, cleared by CardSingReset through Invoke.
    /// </summary>
    private void CardSignSound()
    {
        if (cardSingCount == 0)
        {
            buttonClickAudioSource.PlayOneShot(cardSignClip);
            cardSingCount++;
            Invoke("CardSingReset", 1f);
        }
    }
    /// <summary>
    /// Unlike the other gates, this one has no timed reset. After the first play it stays blocked
    /// until OnChangeBackgroundAudio calls CardGameUpgradesReverseCountReset, so the shimmer plays
    /// once per background change.
    /// </summary>
    private void CardGameUpgradesReverseShimmer()
    {
        if (CardGameUpgradesReverseCount == 0)
        {
            SFX1.PlayOneShot(Card_Game_Upgrades_Reverse_Shimmer_01);
            CardGameUpgradesReverseCount++;
        }
    }

    private void CardGameUpgradesReverseCountReset()
    {
        CardGameUpgradesReverseCount = 0;
    }

    private void CardSingReset()
    {
        cardSingCount = 0;
    }
    /// <summary>
    /// Gated for 1 s by newCardCount. The whoosh is skipped while enterFirstTime is 0, which lasts
    /// from a background change until the first reset 1 s after the first call. After that, each
    /// call plays the whoosh at once and the add sound 0.2 s later.
    /// </summary>
    private void NewCardAddSound()
    {
        if (newCardCount == 0)
        {
            if (enterFirstTime != 0)
            {
                SFX2.PlayOneShot(whoosh_swish_small);
            }
            Invoke("AddNewCardWith", 0.2f);
            newCardCount++;
            Invoke("NewCardCountReset", 1f);
        }
    }

    /// <summary>
    /// Also subscribed directly to CardAddGamePlayEvent, which plays the add sound at once and
    /// without the newCardCount gate.
    /// </summary>
    private void AddNewCardWith()
    {
        gamePlayAudioSourceLow.PlayOneShot(newCardAddSoundClip);
    }
    /// <summary>
    /// Besides reopening the gate, counts completed gate cycles. Any count above zero keeps the
    /// whoosh on until the next background change sets it back to 0.
    /// </summary>
    private void NewCardCountReset()
    {
        newCardCount = 0;
        enterFirstTime++;
    }
    /// <summary>
    /// Three-layer card place: clip 0 now, clip 4 about 0.01 s later, then clip 1 about 0.01 s
    /// after that, each on its own source. Invoke is checked once per frame, so the real gaps are
    /// at least one frame each.
    /// </summary>
    private void CardPlaceSound1()
    {
        gamePlayAudioSourceMulti.PlayOneShot(cardPlaceSoundClip0);
        Invoke("CardPlace3", 0.01f);
    }
    private void CardPlace3()
    {
        gamePlayAudioSourceLow.PlayOneShot(cardPlaceSoundClip4);
        Invoke("CardPlace2", 0.01f);
    }
    private void CardPlace2()
    {
        gamePlayAudioSourceLow2.PlayOneShot(cardPlaceSoundClip1);
    }

    /// <summary>
    /// GetRandom is called twice, which sets the odds. The first call returns 0 with probability
    /// 1/2 and plays the defeat clip. Otherwise the second call returns 2 with probability 1/4 of
    /// the remaining 1/2, or 1/8 overall, and plays the follow-up clip. The remaining 3/8 plays the
    /// crush clip.
    /// </summary>
    private void EnenmyDefeatSound()
    {
        if(GetRandom() == 0)
        {
            voiceHighSource.PlayOneShot(enemyRobotDefeatClip);
        }
        else if(GetRandom() == 2)
        {
            voiceHighSource.PlayOneShot(enemyFollowUpVoiceClip);
        }
        else
        {
            voiceHighSource.PlayOneShot(enemyRobotCrushThemClip);
        }

    }

    /// <summary>
    /// Each clip is chosen with probability 1/2 from GetRandom.
    /// </summary>
    private void EnemyGirlIncomingSound()
    {
        if(GetRandom() == 0)
        {
            voiceSource.PlayOneShot(enemyGirlIncomingClip);
        }
        else
        {
            voiceSource.PlayOneShot(enemyHandsUpVoiceClip);
        }

    }
    /// <summary>
    /// The effect and the voice start together on separate sources.
    /// </summary>
    private void ReadyAimFireSound()
    {
        gamePlayAudioSourceLow.PlayOneShot(FuturisticGameLevelUp12);
        voiceSource.PlayOneShot(AimGirlVoiceClip);
    }
    private void FireGirlSound()
    {
        Debug.Log("------------- Fire Girl Sound");
        voiceHighSource.PlayOneShot(FirGirlVoiceClip);
    }

    private void FireGirlSound1()
    {
        Debug.Log("------------- Fire Girl Sound");
        voiceHighSource.PlayOneShot(FirGirlVoiceClip2);
    }

    private void ReturnAttackSound()
    {
        voice1.PlayOneShot(returnAttackClip);
    }
    /// <summary>
    /// Shares destroyCardOne with PlayerCardDestorySound and CardPlayerDestorySound, so whichever
    /// fires first blocks all three for 0.5 s. This handler plays the destroyed effect and the
    /// destroy voice now, then calls CardDestoryWait after 0.1 s, which sends the ability-done
    /// RPCs. A call dropped by the gate therefore sends no RPCs.
    /// </summary>
    private void CardDestorySound()
    {
        if(destroyCardOne == 0)
        {
            Debug.Log("-------->> 1 ENEMEy");
            gamePlayAudioSourceMultiSecond.PlayOneShot(EnemyCardDestroyedClip1);
            Invoke("CardDestoryWait", 0.1f);
            voice1.PlayOneShot(cardDestroyClip);
            destroyCardOne++;
            Invoke("ResetCardDestroyOne", 0.5f);
        }        
    }      
    /// <summary>
    /// Same as CardDestorySound without the voice. It still schedules CardDestoryWait, so it also
    /// sends the ability-done RPCs.
    /// </summary>
    private void PlayerCardDestorySound()
    {
        if (destroyCardOne == 0)
        {
            Debug.Log("-------->> 1 Player Attack");
            gamePlayAudioSourceMultiSecond.PlayOneShot(EnemyCardDestroyedClip1);
            Invoke("CardDestoryWait", 0.1f);
            destroyCardOne++;
            Invoke("ResetCardDestroyOne", 0.5f);
        }
    }

    private void WaitPlayerAttack()
    {
        gamePlayAudioSourceMultiSecond.PlayOneShot(EnemyCardDestroyedClip1);
    }

    private void ResetCardDestroyOne()
    {
        destroyCardOne = 0;
    }
    /// <summary>
    /// Plays the explosion. Then, for each ServerRpcManager whose NetworkObject has input authority
    /// on this client, it calls Rpc_AbilityDone and then Rpc_PlayerResumeInteraction(0). Because
    /// this runs from a sound path, changing or gating the 0.1 s Invoke changes when play resumes,
    /// not only what is heard. FindObjectsOfType scans the scene on every call and skips inactive
    /// objects.
    /// </summary>
    private void CardDestoryWait()
    {
        Debug.Log("Player Card Exposion");
        gamePlayAudioSourceMulti.PlayOneShot(AttackExplosion);
        foreach (ServerRpcManager rpcManager in FindObjectsOfType<ServerRpcManager>())
        {
            if(rpcManager.gameObject.GetComponent<NetworkObject>().HasInputAuthority)
            {
                rpcManager.Rpc_AbilityDone();
                rpcManager.Rpc_PlayerResumeInteraction(0);
            }               
        }
    }

    /// <summary>
    /// Plays the voice only and never calls CardDestoryWait, so it sends no RPCs. The shared gate
    /// is cleared 0.5 s later through ResetCardDestroyTwo.
    /// </summary>
    private void CardPlayerDestorySound()
    {
        if (destroyCardOne == 0)
        {
            Debug.Log("Player ------ Destory");
            voice1.PlayOneShot(cardDestroyClip);
            destroyCardOne++;
            Invoke("ResetCardDestroyTwo", 0.5f);
        }
    }

    private void ResetCardDestroyTwo()
    {
        destroyCardOne = 0;
    }

    private void EnemyFollowUpSound()
    {
        voiceHighSource.PlayOneShot(enemyFollowUpVoiceClip);
    }
    private void EnemyHandUpSound()
    {
        voice2.PlayOneShot(enemyHandsUpVoiceClip);
    }
    private void PlayButtonClick()
    {
        gamePlayAudioSourceLow.PlayOneShot(playButtonClip);
    }
    
    #endregion
}
