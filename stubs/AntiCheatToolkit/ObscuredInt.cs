// Stand-in for Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes): an int kept in memory only
// XORed with a random key of its own.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>, IComparable<ObscuredInt>
	{
		static readonly Random keys = new Random();
		/// <summary>
		/// Unlike Anti-Cheat Toolkit, this stub keeps no fake value and reports nothing to a
		/// cheating detector.
		/// </summary>
		int hidden, key;

		ObscuredInt(int value)
		{
			key = keys.Next(1, int.MaxValue);
			hidden = value ^ key;
		}

		int Value => hidden ^ key;

		public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);
		public static implicit operator int(ObscuredInt value) => value.Value;
		public static ObscuredInt operator ++(ObscuredInt v) => new ObscuredInt(v.Value + 1);
		public static ObscuredInt operator --(ObscuredInt v) => new ObscuredInt(v.Value - 1);
		public bool Equals(ObscuredInt other) => Value == other.Value;
		public override bool Equals(object obj) => obj is ObscuredInt o && Equals(o);
		public override int GetHashCode() => Value.GetHashCode();
		public int CompareTo(ObscuredInt other) => Value.CompareTo(other.Value);
		public override string ToString() => Value.ToString();
	}
}
