/*
 * Three flags, all false at creation, that clear() resets together after query_def_scene has
 * applied them.
 */
using UnityEngine;

public class finish_loader_info
{
	public bool		_check = false;
	public bool		_visible = false;
	public bool		_active_player = false;
	public finish_loader_info(){}

	public void 	clear()
	{
		_check = false;
		_visible = false;
		_active_player = false;
	}
}
