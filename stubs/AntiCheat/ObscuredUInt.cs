// Stand-in for Anti-Cheat Toolkit's ObscuredUInt: holds a plain uint and behaves as one (nothing is obscured).
// Arithmetic and comparisons work through the implicit conversions; the explicit ones stand for the plain
// numeric casts the code writes on the value.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	[System.Serializable]
	public struct ObscuredUInt : System.IFormattable
	{
		private uint hiddenValue;

		private ObscuredUInt(uint value)
		{
			hiddenValue = value;
		}

		public static implicit operator ObscuredUInt(uint value)
		{
			return new ObscuredUInt(value);
		}

		public static implicit operator uint(ObscuredUInt value)
		{
			return value.hiddenValue;
		}

		public static explicit operator int(ObscuredUInt value)
		{
			return (int)value.hiddenValue;
		}

		public static explicit operator ObscuredUInt(int value)
		{
			return new ObscuredUInt((uint)value);
		}

		public static explicit operator long(ObscuredUInt value)
		{
			return value.hiddenValue;
		}

		public static explicit operator ObscuredUInt(long value)
		{
			return new ObscuredUInt((uint)value);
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
			return obj is ObscuredUInt && hiddenValue.Equals(((ObscuredUInt)obj).hiddenValue);
		}

		public override int GetHashCode()
		{
			return hiddenValue.GetHashCode();
		}
	}
}
