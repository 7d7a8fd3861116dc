/*
 * Keeps min-max ranges for four elements and sums them.
 */
using UnityEngine;

public class data_attr
{
	public data_attr()
	{
	}

	public void clear()
	{
		this._fire.clear();
		this._cold.clear();
		this._lightning.clear();
		this._poison.clear();
	}

	/// <summary>
	/// Adds the four minimums. For example, fire 2, cold 1, lightning 0 and poison 3 give 6.
	/// sum_max works the same way on the maxima.
	/// </summary>
	public float sum_min()
	{
		return this._fire._min + this._cold._min + this._lightning._min + this._poison._min;
	}

	public float sum_max()
	{
		return this._fire._max + this._cold._max + this._lightning._max + this._poison._max;
	}

	public void output()
	{
	}

	public st_float_min_max _fire;

	public st_float_min_max _cold;

	public st_float_min_max _lightning;

	public st_float_min_max _poison;
}
