/*
 * Holds the game's sound signals as public static delegates, and gives some of them a one-line
 * raiser. Handlers are added with +=, and a raiser invokes its field only if something is
 * subscribed, otherwise it does nothing. The fields are plain public delegates, not events, so any
 * class can also invoke one directly or overwrite it with =, which drops every handler added
 * before.
 */
using System;

/// <summary>
/// The game's sound events. GameSoundManager subscribes a clip to each; the game's classes raise
/// them through the OnInvoke… / On… raisers, each raising the event its name gives.
/// </summary>
public static class EventManager
{
    /// <summary>
    /// Static fields live as long as the app domain, so a handler added by a scene object keeps
    /// that object reachable until it is removed with -=.
    /// </summary>
    public static Action SingupButtonClickSoundEvent;
    public static Action InputFieldClickSoundEvent;
    public static Action InnerButtonClickSoundEvent;
    public static Action InputFieldChangeSoundEvent;
    public static Action InputFieldChangeSoundEvent1;
    public static Action NextButtonClickEvent;
    public static Action OpenOTPScreenEvent;
    public static Action OnScrollChangeSoundEvent;
    public static Action ButtonSoundClickEvent;
    public static Action OnChangeSceneSoundEvent;
    public static Action SaveDeckSoundEvent;
    public static Action CardClickSoundEvent;
    public static Action CardDragEndSoundEvent;
    public static Action AddNewDeckSoundEvent;
    public static Action ArenaSoundEvent;
    public static Action PlayerVsPlayerSoundEvent;
    public static Action RobotVoiceActivatedSoundEvent;
    public static Action GamePlayCardSelectionSoundEvent;
    public static Action GameStartSoundEvent;
    public static Action GameCardInfoSoundEvent;
    public static Action CardSingSoundEvent;
    public static Action YourTurnEvent;
    public static Action YourTurnEndEvent;
    public static Action GrabGameCardSoundEvent;
    public static Action NewCardAddSoundEvent;
    public static Action CardPlaceSoundEvent;
    public static Action CardPlaceSoundTwoEvent;
    public static Action CardReadySoundEvent;
    public static Action EnemyRobotSoundEvent;
    public static Action EnemyRobotDefeatSoundEvent;
    public static Action EnemyGirlIncomingSoundEvent;
    public static Action ReadyAimFireSoundEvent;
    public static Action FireSoundEvent;
    public static Action FireSoundEvent1;
    public static Action ReturnAttackEvent;
    public static Action CardDestorySoundEvent;
    public static Action EnemyUpFollowUpSoundEvent;
    public static Action EnemyHandsUpSoundEvent;
    public static Action GrabGameAttackCardSoundEvent;
    public static Action CardPlayerDestorySoundEvent;
    public static Action PlayerCardDestorySoundEvent;
    public static Action FuturisticGameSoundsPack16Event;
    public static Action ChristmasSwooshEvent;
    public static Action RobotVoiceEnemyDetectedEvent;
    public static Action PlayButtonClickEvent;
    public static Action PlayButtonClickEvent2;
    public static Action GamePopupCloseEvent;
    public static Action CardGameUpgradesEvent;
    public static Action CardPreviewPopupEvent;
    public static Action CardAttackExplosionEvent;
    public static Action CardAddGamePlayEvent;
    public static Action EnemyCardAddEvent;
    /// <summary>
    /// The only signal with arguments: a scene name and a volume, handed unchanged to every
    /// handler.
    /// </summary>
    public static Action<string, float> BackgroundMusicDelegateEvent;

    /// <summary>
    /// The ?. operator reads the field once, so a handler removed at the same moment cannot make
    /// the call throw on null; handlers run in the order they were added, on the caller's thread,
    /// and an exception in one stops the rest.
    /// </summary>
    public static void OnInvokeSingupButtonClickSoundEvent() => SingupButtonClickSoundEvent?.Invoke();
    public static void OnInvokeInputFieldClickSoundEvent() => InputFieldClickSoundEvent?.Invoke();
    public static void OnInvokeInnerButtonClickSoundEvent() => InnerButtonClickSoundEvent?.Invoke();
    public static void OnInvokeInputFieldChangeSoundEvent() => InputFieldChangeSoundEvent?.Invoke();
    public static void OnInvokeNextButtonClickEvent() => NextButtonClickEvent?.Invoke();
    /// <summary>
    /// Fires OnScrollChangeSoundEvent; this raiser's name differs from the field it fires.
    /// </summary>
    public static void OnInvokeScrollButtonSoundEvent() => OnScrollChangeSoundEvent?.Invoke();
    public static void OnInvokeButtonSoundClickEvent() => ButtonSoundClickEvent?.Invoke();
    public static void OnChangeSceneSound() => OnChangeSceneSoundEvent?.Invoke();
    /// <summary>
    /// This raiser and OnSaveDeckSoundPopup both fire SaveDeckSoundEvent, so either call reaches
    /// the same handlers.
    /// </summary>
    public static void OnInvokeSaveDeckSoundEvent() => SaveDeckSoundEvent?.Invoke();
    public static void OnSaveDeckSoundPopup() => SaveDeckSoundEvent?.Invoke();
    public static void OnInvokeCardClickSoundEvent() => CardClickSoundEvent?.Invoke();
    public static void OnInvokeCardDragEndSoundEvent() => CardDragEndSoundEvent?.Invoke();
    public static void OnInvokeAddNewDeckSoundEvent() => AddNewDeckSoundEvent?.Invoke();
    public static void OnInvokeArenaSoundEvent() => ArenaSoundEvent?.Invoke();
    public static void OnInvokePlayerVsPlayerSoundEvent() => PlayerVsPlayerSoundEvent?.Invoke();
    /// <summary>
    /// Fires GamePlayCardSelectionSoundEvent.
    /// </summary>
    public static void OnInvokeGamePlayCardSelectionSound() => GamePlayCardSelectionSoundEvent?.Invoke();
    /// <summary>
    /// Fires GameCardInfoSoundEvent, whose name differs from this raiser's.
    /// </summary>
    public static void OnInvokeCardInfoPopupSound() => GameCardInfoSoundEvent?.Invoke();
    public static void OnFuturisticGameSoundsPack16Event() => FuturisticGameSoundsPack16Event?.Invoke();
    /// <summary>
    /// Fires PlayButtonClickEvent; PlayButtonClickEvent2 has no raiser here.
    /// </summary>
    public static void OnInvokePlayButtonAudio() => PlayButtonClickEvent?.Invoke();
    public static void OnInvokeGamePopupCloseEvent() => GamePopupCloseEvent?.Invoke();
    /// <summary>
    /// Fires CardPreviewPopupEvent.
    /// </summary>
    public static void OnInvokeCardPreview() => CardPreviewPopupEvent?.Invoke();
    /// <summary>
    /// Passes sceneName and volume through as given; nothing is clamped or checked here.
    /// </summary>
    public static void OnBackgroundMusicDelegateEvent(string sceneName, float volume) => BackgroundMusicDelegateEvent?.Invoke(sceneName, volume);
}
