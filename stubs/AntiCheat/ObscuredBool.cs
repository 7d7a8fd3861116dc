// Stand-in for Anti-Cheat Toolkit's ObscuredBool: holds a plain bool and behaves as one (nothing is obscured).
namespace CodeStage.AntiCheat.ObscuredTypes
{
	[System.Serializable]
	public struct ObscuredBool
	{
		private bool hiddenValue;

		private ObscuredBool(bool value)
		{
			hiddenValue = value;
		}

		public static implicit operator ObscuredBool(bool value)
		{
			return new ObscuredBool(value);
		}

		public static implicit operator bool(ObscuredBool value)
		{
			return value.hiddenValue;
		}

		public override string ToString()
		{
			return hiddenValue.ToString();
		}

		public override bool Equals(object obj)
		{
			return obj is ObscuredBool && hiddenValue == ((ObscuredBool)obj).hiddenValue;
		}

		public override int GetHashCode()
		{
			return hiddenValue.GetHashCode();
		}
	}
}
