// Stand-in for ACTk's ObscuredBool: a bool kept XOR-masked with a per-instance key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        readonly int key;
        readonly int hidden;

        ObscuredBool(bool value) { key = ObscuredKey.New(); hidden = (value ? 1 : 0) ^ key; }

        bool Value => (hidden ^ key) != 0;

        public static implicit operator ObscuredBool(bool value) => new ObscuredBool(value);
        public static implicit operator bool(ObscuredBool value) => value.Value;

        public bool Equals(ObscuredBool other) => Value == other.Value;
        public override bool Equals(object obj) => obj is ObscuredBool o && Equals(o);
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value.ToString();
    }
}
