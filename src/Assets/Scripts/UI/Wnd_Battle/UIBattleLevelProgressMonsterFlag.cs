/*
 * Holds one progress flag's wave index along with its sprites, effect and audio fields; the
 * progress control sets the index once and compares it with the current wave.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBattleLevelProgressMonsterFlag : MonoBehaviour
{
    public UISprite spriteFlag;
    public GameObject flagEffects;
    public UISprite spriteBG;
    private int mIndexValue;
    public AudioSource flagSoundSource;
    public List<AudioClip> flagSoundClips = new List<AudioClip>();
    public void SetProperty(int v)
    {
        mIndexValue = v;
    }

    public int GetIndexValue()
    {
        return mIndexValue;
    }

    public bool IsCurrentFlag(int curValue)
    {
        return mIndexValue == curValue;
    }


    public void PlaySoundClip(int curValue)
    {
    }
}
