// Stand-in for Unity's Animator (Mecanim) for one layer: parameters, a controller the host builds in
// code in place of a .controller asset (states with tag, length, loop, StateMachineBehaviours and
// animation events and keys on a child's active state, written back to default in states that don't
// key it; transitions on parameter conditions or exit time), AnimatorStateInfo and
// StateMachineBehaviour. Transitions are instant (no blending). Written from the game's calls and
// Unity's documented behaviour; nothing here is Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        static readonly List<Animator> all = new List<Animator>();
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        Dictionary<AnimatorState, StateMachineBehaviour[]> instances = new Dictionary<AnimatorState, StateMachineBehaviour[]>();
        RuntimeAnimatorController _controller;
        AnimatorState current;
        Dictionary<string, bool> defaults;
        float time, eventsFrom;
        bool wasLive;

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => _controller;
            set { _controller = value; instances = new Dictionary<AnimatorState, StateMachineBehaviour[]>(); current = null; time = 0f; defaults = null; }
        }

        // Parameters are created on first use; a trigger is a bool that a trigger condition consumes.
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters[name] = false;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        internal float Number(string name) => parameters.TryGetValue(name, out var v) ? System.Convert.ToSingle(v) : 0f;

        /// <summary>The state playing (before the first step: the default state, at time 0).</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
            => new AnimatorStateInfo(current ?? (_controller as AnimatorController)?.states.FirstOrDefault(), time);

        protected internal override void OnAddedInternal() => all.Add(this);
        protected internal override void OnDestroyInternal() => all.Remove(this);
        protected internal override void CopyInternal(Component source, Func<object, object> remap)
        {
            // The copy shares the controller; parameters, behaviour instances and play state start fresh.
            parameters = new Dictionary<string, object>();
            instances = new Dictionary<AnimatorState, StateMachineBehaviour[]>();
            current = null; time = 0f; wasLive = false; defaults = null;
        }

        internal static void ResetAll() => all.Clear();

        /// <summary>Host: steps every enabled Animator on an active object, once a frame after Update.</summary>
        internal static void StepAll(float dt)
        {
            foreach (var a in all.ToArray())
            {
                if (a.destroyed) continue;
                if (!a.isActiveAndEnabled)
                {
                    // Disabling the Animator or its object rewinds it: default state, default parameters.
                    if (a.wasLive) { a.parameters.Clear(); a.current = null; a.time = 0f; }
                    a.wasLive = false;
                    continue;
                }
                a.wasLive = true;
                a.Step(dt);
            }
        }

        void Step(float dt)
        {
            var controller = _controller as AnimatorController;
            if (controller == null || controller.states.Count == 0) return;
            if (current == null) Enter(controller.states[0]);

            var next = controller.anyStateTransitions.Where(t => t.to != current).Concat(current.transitions)
                .FirstOrDefault(t => (!t.hasExitTime || time + 1e-4f >= t.exitTime) && t.conditions.All(c => c.Holds(this)));
            if (next != null)
            {
                foreach (var c in next.conditions) c.Consume(this);
                Call(current, (b, info) => b.OnStateExit(this, info, 0));
                Enter(next.to);
            }
            if (destroyed || !isActiveAndEnabled) return;

            if (current.length > 0f) time += dt * speed / current.length;
            foreach (var (at, method, arg) in current.events)
                for (int k = Math.Max(0, (int)Math.Floor(eventsFrom)); k <= (current.loop ? (int)Math.Floor(time) : 0); k++)
                    if (eventsFrom < k + at && k + at <= time + 1e-4f) Fire(method, arg);
            eventsFrom = time + 1e-4f;
            if (destroyed || !isActiveAndEnabled) return;
            Call(current, (b, info) => b.OnStateUpdate(this, info, 0));
        }

        void Enter(AnimatorState state)
        {
            // Write defaults: a child that some state keys and this one does not goes back to the
            // active state it had when the Animator first played.
            if (defaults == null)
            {
                defaults = new Dictionary<string, bool>();
                foreach (var path in ((AnimatorController)_controller).states.SelectMany(KeyedPaths).Distinct())
                    if (transform.Find(path) is Transform child) defaults[path] = child.gameObject.activeSelf;
            }
            var keyed = KeyedPaths(state).ToList();
            foreach (var pair in defaults)
                if (!keyed.Contains(pair.Key)) transform.Find(pair.Key)?.gameObject.SetActive(pair.Value);
            current = state;
            time = 0f;
            eventsFrom = -1e-5f;
            Call(state, (b, info) => b.OnStateEnter(this, info, 0));
        }

        static IEnumerable<string> KeyedPaths(AnimatorState state)
            => state.events.Where(e => e.method == null).Select(e => (((string, bool))e.arg).Item1);

        void Call(AnimatorState state, Action<StateMachineBehaviour, AnimatorStateInfo> call)
        {
            if (!instances.TryGetValue(state, out var list))
                instances[state] = list = state.behaviours.Select(Clone).ToArray();
            var info = new AnimatorStateInfo(state, time);
            foreach (var b in list)
            {
                try { call(b, info); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        // Each Animator gets its own copies of a state's behaviours, made from the controller's.
        static StateMachineBehaviour Clone(StateMachineBehaviour template)
        {
            var copy = (StateMachineBehaviour)Activator.CreateInstance(template.GetType(), true);
            foreach (var f in Host.SerializedFields(template.GetType())) f.SetValue(copy, Host.DeepCopy(f.GetValue(template), o => o));
            Host.ApplySerializedDefaults(copy);
            copy.name = template.name;
            return copy;
        }

        // An animation event goes to this object only, as SendMessage does; no receiver is an error.
        void Fire(string method, object arg)
        {
            if (method == null)
            {
                var (path, active) = ((string, bool))arg;
                transform.Find(path)?.gameObject.SetActive(active);
                return;
            }
            if (!Host.Deliver(gameObject, method, arg, true))
                Debug.LogError("'" + gameObject.name + "' AnimationEvent '" + method + "' on animation '" + current.name
                    + "' has no receiver! Are you missing a component?");
        }
    }

    public struct AnimatorStateInfo
    {
        readonly AnimatorState state;
        internal AnimatorStateInfo(AnimatorState state, float normalizedTime) { this.state = state; this.normalizedTime = normalizedTime; }
        /// <summary>Time in the state in loops of its length; goes past 1 once it has played through.</summary>
        public float normalizedTime { get; }
        public float length => state?.length ?? 0f;
        public bool loop => state != null && state.loop;
        public bool IsName(string name) => state != null && (name == state.name || name == "Base Layer." + state.name);
        public bool IsTag(string tag) => state != null && tag == state.tag;
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class RuntimeAnimatorController : Object { }

    /// <summary>Host: a controller built in code (the stand-in for a .controller asset); one layer.
    /// The first state added is the default state.</summary>
    public class AnimatorController : RuntimeAnimatorController
    {
        internal readonly List<AnimatorState> states = new List<AnimatorState>();
        internal readonly List<AnimatorTransition> anyStateTransitions = new List<AnimatorTransition>();

        /// <summary>length in seconds at speed 1; behaviours are templates, copied for each Animator.</summary>
        public AnimatorState AddState(string name, float length = 1f, bool loop = false, string tag = "", params StateMachineBehaviour[] behaviours)
        {
            var state = new AnimatorState(name, length, loop, tag, behaviours);
            states.Add(state);
            return state;
        }
        /// <summary>Taken as soon as every condition holds (transitions are tried in the order added).</summary>
        public AnimatorTransition AddTransition(AnimatorState from, AnimatorState to, params AnimatorCondition[] conditions)
            => Add(from.transitions, new AnimatorTransition(to, false, 0f, conditions));
        /// <summary>Taken once the state's normalizedTime reaches exitTime and every condition holds.</summary>
        public AnimatorTransition AddExitTimeTransition(AnimatorState from, AnimatorState to, float exitTime, params AnimatorCondition[] conditions)
            => Add(from.transitions, new AnimatorTransition(to, true, exitTime, conditions));
        /// <summary>From whatever state plays, tried before the state's own; never re-enters the current state.</summary>
        public AnimatorTransition AddAnyStateTransition(AnimatorState to, params AnimatorCondition[] conditions)
            => Add(anyStateTransitions, new AnimatorTransition(to, false, 0f, conditions));

        static AnimatorTransition Add(List<AnimatorTransition> list, AnimatorTransition t) { list.Add(t); return t; }
    }

    public sealed class AnimatorState
    {
        public readonly string name, tag;
        public readonly float length;
        public readonly bool loop;
        internal readonly StateMachineBehaviour[] behaviours;
        internal readonly List<AnimatorTransition> transitions = new List<AnimatorTransition>();
        internal readonly List<(float at, string method, object arg)> events = new List<(float, string, object)>();

        internal AnimatorState(string name, float length, bool loop, string tag, StateMachineBehaviour[] behaviours)
        {
            this.name = name; this.length = length; this.loop = loop; this.tag = tag ?? ""; this.behaviours = behaviours ?? new StateMachineBehaviour[0];
        }
        /// <summary>An animation event: method is sent to the Animator's object when normalizedTime passes
        /// normalizedTime (every loop for a looping state), with arg (null gives the parameter's default).</summary>
        public AnimatorState AddEvent(float normalizedTime, string method, object arg = null)
        {
            events.Add((normalizedTime, method, arg));
            return this;
        }
        /// <summary>A key on the clip's IsActive curve: the child at childPath turns on or off when
        /// normalizedTime passes, as an animation that keys a child's active state does.</summary>
        public AnimatorState AddActiveKey(float normalizedTime, string childPath, bool active)
        {
            events.Add((normalizedTime, null, (childPath, active)));
            return this;
        }
    }

    public sealed class AnimatorTransition
    {
        internal readonly AnimatorState to;
        internal readonly bool hasExitTime;
        internal readonly float exitTime;
        internal readonly AnimatorCondition[] conditions;
        internal AnimatorTransition(AnimatorState to, bool hasExitTime, float exitTime, AnimatorCondition[] conditions)
        {
            this.to = to; this.hasExitTime = hasExitTime; this.exitTime = exitTime; this.conditions = conditions ?? new AnimatorCondition[0];
        }
    }

    /// <summary>A transition condition on a parameter.</summary>
    public sealed class AnimatorCondition
    {
        enum Mode { If, IfNot, Trigger, Greater, Less, Equal, NotEqual }
        readonly Mode mode;
        readonly string parameter;
        readonly float threshold;
        AnimatorCondition(Mode mode, string parameter, float threshold) { this.mode = mode; this.parameter = parameter; this.threshold = threshold; }

        /// <summary>Bool (or trigger) set; not consumed.</summary>
        public static AnimatorCondition If(string parameter) => new AnimatorCondition(Mode.If, parameter, 0f);
        public static AnimatorCondition IfNot(string parameter) => new AnimatorCondition(Mode.IfNot, parameter, 0f);
        /// <summary>Trigger set; the transition that takes it resets it.</summary>
        public static AnimatorCondition Trigger(string parameter) => new AnimatorCondition(Mode.Trigger, parameter, 0f);
        public static AnimatorCondition Greater(string parameter, float value) => new AnimatorCondition(Mode.Greater, parameter, value);
        public static AnimatorCondition Less(string parameter, float value) => new AnimatorCondition(Mode.Less, parameter, value);
        public static AnimatorCondition Equal(string parameter, int value) => new AnimatorCondition(Mode.Equal, parameter, value);
        public static AnimatorCondition NotEqual(string parameter, int value) => new AnimatorCondition(Mode.NotEqual, parameter, value);

        internal bool Holds(Animator a)
        {
            switch (mode)
            {
                case Mode.If: case Mode.Trigger: return a.GetBool(parameter);
                case Mode.IfNot: return !a.GetBool(parameter);
                case Mode.Greater: return a.Number(parameter) > threshold;
                case Mode.Less: return a.Number(parameter) < threshold;
                case Mode.Equal: return a.Number(parameter) == threshold;
                default: return a.Number(parameter) != threshold;
            }
        }
        internal void Consume(Animator a) { if (mode == Mode.Trigger) a.ResetTrigger(parameter); }
    }
}
