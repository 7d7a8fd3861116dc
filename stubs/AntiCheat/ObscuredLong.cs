// Stand-in for Anti-Cheat Toolkit's ObscuredLong: holds a plain long and behaves as one (nothing is obscured).
// Arithmetic and comparisons work through the implicit conversions, as with the real type.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	[System.Serializable]
	public struct ObscuredLong : System.IFormattable
	{
		private long hiddenValue;

		private ObscuredLong(long value)
		{
			hiddenValue = value;
		}

		public static implicit operator ObscuredLong(long value)
		{
			return new ObscuredLong(value);
		}

		public static implicit operator long(ObscuredLong value)
		{
			return value.hiddenValue;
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
			return obj is ObscuredLong && hiddenValue.Equals(((ObscuredLong)obj).hiddenValue);
		}

		public override int GetHashCode()
		{
			return hiddenValue.GetHashCode();
		}
	}
}
