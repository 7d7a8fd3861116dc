// Stand-in for Anti-Cheat Toolkit's ObscuredFloat: holds a plain float and behaves as one (nothing is obscured).
// Arithmetic and comparisons work through the implicit conversions, as with the real type.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	[System.Serializable]
	public struct ObscuredFloat : System.IFormattable
	{
		private float hiddenValue;

		private ObscuredFloat(float value)
		{
			hiddenValue = value;
		}

		public static implicit operator ObscuredFloat(float value)
		{
			return new ObscuredFloat(value);
		}

		public static implicit operator float(ObscuredFloat value)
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
			return obj is ObscuredFloat && hiddenValue.Equals(((ObscuredFloat)obj).hiddenValue);
		}

		public override int GetHashCode()
		{
			return hiddenValue.GetHashCode();
		}
	}
}
