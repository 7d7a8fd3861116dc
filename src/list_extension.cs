using System.Collections.Generic;

/// <summary>
/// Shuffle puts a list in random order in place (Fisher-Yates, on RandFuncs).
/// </summary>
public static class list_extension
{
	public static void Shuffle<T>(this List<T> p_list)
	{
		for (int i = p_list.Count - 1; i > 0; --i)
		{
			int j = RandFuncs.RndRange(i + 1);
			T t_tmp = p_list[i];
			p_list[i] = p_list[j];
			p_list[j] = t_tmp;
		}
	}
}
