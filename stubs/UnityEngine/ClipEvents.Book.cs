// Stand-in for the skill preview player's animation clips and controller ("Book"): its entries in the Animator tables.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Animator
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void AddBook()
        {
            foreach (string s in new[] { "Idle", "Run", "Jump", "Hit02", "N_ATK", "S1_ATK", "S2_ATK", "S3_ATK", "S4_ATK" })
                Transitions["Book/" + s] = "Player_" + s;
            From["Book/Idle"] = new[] { "Player_Run" };
            Clips["Book/Player_Idle"] = (1.0f, true, null);
            Clips["Book/Player_Run"] = (0.6f, true, null);
            Clips["Book/Player_Jump"] = (0.7f, false, null);
            Clips["Book/Player_Hit02"] = (0.4f, false, null);
            Clips["Book/Player_N_ATK"] = (0.5f, false, null);
            Clips["Book/Player_S1_ATK"] = (0.8f, false, null);
            Clips["Book/Player_S2_ATK"] = (0.8f, false, null);
            Clips["Book/Player_S3_ATK"] = (1.0f, false, null);
            Clips["Book/Player_S4_ATK"] = (1.2f, false, null);
            ClipEvents["Book/Player_Jump"] = new List<(float, string, object)> { (0.65f, "ActionJumpAfter", null) };
            ClipEvents["Book/Player_N_ATK"] = new List<(float, string, object)>
                { (0.1f, "EnebleAttackInput", null), (0.2f, "ActionFire", null), (0.45f, "SetNextAttack", "Player_N_ATK") };
            for (int i = 1; i <= 4; i++)
                ClipEvents["Book/Player_S" + i + "_ATK"] = new List<(float, string, object)> { (0.3f, "ActionFire" + i, null) };
            ClipEvents["Book01_06/Player_S4_ATK"] = new List<(float, string, object)> { (0.3f, "ActionFire4", 1), (0.3f, "ActionFire4", 2) };
            // The attack states switch on their arms (ClipObjects); Idle -> Run follows the MoveSpeed the controller sets.
            Rules["Book"] = a => Curves(a, "Player_") ?? (a.State == "Player_Idle" && a.GetFloat("MoveSpeed") > 0.1f ? "Player_Run" : null);
        }
    }
}
