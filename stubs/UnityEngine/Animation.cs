// Stand-in for UnityEngine's animation: Animator (a plain state model: states with their StateMachineBehaviours, bool-driven transitions, cross-fades, speed), AnimatorStateInfo, StateMachineBehaviour, controllers, and the legacy Animation (no clips). Nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
    // The legacy clip player. Clips come with the asset, and the project's assets give it none: there is nothing to play.
    public class Animation : Behaviour
    {
        public bool playAutomatically = true;

        public bool Play()
        {
            return false;
        }

        public bool Play(string animation)
        {
            return false;
        }

        public void Stop()
        {
        }

        public bool isPlaying
        {
            get { return false; }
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

    // One state of the controller asset, as a model prefab writes it: its name, its behaviours (each "Type field=value ..."),
    // and whether its clip loops.
    [System.Serializable]
    public class AnimatorControllerState
    {
        public string name;
        public string[] behaviours;
        public bool loop;
    }

    // A MonoBehaviour here so that the frame loop's Update runs its states.
    // The controller: the states written on the component (the first is the entry state), or, with none written, any state the
    // code plays. Transitions: a bool parameter that is true and names another state leads into it (from any state whose own
    // bool is not true); a state that does not loop goes back to the entry state when its clip ends, a looping one when its
    // bool turns false.
    public class Animator : MonoBehaviour
    {
        const float StateLength = 1f;   // no clips here: each state lasts one second at speed 1

        class State
        {
            public string name;
            public bool loop;
            public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        }

        readonly Dictionary<string, object> mParams = new Dictionary<string, object>();
        List<State> mStates;
        State mState;
        float mStateTime;
        float mTransitionLeft;

        [SerializeField]
        AnimatorControllerState[] states = new AnimatorControllerState[0];

        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetBool(string name, bool value) { mParams[name] = value; }
        public void SetFloat(string name, float value) { mParams[name] = value; }

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour
        {
            List<T> found = new List<T>();
            foreach (State s in States())
            {
                foreach (StateMachineBehaviour b in s.behaviours)
                {
                    if (b is T)
                        found.Add((T)b);
                }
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
            return mTransitionLeft > 0f;
        }

        void Update()
        {
            List<State> all = States();
            if (mState == null)
            {
                if (all.Count == 0)
                    return;
                Enter(all[0], 0f);
            }
            float dt = Time.deltaTime * speed;
            mStateTime += dt;
            mTransitionLeft -= dt;

            if (!IsTrue(mState.name))
            {
                foreach (State s in all)
                {
                    if (s != mState && IsTrue(s.name))
                    {
                        ChangeState(s.name, 0.1f);
                        return;
                    }
                }
            }
            if (mState != all[0] && (mState.loop ? IsFalse(mState.name) : mStateTime >= StateLength))
            {
                ChangeState(all[0].name, 0.1f);
                return;
            }
            foreach (StateMachineBehaviour b in mState.behaviours.ToArray())
                b.OnStateUpdate(this, StateInfo(), 0);
        }

        // A bool parameter that is set and false.
        bool IsFalse(string param)
        {
            object v;
            return mParams.TryGetValue(param, out v) && v is bool && !(bool)v;
        }

        bool IsTrue(string param)
        {
            object v;
            return mParams.TryGetValue(param, out v) && v is bool && (bool)v;
        }

        AnimatorStateInfo StateInfo()
        {
            return new AnimatorStateInfo(mStateTime / StateLength, StateLength, speed);
        }

        void ChangeState(string stateName, float transitionSeconds)
        {
            State next = States().Find(s => s.name == stateName);
            if (next == null)
            {
                next = new State { name = stateName };
                if (states.Length == 0)
                    mStates.Add(next);   // no controller written: the states are those played
            }
            if (mState != null)
            {
                foreach (StateMachineBehaviour b in mState.behaviours.ToArray())
                    b.OnStateExit(this, StateInfo(), 0);
            }
            Enter(next, transitionSeconds);
        }

        void Enter(State next, float transitionSeconds)
        {
            mState = next;
            mStateTime = 0f;
            mTransitionLeft = transitionSeconds;
            foreach (StateMachineBehaviour b in next.behaviours.ToArray())
                b.OnStateEnter(this, StateInfo(), 0);
        }

        // The written states, their behaviours made once.
        List<State> States()
        {
            if (mStates != null)
                return mStates;
            mStates = new List<State>();
            foreach (AnimatorControllerState cs in states)
            {
                State s = new State { name = cs.name, loop = cs.loop };
                foreach (string text in cs.behaviours ?? new string[0])
                {
                    StateMachineBehaviour b = NewBehaviour(text);
                    if (b != null)
                        s.behaviours.Add(b);
                }
                mStates.Add(s);
            }
            return mStates;
        }

        // "Type field=value ...": a behaviour of the game's type, its fields set (numbers, bools, enums by name, strings).
        static StateMachineBehaviour NewBehaviour(string text)
        {
            string[] parts = text.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            System.Type type = null;
            foreach (System.Reflection.Assembly a in System.AppDomain.CurrentDomain.GetAssemblies())
            {
                System.Type t = a.GetType(parts[0], false);
                if (t != null && typeof(StateMachineBehaviour).IsAssignableFrom(t) && !t.IsAbstract)
                    type = t;
            }
            if (type == null)
            {
                Debug.LogError("Animator: no state behaviour " + parts[0]);
                return null;
            }
            StateMachineBehaviour b = (StateMachineBehaviour)System.Activator.CreateInstance(type);
            for (int i = 1; i < parts.Length; i++)
            {
                int eq = parts[i].IndexOf('=');
                System.Reflection.FieldInfo f = eq > 0 ? type.GetField(parts[i].Substring(0, eq)) : null;
                if (f == null)
                {
                    Debug.LogError("Animator: " + parts[0] + " has no field " + parts[i]);
                    continue;
                }
                string v = parts[i].Substring(eq + 1);
                f.SetValue(b, f.FieldType.IsEnum ? System.Enum.Parse(f.FieldType, v)
                    : System.Convert.ChangeType(v, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
            }
            return b;
        }
    }
}
