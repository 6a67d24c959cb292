// Stand-in for ACTk's ObscuredUInt: a uint kept XOR-masked with a per-instance key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredUInt : IEquatable<ObscuredUInt>, IFormattable
    {
        readonly uint key;
        readonly uint hidden;

        ObscuredUInt(uint value) { key = (uint)ObscuredKey.New(); hidden = value ^ key; }

        uint Value => hidden ^ key;

        public static implicit operator ObscuredUInt(uint value) => new ObscuredUInt(value);
        public static implicit operator uint(ObscuredUInt value) => value.Value;

        public bool Equals(ObscuredUInt other) => Value == other.Value;
        public override bool Equals(object obj) => obj is ObscuredUInt o && Equals(o);
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value.ToString();
        public string ToString(string format, IFormatProvider provider) => Value.ToString(format, provider);
    }
}
