// Stand-in for Anti-Cheat Toolkit's ObscuredInt: holds a plain int and behaves as one (nothing is obscured).
// Arithmetic and comparisons work through the implicit conversions; the explicit ones stand for the plain
// numeric casts the code writes on the value.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	[System.Serializable]
	public struct ObscuredInt : System.IFormattable
	{
		private int hiddenValue;

		private ObscuredInt(int value)
		{
			hiddenValue = value;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value.hiddenValue;
		}

		public static explicit operator uint(ObscuredInt value)
		{
			return (uint)value.hiddenValue;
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
			return obj is ObscuredInt && hiddenValue.Equals(((ObscuredInt)obj).hiddenValue);
		}

		public override int GetHashCode()
		{
			return hiddenValue.GetHashCode();
		}
	}
}
