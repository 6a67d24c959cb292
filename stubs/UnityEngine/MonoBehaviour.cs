// Stand-in for UnityEngine.MonoBehaviour: the base of the game's scripts (coroutines, Invoke, print).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledSent, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) Engine.Stop(routine); }
        public void StopAllCoroutines() { foreach (var c in coroutines.ToArray()) Engine.Stop(c); }

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation { mb = this, method = methodName, due = Engine.time + time, rate = -1 });
        /// <summary>
        /// No check is made on repeatRate, so a rate of zero or below is queued as given, unlike
        /// Unity, which rejects a repeat rate at or near zero.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invocation { mb = this, method = methodName, due = Engine.time + time, rate = repeatRate });
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => ReferenceEquals(i.mb, this));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => ReferenceEquals(i.mb, this) && i.method == methodName);
        public static void print(object message) => Debug.Log(message);
    }
}
