/*
 * A coroutine that eases an exposed AudioMixer parameter from its current level to a target over
 * duration seconds, one step per frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>Fades an exposed mixer volume (in dB) to a linear target volume (0–1).</summary>
public static class FadeMixerGroup
{
    public static IEnumerator StartFade(AudioMixer audioMixer, string exposedParam, float duration, float targetVolume)
    {
        float currentTime = 0;
        audioMixer.GetFloat(exposedParam, out float currentDb);
        // Converts decibels to linear amplitude: -6 dB gives 10^(-0.3), about 0.5.
        float start = Mathf.Pow(10, currentDb / 20);
        // Keeping the target above zero keeps Log10 finite; 0.0001 maps to -80 dB.
        float target = Mathf.Clamp(targetVolume, 0.0001f, 1);
        while (currentTime < duration)
        {
            currentTime += Time.deltaTime;
            float volume = Mathf.Lerp(start, target, currentTime / duration);
            audioMixer.SetFloat(exposedParam, Mathf.Log10(volume) * 20);
            yield return null;
        }
        // When duration is zero or negative the loop never runs, and this line still applies the
        // target.
        audioMixer.SetFloat(exposedParam, Mathf.Log10(target) * 20);
    }
}
