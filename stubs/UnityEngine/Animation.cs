// Stand-in for UnityEngine's animation: Animator (a plain state model: current state, parameters, speed, cross-fades), AnimatorStateInfo, StateMachineBehaviour, controllers, and the legacy Animation with its clips. Nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        internal float length = 1f;
    }

    // The legacy clip player: Play starts a clip by name (or the default clip); it plays for the clip's length.
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> mClips = new Dictionary<string, AnimationClip>();
        AnimationClip mPlaying;
        float mStartTime;

        public bool playAutomatically = true;
        internal AnimationClip clip;   // the default clip

        // Clips come with the asset; a prefab loader adds them here.
        internal void AddClip(AnimationClip c, string name)
        {
            mClips[name] = c;
            if (clip == null)
                clip = c;
        }

        public bool Play()
        {
            return Start(clip);
        }

        public bool Play(string animation)
        {
            AnimationClip c;
            return mClips.TryGetValue(animation, out c) && Start(c);
        }

        bool Start(AnimationClip c)
        {
            if (c == null)
                return false;
            mPlaying = c;
            mStartTime = Time.time;
            return true;
        }

        public void Stop()
        {
            mPlaying = null;
        }

        public bool isPlaying
        {
            get { return mPlaying != null && enabled && Time.time - mStartTime < mPlaying.length; }
        }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
    }

    // What a state callback is told about the state it runs in.
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(float normalizedTime, float length, float speed)
        {
            this.normalizedTime = normalizedTime;
            this.length = length;
            this.speed = speed;
        }

        // Whole part = loops done, fraction = progress in the current loop.
        public float normalizedTime { get; private set; }
        public float length { get; private set; }
        public float speed { get; private set; }
    }

    // Scripts attached to animator states; the Animator calls them when its state changes.
    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        const float StateLength = 1f;   // no clips here: each state lasts one second at speed 1

        readonly Dictionary<string, object> mParams = new Dictionary<string, object>();
        internal readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

        string mState = "";
        float mStateStart;
        float mTransitionEnd = -1f;

        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetBool(string name, bool value) { mParams[name] = value; }
        public void SetFloat(string name, float value) { mParams[name] = value; }

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour
        {
            List<T> found = new List<T>();
            foreach (StateMachineBehaviour b in behaviours)
            {
                if (b is T)
                    found.Add((T)b);
            }
            return found.ToArray();
        }

        public void Play(string stateName)
        {
            ChangeState(stateName, 0f);
        }

        // The duration is a share of the state's length.
        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            ChangeState(stateName, normalizedTransitionDuration * StateLength);
        }

        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration)
        {
            ChangeState(stateName, fixedTransitionDuration);
        }

        public bool IsInTransition(int layerIndex)
        {
            return Time.time < mTransitionEnd;
        }

        AnimatorStateInfo StateInfo()
        {
            float normalized = (Time.time - mStateStart) * speed / StateLength;
            return new AnimatorStateInfo(normalized, StateLength, speed);
        }

        void ChangeState(string stateName, float transitionSeconds)
        {
            foreach (StateMachineBehaviour b in behaviours.ToArray())
                b.OnStateExit(this, StateInfo(), 0);
            mState = stateName;
            mStateStart = Time.time;
            mTransitionEnd = transitionSeconds > 0f ? Time.time + transitionSeconds : -1f;
            foreach (StateMachineBehaviour b in behaviours.ToArray())
                b.OnStateEnter(this, StateInfo(), 0);
        }
    }
}
