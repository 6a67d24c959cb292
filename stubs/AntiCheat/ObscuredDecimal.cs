// Stand-in for ACTk's ObscuredDecimal: a decimal whose bits are kept XOR-masked with a per-instance key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredDecimal : IEquatable<ObscuredDecimal>, IFormattable
    {
        readonly int key;
        readonly int lo, mid, hi, flags;

        ObscuredDecimal(decimal value)
        {
            int[] bits = decimal.GetBits(value);
            key = ObscuredKey.New();
            lo = bits[0] ^ key; mid = bits[1] ^ key; hi = bits[2] ^ key; flags = bits[3];
        }

        decimal Value => new decimal(new[] { lo ^ key, mid ^ key, hi ^ key, flags });

        public static implicit operator ObscuredDecimal(decimal value) => new ObscuredDecimal(value);
        public static implicit operator decimal(ObscuredDecimal value) => value.Value;

        public bool Equals(ObscuredDecimal other) => Value == other.Value;
        public override bool Equals(object obj) => obj is ObscuredDecimal o && Equals(o);
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value.ToString();
        public string ToString(string format, IFormatProvider provider) => Value.ToString(format, provider);
    }
}
