/// <summary>
/// A float range. A struct, as its holders (data_weapon, data_attr) use it without creating it.
/// </summary>
public struct st_float_min_max
{
	public float _min;
	public float _max;

	public void clear()
	{
		_min = 0;
		_max = 0;
	}

	public float random()
	{
		return UnityEngine.Random.Range(_min, _max);
	}
}
