// Stand-in for the animation clips and controllers: the tables the Animator stand-in plays from.
// Keys are "<controller>/<name>" or plain "<name>" (the plain key serves every controller). The prefab table
// (stubs/Scenes/stage.json) names the controllers: "Player", "Pet", "Enemy", "Boss_01".
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public partial class Animator
    {
        // trigger (or "Idle", the default state) -> state name
        public static Dictionary<string, string> Transitions = new Dictionary<string, string>
        {
            ["Player/Idle"] = "Player_Idle", ["Player/Run"] = "Player_Run", ["Player/Jump"] = "Player_Jump",
            ["Player/Hit02"] = "Player_Hit02", ["Player/Dead"] = "Player_Dead", ["Player/SuperArmor"] = "Player_SuperArmor",
            ["Player/N_ATK"] = "Player_N_ATK", ["Player/S1_ATK"] = "Player_S1_ATK", ["Player/S2_ATK"] = "Player_S2_ATK",
            ["Player/S3_ATK"] = "Player_S3_ATK", ["Player/S4_ATK"] = "Player_S4_ATK",
            ["Pet/Idle"] = "Pet_Idle", ["Pet/Run"] = "Pet_Run", ["Pet/Dead"] = "Pet_Dead", ["Pet/Jump"] = "Pet_Jump",
            ["Pet/Attack_A"] = "Pet_ATK_A", ["Pet/Action"] = "Pet_Action",
        };

        // trigger -> the only states its transition leaves from (as a controller draws them); elsewhere it is dropped.
        // Idle comes only from Run, since the move input sends it every step; skills not from the dead state.
        static readonly string[] SkillFrom = { "Player_Idle", "Player_Run", "Player_N_ATK", "Player_SuperArmor" };
        public static Dictionary<string, string[]> From = new Dictionary<string, string[]>
        {
            ["Player/Idle"] = new[] { "Player_Run" }, ["Player/S1_ATK"] = SkillFrom, ["Player/S2_ATK"] = SkillFrom,
            ["Player/S3_ATK"] = SkillFrom, ["Player/S4_ATK"] = SkillFrom,
            ["Pet/Idle"] = new[] { "Pet_Run" }, ["Pet/Run"] = new[] { "Pet_Idle", "Pet_Run" },
            ["Pet/Attack_A"] = new[] { "Pet_Idle", "Pet_Run" }, ["Pet/Action"] = new[] { "Pet_Idle", "Pet_Run" },
        };

        // state -> clip length in seconds, whether it loops, and the state it goes to at its end (null: the "Idle" state)
        public static Dictionary<string, (float length, bool loop, string next)> Clips = new Dictionary<string, (float, bool, string)>
        {
            ["Player_Idle"] = (1f, true, null), ["Player_Run"] = (0.6f, true, null), ["Player_Jump"] = (0.7f, false, null),
            ["Player_N_ATK"] = (0.5f, false, null), ["Player_S1_ATK"] = (0.6f, false, null), ["Player_S2_ATK"] = (0.6f, false, null),
            ["Player_S3_ATK"] = (0.8f, false, null), ["Player_S4_ATK"] = (1f, false, null),
            ["Player_Hit02"] = (0.4f, false, null), ["Player_SuperArmor"] = (0.3f, false, null), ["Player_Dead"] = (1000f, true, null),
            ["Pet_Idle"] = (1f, true, null), ["Pet_Run"] = (0.6f, true, null), ["Pet_Dead"] = (1000f, true, null),
            ["Idle"] = (1f, true, null), ["Run"] = (0.6f, true, null), ["Attack_A"] = (0.8f, false, null),
            ["Attack_B"] = (0.8f, false, null), ["Attack_C"] = (1f, false, null), ["Hit"] = (0.3f, false, null), ["Dead"] = (1000f, true, null),
        };

        // override controller -> the controller whose tables it uses where it has no entry of its own (as an
        // AnimatorOverrideController replaces some clips of its base)
        public static Dictionary<string, string> Overrides = new Dictionary<string, string> { ["Player01_06"] = "Player", ["Book01_06"] = "Book" };

        static List<(float, string, object)> Events(params (float, string, object)[] e) => e.ToList();

        // state -> the events its clip calls: time in seconds, method on the animator's scripts, argument (or null)
        public static Dictionary<string, List<(float time, string method, object arg)>> ClipEvents = new Dictionary<string, List<(float, string, object)>>
        {
            ["Player_N_ATK"] = Events((0.15f, "ActionFire", null), (0.25f, "EnebleAttackInput", null), (0.5f, "SetNextAttack", "Player_N_ATK")),
            ["Player_S1_ATK"] = Events((0.2f, "ActionFire1", null)),
            ["Player_S2_ATK"] = Events((0.2f, "ActionFire2", null)),
            ["Player_S3_ATK"] = Events((0.3f, "ActionFire3", null)),
            ["Player_S4_ATK"] = Events((0.4f, "ActionFire4", null)),
            // weapon 1-6: its clip passes ActionFire4(int _dir) both values, 1 (AttackPoint) and 2 (AttackPoint4)
            ["Player01_06/Player_S4_ATK"] = Events((0.4f, "ActionFire4", 1), (0.4f, "ActionFire4", 2)),
            ["Player_Jump"] = Events((0.7f, "ActionJumpAfter", null)),
            ["Player_Dead"] = Events((0f, "PlayerDeadStart", null), (0.4f, "PlayerDeadEnd", null)),
            ["Pet_ATK_A"] = Events((0.2f, "ActionFire", null)),
            ["Pet_Action"] = Events((0.2f, "ActionFire", null)),
            ["Attack_A"] = Events((0.3f, "ActionFire", null)),
            ["Attack_B"] = Events((0.3f, "ActionFire", null)),
            ["Attack_C"] = Events((0.3f, "ActionFire", null)),
            ["Boss_01/Attack_A"] = Events(),
        };

        // state -> the children its clip switches on (the clips' active curves: arms that hit only while swinging);
        // a child named for any state of the controller is off in the others
        public static Dictionary<string, string[]> ClipObjects = new Dictionary<string, string[]>
        {
            ["Player_N_ATK"] = new[] { "PlayerArm" }, ["Player_S1_ATK"] = new[] { "PlayerArm1" },
            ["Player_S2_ATK"] = new[] { "PlayerArm2" }, ["Player_S3_ATK"] = new[] { "PlayerArm3" },
            ["Player_S4_ATK"] = new[] { "PlayerArm4", "Player03_02_S4_Arm", "Player03_10_S4_Body" },
            ["Attack_A"] = new[] { "EnemyArm" }, ["Attack_B"] = new[] { "EnemyArm2" }, ["Attack_C"] = new[] { "EnemyArm3" },
        };

        // controller -> a check run after each step; returns the state to go to (parameter-driven transitions), or null
        public static Dictionary<string, Func<Animator, string>> Rules = new Dictionary<string, Func<Animator, string>>
        {
            // Idle <-> Run on the MoveSpeed the player's move input sets
            ["Player"] = a => Curves(a, "Player_") ?? (a.State == "Player_Idle" && a.GetFloat("MoveSpeed") > 0.1f ? "Player_Run"
                : a.State == "Player_Run" && a.GetFloat("MoveSpeed") < 0.1f ? "Player_Idle" : null),
            ["Enemy"] = a => Curves(a, "Attack_"),
            ["Boss_01"] = a => Curves(a, "Attack_"),
        };

        // Applies ClipObjects to the animator's children; never asks for a state change.
        static string Curves(Animator a, string prefix)
        {
            foreach (var entry in ClipObjects.Where(e => e.Key.StartsWith(prefix)))
                foreach (string name in entry.Value)
                {
                    Transform child = a.transform.Find(name);
                    if (child != null) child.gameObject.SetActive(entry.Key == a.State);
                }
            return null;
        }
    }
}
