// Stand-in for Anti-Cheat Toolkit's ObscuredULong: holds a plain ulong and behaves as one (nothing is obscured).
// Arithmetic and comparisons work through the implicit conversions; the explicit ones stand for the plain
// numeric casts the code writes on the value.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	[System.Serializable]
	public struct ObscuredULong : System.IFormattable
	{
		private ulong hiddenValue;

		private ObscuredULong(ulong value)
		{
			hiddenValue = value;
		}

		public static implicit operator ObscuredULong(ulong value)
		{
			return new ObscuredULong(value);
		}

		public static implicit operator ulong(ObscuredULong value)
		{
			return value.hiddenValue;
		}

		public static explicit operator long(ObscuredULong value)
		{
			return (long)value.hiddenValue;
		}

		public static explicit operator ObscuredULong(long value)
		{
			return new ObscuredULong((ulong)value);
		}

		public static explicit operator ObscuredULong(uint value)
		{
			return new ObscuredULong(value);
		}

		public override string ToString()
		{
			return hiddenValue.ToString();
		}

		public string ToString(string format, System.IFormatProvider provider)
		{
			return hiddenValue.ToString(format, provider);
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredULong && hiddenValue.Equals(((ObscuredULong)obj).hiddenValue);
		}

		public override int GetHashCode()
		{
			return hiddenValue.GetHashCode();
		}
	}
}
