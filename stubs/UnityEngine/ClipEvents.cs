// Stand-in for the animation clips and controllers: the tables the Animator stand-in plays from.
// Keys are "<controller>/<name>" or plain "<name>" (the plain key serves every controller).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Animator
    {
        // trigger (or "Idle", the default state) -> state name
        public static Dictionary<string, string> Transitions = new Dictionary<string, string>
        {
            // ["Player/Idle"] = "Player_Idle",
        };

        // state -> clip length in seconds, whether it loops, and the state it goes to at its end (null: the "Idle" state)
        public static Dictionary<string, (float length, bool loop, string next)> Clips = new Dictionary<string, (float, bool, string)>
        {
            // ["Player_Run"] = (0.6f, true, null),
        };

        // state -> the events its clip calls: time in seconds, method on the animator's scripts, argument (or null)
        public static Dictionary<string, List<(float time, string method, object arg)>> ClipEvents = new Dictionary<string, List<(float, string, object)>>
        {
            // ["Player_N_ATK"] = new List<(float, string, object)> { (0.2f, "ActionFire", null), (0.4f, "EnebleAttackInput", null) },
        };

        // controller -> a check run after each step; returns the state to go to (parameter-driven transitions), or null
        public static Dictionary<string, Func<Animator, string>> Rules = new Dictionary<string, Func<Animator, string>>();
    }
}
