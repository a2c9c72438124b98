/*
 * Gives an actor sound: OnInit adds a fully 3D, linearly fading AudioSource plus a volume
 * controller, and the play methods pass clip names and the actor's position to the shared
 * SoundMgr. The hit, footstep and voice-sentence helpers build a clip name from config or actor
 * state and end in PlayAudioClip(string). Voice sentences share a one-second cooldown per sentence
 * type, and the idle coroutine goes through that cooldown too.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActorCodeAudio : ActorCode {
    
    private AudioSource mAudioSource = null;

	public override void OnInit()
    {
        base.OnInit();

        LoadAudioSource();
    }

    public void LoadAudioSource()
    {
        // A spatialBlend of 1 makes the source fully 3D, and Linear rolloff fades it to silence at
        // its max distance.
        mAudioSource = gameObject.AddComponent<AudioSource>();
        mAudioSource.spatialBlend = 1.0f;
        mAudioSource.volume = 1.0f;
        mAudioSource.rolloffMode = AudioRolloffMode.Linear;

        gameObject.AddComponent<AudioSourceVolumeCtrl>();
    }

    public void PlayAudioClip(AudioClip clip)
    {
        PlayAudioClip(clip, 1.0f);
    }

    public void PlayAudioClip(string clip)
    {
        PlayAudioClip(clip, 1.0f);
    }

    public void PlayAudioClip(AudioClip clip, float volume)
    {
        SingletonObject<SoundMgr>.Get().PlaySound(clip.name, actor.GetPos());
    }

    public void PlayAudioClip(string clip, float volume)
    {
        SingletonObject<SoundMgr>.Get().PlaySound(clip, actor.GetPos());
    }

    public void PlayHitSound(Actor attacker)
    {
        string targetSound = attacker.GetTargetSoundFeedback(this.actor);
        if (!string.IsNullOrEmpty(targetSound))
            this.PlayAudioClip(targetSound);
    }

    public void PlayAudioOnGround()
    {
        // The clip name is "RunOn" followed by the current ground material, so a material value of
        // X plays "RunOnX".
        PlayAudioClip("RunOn" + actor.curGroundMtrl);
    }

    public string GetTargetSoundFeedback(Actor target)
    {
        // Looks up the sound for the target's material in this actor's feedback table, and returns
        // an empty string when there is no table.
        if (actor.actorInfo.GetSoundFeedback() != null)
        {
            return actor.actorInfo.GetSoundFeedback().GetSound(target.actorInfo.material);
        }
        else
        {
            return "";
        }
    }

    /// <summary>
    /// Holds the Time.time of the last play for each sentence type, and is written only when a clip
    /// actually plays.
    /// </summary>
    private Dictionary<string, float> mSentenceCD = new Dictionary<string, float>();

    public void PlaySentence(string type)
    {
        // Skips the type if it played less than one second ago, for example last played at 10.3
        // and now 11.1.
        if (mSentenceCD.ContainsKey(type) && Time.time - mSentenceCD[type] < 1)
        {
            return;
        }
        var sentence = SingletonObject<Config>.Get().actor_sentence.Find(actor.actorInfo.id, type);
        if (sentence != null)
        {
            // Random.Range with ints returns 0 to 99, so a percent of 30 passes on rolls 0 through
            // 30.
            if (Random.Range(0, 100) <= sentence.percent &&
                sentence.sound.variables.Count > 0)
            {
                var clip = sentence.sound.variables[Random.Range(0, sentence.sound.variables.Count)].content;
                mSentenceCD[type] = Time.time;
                this.PlayAudioClip(clip);
            }
        }
    }

    public void PlaySelfIdleSentence()
    {
        actor.StartCoroutine(CoSelfIdleSentence());
    }

    IEnumerator CoSelfIdleSentence()
    {
        var sentence = SingletonObject<Config>.Get().actor_sentence.Find(actor.actorInfo.id, "待机");
        if (sentence == null)
        {
            yield break;
        }

        // Waits at least one second between checks even when the configured cd is zero or less,
        // and the wait objects are made once and reused on every loop.
        var waitTime = new WaitForSeconds(Mathf.Max(sentence.cd, 1));
        var endFrame = new WaitForEndOfFrame();
        // Loops until the coroutine stops, which Unity does when the actor's object is destroyed
        // or deactivated.
        while (true)
        {
            yield return waitTime;

            if (actor.motion.IsRunning() && !actor.isDied)
            {
                PlaySentence("待机");
                // Adds a five-second pause after each play attempt, on top of the cd wait, whether
                // or not PlaySentence passed its cooldown and chance checks.
                yield return new WaitForSeconds(5);
            }

            yield return endFrame;
        }
    }
}
