/*
 * Wraps the AudioController plugin for sounds, music, volumes, BGM history and mixer snapshots.
 * The controller prefab loads asynchronously 3 seconds after Start. Until it exists, play and
 * volume calls do nothing except store the volumes, which are applied again when loading finishes.
 * PlayAudioClip skips a clip that was played less than 0.1 s earlier.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Audio;
using Random = UnityEngine.Random;
using System.Collections.Generic;

public class SoundMgr : SingletonObject<SoundMgr>
{
    /// <summary>
    /// Stores the last play time of each clip for throttling. Entries are overwritten on each play
    /// and never removed.
    /// </summary>
    Dictionary<AudioClip, float> mPlayRecords = new Dictionary<AudioClip, float>();

    public void PlayAudioClip(AudioClip clip,  float volume = 1f)
    {
        if(!IsClipCanPlay(clip))
        {
            return;
        }

        if (clip != null)
        {
            // The sound is played by the clip's name, so the name must match an AudioController
            // entry.
            PlaySound(clip.name);
            mPlayRecords[clip] = Time.time;
        }
    }

    public bool IsClipCanPlay(AudioClip clip)
    {
        if (clip == null) return false;

        if (mPlayRecords.ContainsKey(clip))
        {
            float lastPlayTime = mPlayRecords[clip];
            // Example: a clip played at 10.00 s and requested again at 10.05 s is rejected (0.05 <
            // 0.1); a request at 10.12 s plays.
            if((Time.time - lastPlayTime) < 0.1f)
            {
                return false;
            }
        }
        return true;
    }

    float mLastAlertTime;
    public void PlayAlertAudio(Actor actor)
    {
        // mLastAlertTime is updated on every call, even when the alert is skipped. Calls at 10, 13
        // and 17 s play only at 10 s, because each later gap is under 5 s. The alert plays again
        // only after 5 s without a call.
        if (Time.time - mLastAlertTime > 5.0f)
        {
            actor.PlayAudioClip("warning");
        }
        mLastAlertTime = Time.time;
    }

    public void PlaySound(string name)
    {
        if(ClockStone.SingletonMonoBehaviour<AudioController>.DoesInstanceExist())
            AudioController.Play(name);
    }

    public void PlayMusic(string name)
    {
        Debug.Log("PlayerMusic:" + name);
        if (ClockStone.SingletonMonoBehaviour<AudioController>.DoesInstanceExist())
            AudioController.PlayMusic(name, 1.0f, 0.0f, 0.0f);
    }

    public void PlaySound(string name, Vector3 worldPos)
    {
        if (ClockStone.SingletonMonoBehaviour<AudioController>.DoesInstanceExist())
            AudioController.Play(name, worldPos, null);
    }

    float mSoundVolume = 1.0f;
    float mMusicVolume = 1.0f;

    public void SetSoundVolume(float volume)
    {
        mSoundVolume = volume;
        SetVolume(false, volume);
    }

    public void SetMusicVolume(float volume)
    {
        mMusicVolume = volume;
        SetVolume(true, volume);
    }

    /// <summary>
    /// A category counts as music when its name contains "BGM" (case-sensitive); every other
    /// category counts as sound.
    /// </summary>
    void SetVolume( bool isBGM, float volume)
    {
        if (ClockStone.SingletonMonoBehaviour<AudioController>.DoesInstanceExist())
        {
            ClockStone.AudioCategory[] categories = ClockStone.SingletonMonoBehaviour<AudioController>.Instance.AudioCategories;
            foreach (ClockStone.AudioCategory category in categories)
            {
                if (isBGM)
                {
                    if (category.Name.Contains("BGM"))
                    {
                        category.Volume = volume;
                    }
                }
                else
                {
                    if (!category.Name.Contains("BGM"))
                    {
                        category.Volume = volume;
                    }
                }
            }
        }
    }

    protected string mCurBGM = "";
    protected string mPrevBGM = "";

    public void PlayBGM(string bgmName)
    {
        if (!string.IsNullOrWhiteSpace(bgmName))
        {
            // The history is updated only for non-blank names. Playing the same name twice leaves
            // that name as both the previous and the current BGM.
            mPrevBGM = mCurBGM;
            mCurBGM = bgmName;
            PlayMusic(mCurBGM);
        }
    }

    public void RePlayBGM()
    {
        if (!string.IsNullOrWhiteSpace(mCurBGM))
        {
            PlayMusic(mCurBGM);
        }
    }

    public void RePlayPrevBGM()
    {
        if (!string.IsNullOrWhiteSpace(mPrevBGM))
        {
            PlayMusic(mPrevBGM);
        }
    }
    #region Audio Controller

    float mAudioControllerBeginTime;
    Task<GameObject> mAudioLoadTask;

    System.Collections.IEnumerator Start()
    {
        // Waits 3 seconds before starting the AudioController load.
        yield return new WaitForSeconds(3);
        Debug.Log("AudioController:LoadBegin");
        mAudioControllerBeginTime = Time.time;
        LoadAudioControllerAsync();
    }

    public Task<GameObject> GetAudioLoadTask()
    {
        // The task is created once and cached, so every caller awaits the same load instead of
        // starting another.
        if (null == mAudioLoadTask)
        {
            mAudioLoadTask = ResLoader.LoadFromAllAsync("AudioController", "AudioController", GlobalObject.Get().transform);
        }

        return mAudioLoadTask;
    }

    async void LoadAudioControllerAsync()
    {
        var task = GetAudioLoadTask();
        await task;
        if (task.Result != null)
        {
            Debug.Log("AudioController:LoadFinished");
            // Applies the stored volumes, because SetVolume calls made before the controller
            // existed changed nothing.
            SetVolume(false, mSoundVolume);
            SetVolume(true, mMusicVolume);
        }
    }

    #endregion

    #region Music SnapShot

    string m_curSnapshot = null;
    public void SetMusicSnapShot(string spname)
    {
        if (string.IsNullOrWhiteSpace(spname))
            return;
        // If the current music, its category, mixer group or mixer is missing, the chain gives
        // null. The snapshot is then not found, and m_curSnapshot keeps its old value.
        UnityEngine.Audio.AudioMixer mixer = AudioController.GetCurrentMusic()?.category?.GetAudioMixerGroup()?.audioMixer;
        AudioMixerSnapshot snapshot = mixer?.FindSnapshot(spname);
        if (null != snapshot)
        {
            // The 0.01 s transition makes the switch nearly instant.
            snapshot.TransitionTo(0.01f);
            m_curSnapshot = spname;
        }
    }

    public string GetCurrentMusicSnapShot()
    {
        return m_curSnapshot;
    }
    #endregion
}
