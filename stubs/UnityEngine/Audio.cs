// Stand-in for Unity's audio (AudioClip, AudioSource, UnityEngine.Audio's AudioMixer): nothing
// sounds; sources record what they play and mixers keep their exposed parameters.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class AudioClip : Object
    {
        /// <summary>In seconds; a placeholder (Resources.Load, a blank serialized field) has no samples: 0.</summary>
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public partial class AudioSource : Behaviour
    {
        float startedAt = -1f;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        /// <summary>Every clip given to PlayOneShot, in order (the host reads it).</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        /// <summary>Every clip given to PlayClipAtPoint, in order (the host reads it).</summary>
        public static readonly List<AudioClip> clipsPlayedAtPoint = new List<AudioClip>();

        /// <summary>
        /// Playing until Stop, or until the clip's length has passed when it has one and does not
        /// loop (a placeholder clip has no length and plays on until stopped).
        /// </summary>
        public bool isPlaying =>
            startedAt >= 0 && clip != null && (loop || clip.length <= 0 || Time.time - startedAt < clip.length);

        public void Play() => startedAt = Time.time;
        public void Stop() => startedAt = -1f;
        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => clipsPlayedAtPoint.Add(clip);
    }
}

namespace UnityEngine.Audio
{
    public partial class AudioMixer : Object
    {
        /// <summary>Exposed parameters by name; the host declares them (with their value) as the mixer asset would.</summary>
        public readonly Dictionary<string, float> exposedParameters = new Dictionary<string, float>();

        /// <summary>False, as in Unity, when the name is not an exposed parameter (or none is given).</summary>
        public bool SetFloat(string name, float value)
        {
            if (name == null || !exposedParameters.ContainsKey(name)) return false;
            exposedParameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            value = 0f;
            return name != null && exposedParameters.TryGetValue(name, out value);
        }
    }
}
