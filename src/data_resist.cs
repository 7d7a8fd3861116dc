/*
 * Holds four float resistance values. clear sets all four to zero, and output does nothing.
 */
using UnityEngine;

public class data_resist
{
	public data_resist()
	{
	}

	public void clear()
	{
		this._resist_fire = 0f;
		this._resist_cold = 0f;
		this._resist_lightning = 0f;
		this._resist_poison = 0f;
	}

	public void output()
	{
	}

	public float _resist_fire;

	public float _resist_cold;

	public float _resist_lightning;

	public float _resist_poison;
}
