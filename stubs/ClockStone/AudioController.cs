// Stand-in for ClockStone Audio Toolkit's AudioController, AudioCategory and AudioObject: a device that keeps the categories,
// their volumes, the sound played last and the music playing now; it sounds nothing.
using UnityEngine;
using UnityEngine.Audio;

namespace ClockStone
{
    public class AudioCategory
    {
        public string Name = "";
        public float Volume = 1f;
        public AudioMixerGroup audioMixerGroup;

        public AudioMixerGroup GetAudioMixerGroup()
        {
            return audioMixerGroup;
        }
    }
}

// One sound or music being played: what was asked for, where, and at what volume.
public class AudioObject
{
    public string audioID;
    public ClockStone.AudioCategory category;
    public float volume = 1f;
    public Vector3 position;
    public Transform parent;
}

public class AudioController : ClockStone.SingletonMonoBehaviour<AudioController>
{
    // Set on the prefab in the editor. Which category an audio ID belongs to is prefab data not present here, so AudioObject.category stays null.
    public ClockStone.AudioCategory[] AudioCategories = new ClockStone.AudioCategory[0];

    private AudioObject mCurrentMusic;
    private AudioObject mLastSound;

    public static AudioObject Play(string audioID)
    {
        return Play(audioID, Vector3.zero, null);
    }

    public static AudioObject Play(string audioID, Vector3 worldPosition, Transform parentObj)
    {
        if (!DoesInstanceExist())
        {
            return null;
        }
        var sound = new AudioObject { audioID = audioID, position = worldPosition, parent = parentObj };
        Instance.mLastSound = sound;
        return sound;
    }

    public static AudioObject PlayMusic(string audioID, float volume, float delay, float startTime)
    {
        if (!DoesInstanceExist())
        {
            return null;
        }
        var music = new AudioObject { audioID = audioID, volume = volume };
        Instance.mCurrentMusic = music;
        return music;
    }

    public static AudioObject GetCurrentMusic()
    {
        return DoesInstanceExist() ? Instance.mCurrentMusic : null;
    }
}
