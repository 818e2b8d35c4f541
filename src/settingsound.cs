/*
 * Binds three volume sliders to the GameSoundManager singleton. OnEnable loads the saved levels
 * into the sliders and caches them. The slider callbacks pass the slider to the manager. The mute
 * and unmute methods set a slider and send the same level to the manager.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class settingsound : MonoBehaviour
{
     public Slider bg, gp , sfx;
    public float bgValue, gpValue , sfxValue;

    private void OnEnable()
    {
        bg.value = Singleton<GameSoundManager>.Instance.SaveBG;
        gp.value = Singleton<GameSoundManager>.Instance.SaveGP;
        sfx.value = Singleton<GameSoundManager>.Instance.SaveSFX;

        // Reads back from the sliders, so the cached values reflect any clamping to each slider's
        // range.
        bgValue = bg.value;
        gpValue = gp.value;
        sfxValue = sfx.value;
        
    }
    public void SetBGVolume(Slider volume)
    {
        Singleton<GameSoundManager>.Instance.SetBGVolume(volume);
    }

    public void SetGPVolume(Slider volume)
    {
        Singleton<GameSoundManager>.Instance.SetGPVolume(volume);
    }
     public void SetsfxVolumee(Slider volume)
    {
        Singleton<GameSoundManager>.Instance.SetsfxVolumee(volume);
    }

    public void MuteBG()
    {

        // Muting uses 0.001 rather than 0, and sends the same value to the slider and to the
        // manager so the two agree.
        bg.value = 0.001f;
        Singleton<GameSoundManager>.Instance.StopPlayBG(0.001f);
    }
    public void UnMuteBG()
    {
        // Unmuting sets full volume, 1.0, rather than the level cached in OnEnable.
        bg.value = 1.0f;

        Singleton<GameSoundManager>.Instance.StopPlayBG(1.0f);
    }

    public void MuteGP()
    {

        // Uses the same 0.001 mute level as the background slider.
        gp.value = 0.001f;

        Singleton<GameSoundManager>.Instance.StopPlayGP(0.001f);
    }

    public void UnMuteGP()
    {
        gp.value = 1.0f;

        Singleton<GameSoundManager>.Instance.StopPlayGP(1.0f);
    }

     public void MuteSFX()
    {

        // Uses the same 0.001 mute level as the other two sliders.
        sfx.value = 0.001f;

        Singleton<GameSoundManager>.Instance.StopPlaySFX(0.001f);
    }

    public void UnMuteSFX()
    {
        sfx.value = 1.0f;

        Singleton<GameSoundManager>.Instance.StopPlaySFX(1.0f);
    }

}
