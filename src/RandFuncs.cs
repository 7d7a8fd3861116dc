/// <summary>
/// Random whole numbers from the engine's generator; the upper bound is left out, as in
/// Random.Range, so RndRange(1001) gives 0 to 1000.
/// </summary>
public static class RandFuncs
{
	public static int RndRange(int p_min, int p_max)
	{
		return UnityEngine.Random.Range(p_min, p_max);
	}

	public static int RndRange(int p_max)
	{
		return UnityEngine.Random.Range(0, p_max);
	}
}
