// Stand-in for ClockStone Audio Toolkit's AudioController, AudioCategory and AudioObject: a device that keeps the categories
// (their audio IDs, volumes and mixer groups, set in the prefab file) and the music playing now; it logs what it plays and sounds nothing.
using UnityEngine;
using UnityEngine.Audio;

namespace ClockStone
{
    [System.Serializable]
    public class AudioCategory
    {
        public string Name = "";
        public float Volume = 1f;
        // The audio IDs this category plays.
        public string[] audioIDs = new string[0];
        public AudioMixerGroup audioMixerGroup;

        public AudioMixerGroup GetAudioMixerGroup()
        {
            return audioMixerGroup;
        }
    }
}

// One sound or music being played: what was asked for, in which category; its volume follows its category's.
public class AudioObject
{
    public string audioID;
    public ClockStone.AudioCategory category;
    public float playVolume = 1f;

    public float volume
    {
        get { return playVolume * (category != null ? category.Volume : 1f); }
    }
}

public class AudioController : ClockStone.SingletonMonoBehaviour<AudioController>
{
    public ClockStone.AudioCategory[] AudioCategories = new ClockStone.AudioCategory[0];

    private AudioObject mCurrentMusic;

    public static AudioObject Play(string audioID)
    {
        return Play(audioID, Vector3.zero, null);
    }

    public static AudioObject Play(string audioID, Vector3 worldPosition, Transform parentObj)
    {
        AudioObject sound = Instance != null ? Instance.NewAudio(audioID, 1f) : null;
        if (sound != null)
        {
            Debug.Log("AudioController: play " + Describe(sound));
        }
        return sound;
    }

    // The music playing before stops; an unknown ID leaves it playing.
    public static AudioObject PlayMusic(string audioID, float volume, float delay, float startTime)
    {
        AudioObject music = Instance != null ? Instance.NewAudio(audioID, volume) : null;
        if (music != null)
        {
            Instance.mCurrentMusic = music;
            Debug.Log("AudioController: music " + Describe(music));
        }
        return music;
    }

    public static AudioObject GetCurrentMusic()
    {
        return Instance != null ? Instance.mCurrentMusic : null;
    }

    private AudioObject NewAudio(string audioID, float volume)
    {
        foreach (ClockStone.AudioCategory category in AudioCategories)
        {
            if (System.Array.IndexOf(category.audioIDs, audioID) >= 0)
            {
                return new AudioObject { audioID = audioID, category = category, playVolume = volume };
            }
        }
        Debug.Log("AudioController: no audio ID '" + audioID + "' in any category");
        return null;
    }

    private static string Describe(AudioObject audio)
    {
        return audio.audioID + " (" + audio.category.Name + ", volume " + audio.volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + ")";
    }
}
