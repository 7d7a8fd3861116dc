// Stand-in for Anti-Cheat Toolkit's ObscuredFloat: holds a plain float (nothing is obscured), set through the
// implicit conversion from float; the game's code never reads one back.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	[System.Serializable]
	public struct ObscuredFloat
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
	}
}
