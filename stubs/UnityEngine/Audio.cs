// Stand-in for UnityEngine's audio (AudioSource, AudioClip, AudioListener) and UnityEngine.Audio (AudioMixer, AudioMixerGroup, AudioMixerSnapshot): devices that keep their settings and sound nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1 }

    // A sound asset; here only its name.
    public class AudioClip : Object
    {
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float spatialBlend;
        public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;

        // Playing or not; nothing is heard.
        bool mPlaying;

        public void Play() { mPlaying = true; }
        public void Pause() { mPlaying = false; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, AudioMixerSnapshot> mSnapshots = new Dictionary<string, AudioMixerSnapshot>();

        // The names of the snapshots the mixer asset holds (written where the mixer is, e.g. the AudioController prefab).
        public string[] snapshots = new string[0];

        // The snapshot last transitioned to.
        internal AudioMixerSnapshot current;

        // The snapshot of that name, or null when the mixer holds none of that name.
        public AudioMixerSnapshot FindSnapshot(string name)
        {
            AudioMixerSnapshot s;
            if (!mSnapshots.TryGetValue(name, out s))
            {
                if (System.Array.IndexOf(snapshots, name) < 0)
                {
                    return null;
                }
                s = new AudioMixerSnapshot(this);
                s.name = name;
                mSnapshots[name] = s;
            }
            return s;
        }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer;
    }

    public class AudioMixerSnapshot : Object
    {
        readonly AudioMixer mMixer;

        internal AudioMixerSnapshot(AudioMixer mixer) { mMixer = mixer; }

        public void TransitionTo(float timeToReach) { mMixer.current = this; }
    }
}
