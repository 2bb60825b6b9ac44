// Plain stand-in for the Unity engine: replaces AudioClip, AudioSource and UnityEngine.Audio.AudioMixer. Nothing is
// heard: each sound that starts is recorded (with its clip's name) in Engine.Events.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>Host call: a blank clip of the given length in samples at the given frequency.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        [System.NonSerialized] int playRequest;
        [System.NonSerialized] bool paused;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        static void Started(AudioClip clip) => Engine.Record("sound: " + clip.name);

        public void PlayOneShot(AudioClip clip)
        {
            if (clip is null) { Engine.Record("error: PlayOneShot was called with a null AudioClip"); return; }
            Started(clip);
        }

        /// <summary>Plays the clip; without a clip nothing plays.</summary>
        public void Play()
        {
            playRequest++;
            paused = false;
            isPlaying = clip;
            if (isPlaying) Started(clip);
        }

        public void PlayDelayed(float delay)
        {
            int request = ++playRequest;
            Engine.After(delay, () => { if (!destroyed && request == playRequest && clip) { isPlaying = true; Started(clip); } });
        }

        public void Pause() { playRequest++; paused |= isPlaying; isPlaying = false; }

        /// <summary>Resumes a paused sound; a source that was stopped, or never played, stays silent.</summary>
        public void UnPause() { isPlaying |= paused; paused = false; }
        public void Stop() { playRequest++; paused = isPlaying = false; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}
