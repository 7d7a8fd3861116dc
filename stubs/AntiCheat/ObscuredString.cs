// Stand-in for Anti-Cheat Toolkit's ObscuredString: a class holding a plain string and behaving as one
// (nothing is obscured). A null ObscuredString converts to a null string, as the real one does.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	[System.Serializable]
	public sealed class ObscuredString
	{
		private string hiddenValue;

		private ObscuredString(string value)
		{
			hiddenValue = value;
		}

		public static implicit operator ObscuredString(string value)
		{
			return null == value ? null : new ObscuredString(value);
		}

		public static implicit operator string(ObscuredString value)
		{
			return null == (object)value ? null : value.hiddenValue;
		}

		public static bool operator ==(ObscuredString a, ObscuredString b)
		{
			return (string)a == (string)b;
		}

		public static bool operator !=(ObscuredString a, ObscuredString b)
		{
			return (string)a != (string)b;
		}

		public override string ToString()
		{
			return hiddenValue;
		}

		public override bool Equals(object obj)
		{
			ObscuredString other = obj as ObscuredString;
			return null != (object)other && hiddenValue == other.hiddenValue;
		}

		public override int GetHashCode()
		{
			return hiddenValue.GetHashCode();
		}
	}
}
