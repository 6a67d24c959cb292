// Stand-in for ACTk's ObscuredString: a string whose chars are kept XOR-masked with a per-instance key.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public sealed class ObscuredString : IEquatable<ObscuredString>
    {
        [SerializeField] char key;
        [SerializeField] char[] hidden;

        ObscuredString(string value)
        {
            key = (char)(ObscuredKey.New() & 0xFFFF);
            hidden = value.ToCharArray();
            for (int i = 0; i < hidden.Length; i++) hidden[i] ^= key;
        }

        string Value
        {
            get
            {
                char[] c = (char[])hidden.Clone();
                for (int i = 0; i < c.Length; i++) c[i] ^= key;
                return new string(c);
            }
        }

        public static implicit operator ObscuredString(string value) => value == null ? null : new ObscuredString(value);
        public static implicit operator string(ObscuredString value) => value?.Value;

        public static bool operator ==(ObscuredString a, ObscuredString b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a is null || b is null) return false;
            return a.Value == b.Value;
        }
        public static bool operator !=(ObscuredString a, ObscuredString b) => !(a == b);

        public bool Equals(ObscuredString other) => other is not null && Value == other.Value;
        public override bool Equals(object obj) => obj is ObscuredString o ? Equals(o) : obj is string s && s == Value;
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value;
    }
}
