// Stand-in for UnityEngine.Animator: a current state moved by SetTrigger/Play, timed by the clip tables in ClipEvents.cs.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;
        public int fullPathHash => Animator.StringToHash("Base Layer." + state);
        public int shortNameHash => Animator.StringToHash(state);
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool IsName(string name) => name == state || name == "Base Layer." + state;
    }

    public partial class Animator : Behaviour
    {
        public string controller = "";   // the key of this animator's tables (the prefab table sets it)
        public float speed { get; set; } = 1f;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        string state;
        float t, fired;

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            return (int)h;
        }

        static T Look<T>(Dictionary<string, T> table, string controller, string key) =>
            table.TryGetValue(controller + "/" + key, out var v) ? v : Overrides.TryGetValue(controller, out var b) ? Look(table, b, key)
            : table.TryGetValue(key, out v) ? v : default;
        string Map(string trigger) => Look(Transitions, controller, trigger) ?? trigger;
        internal string State => state ?? Enter(Map("Idle"));
        (float length, bool loop, string next) Clip => Look(Clips, controller, State) is var c && c.length > 0 ? c : (0.5f, false, null);

        string Enter(string s) { t = 0; fired = -1; return state = s.StartsWith("Base Layer.") ? s.Substring(11) : s; }
        // Animator.From (ClipEvents.cs): trigger -> the only states its transition leaves from; elsewhere it is dropped
        public void SetTrigger(string name) { if (!(Look(From, controller, name) is string[] from) || from.Contains(State)) Enter(Map(name)); }
        public void Play(string stateName) => Enter(stateName);
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;

        /// <summary>
        /// Layer ignored; normalizedTime restarts below 1 on each loop, while Unity's counts
        /// completed loops.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { state = State, length = Clip.length, normalizedTime = t / Clip.length };

        // After Update: advance the state's time, fire its clip events, and leave a finished clip.
        internal static void StepAll()
        {
            foreach (var a in Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Animator>()).ToArray())
                if (a.enabled && !a.destroyed) a.Step(Time.deltaTime * a.speed);
        }
        void Step(float dt)
        {
            string s = State;
            t += dt;
            var events = Look(ClipEvents, controller, s);
            if (events != null)
                foreach (var e in events.OrderBy(e => e.time).ToArray())
                {
                    if (e.time <= fired || e.time > t) continue;
                    foreach (var mb in gameObject.components.OfType<MonoBehaviour>().ToArray())
                        if (mb.awoken && !mb.destroyed) Engine.Call(mb, e.method, e.arg, 1);
                    if (state != s || destroyed) return;
                }
            fired = t;
            var clip = Clip;
            if (t >= clip.length)
            {
                if (clip.loop) { t -= clip.length; fired = -1; }
                else Enter(clip.next ?? Map("Idle"));
            }
            if (Rules.TryGetValue(Overrides.TryGetValue(controller, out var b) ? b : controller, out var rule) && rule(this) is string next && next != state) Enter(next);
        }
    }
}
