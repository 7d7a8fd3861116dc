/*
 * Pairs a query_empty callback with a Transform, with no behavior of its own.
 */
using UnityEngine;

public class tut_idx_data
{
	public tut_idx_data()
	{
	}

	public query_empty _callback;

	public Transform _tm;
}
