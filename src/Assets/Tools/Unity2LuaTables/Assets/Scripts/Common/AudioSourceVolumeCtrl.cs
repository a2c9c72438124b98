/*
 * When an AudioController instance exists, Awake pauses and disables the object's AudioSource.
 * Start then asks SoundMgr to play its clip by name, as BGM, music or a positional sound.
 */
using UnityEngine;

// 将场景物件中AudioSource的播放交给SoundMgr
public class AudioSourceVolumeCtrl : MonoBehaviour
{
    public bool isBGM;
    public bool isMusic;
    public float localVolumeSCale = 1.0f; // 自身音量比例

    private AudioSource mAudioSource;

    void Awake()
    {
        // Without an AudioController, mAudioSource stays null, so Start plays nothing and the
        // AudioSource is left alone.
        if (ClockStone.SingletonMonoBehaviour<AudioController>.DoesInstanceExist() == true)
        {
            mAudioSource = GetComponent<AudioSource>();
            if (mAudioSource != null)
            {
                mAudioSource.Pause();
                mAudioSource.enabled = false;
            }
        }
    }

    void Start()
    {
        if (SingletonObject<SoundMgr>.Get() != null && mAudioSource != null && mAudioSource.clip != null)
        {
            // isBGM takes precedence over isMusic.
            if (isBGM)
            {
                SingletonObject<SoundMgr>.Get().PlayBGM(mAudioSource.clip.name);
            }
            else if (isMusic)
            {
                SingletonObject<SoundMgr>.Get().PlayMusic(mAudioSource.clip.name);
            }
            else
            {
                SingletonObject<SoundMgr>.Get().PlaySound(mAudioSource.clip.name, transform.position);
            }
        }
    }
}
