/*
 * Each time it is enabled, it sends clip's name to SoundMgr, as music when isBG is set, otherwise
 * as a sound.
 */
using UnityEngine;

public class AudioControllerPlayer : MonoBehaviour
{
    public bool isBG; // 右边是则播放的背景音乐，否则只当做音效播放
    public AudioClip clip;

    private void OnEnable()
    {
        if (isBG)
        {
            SingletonObject<SoundMgr>.Get().PlayMusic(clip.name);
        }
        else
        {
            SingletonObject<SoundMgr>.Get().PlaySound(clip.name);
        }
    }
}
