// Stand-in for ACTk's ObscuredFloat: a float whose bits are kept XOR-masked with a per-instance key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredFloat : IEquatable<ObscuredFloat>, IFormattable
    {
        readonly int key;
        readonly int hidden;

        ObscuredFloat(float value) { key = ObscuredKey.New(); hidden = BitConverter.SingleToInt32Bits(value) ^ key; }

        float Value => BitConverter.Int32BitsToSingle(hidden ^ key);

        public static implicit operator ObscuredFloat(float value) => new ObscuredFloat(value);
        public static implicit operator float(ObscuredFloat value) => value.Value;

        public bool Equals(ObscuredFloat other) => Value.Equals(other.Value);
        public override bool Equals(object obj) => obj is ObscuredFloat o && Equals(o);
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value.ToString();
        public string ToString(string format, IFormatProvider provider) => Value.ToString(format, provider);
    }
}
