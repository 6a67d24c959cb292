// Stand-in for the Anti-Cheat Toolkit (CodeStage.AntiCheat): the namespaces the game imports but uses nothing from.
namespace CodeStage.AntiCheat { internal class Marker { } }
namespace CodeStage.AntiCheat.Common { internal class Marker { } }
namespace CodeStage.AntiCheat.Storage { internal class Marker { } }

namespace CodeStage.AntiCheat.ObscuredTypes
{
    // Per-instance keys for the obscured types.
    internal static class ObscuredKey
    {
        static int next = 0x2F1A5B;
        public static int New() { next = next * 1103515245 + 12345; return next | 1; }
    }
}
