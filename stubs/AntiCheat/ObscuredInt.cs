// Stand-in for ACTk's ObscuredInt: an int kept XOR-masked with a per-instance key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>, IFormattable
    {
        readonly int key;
        readonly int hidden;

        ObscuredInt(int value) { key = ObscuredKey.New(); hidden = value ^ key; }

        int Value => hidden ^ key;

        public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);
        public static implicit operator int(ObscuredInt value) => value.Value;
        public static ObscuredInt operator ++(ObscuredInt a) => new ObscuredInt(a.Value + 1);
        public static ObscuredInt operator --(ObscuredInt a) => new ObscuredInt(a.Value - 1);

        public bool Equals(ObscuredInt other) => Value == other.Value;
        public override bool Equals(object obj) => obj is ObscuredInt o && Equals(o);
        public override int GetHashCode() => Value.GetHashCode();
        public int CompareTo(ObscuredInt other) => Value.CompareTo(other.Value);
        public override string ToString() => Value.ToString();
        public string ToString(string format, IFormatProvider provider) => Value.ToString(format, provider);
    }
}
