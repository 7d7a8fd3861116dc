/*
 * Hands out a fixed set of attack positions to obj_container requesters, one requester per slot.
 * Awake builds one atk_lock per transform in _lst_pos, and _lst_lock_view marks each slot 1 when
 * taken and 0 when free. A requester keeps its slot until it is released alone or with all the
 * others.
 */
using System.Collections.Generic;
using UnityEngine;

public class obj_attack_lock : MonoBehaviour
{
	public List<Transform> _lst_pos = new List<Transform>();

	public List<atk_lock> _lst_lock = new List<atk_lock>();

	public List<int> _lst_lock_view = new List<int>();

	private void Awake()
	{
		for (int i = 0; i < _lst_pos.Count; i++)
		{
			atk_lock atk_lock2 = new atk_lock();
			atk_lock2._idx = i;
			atk_lock2._tm = _lst_pos[i];
			_lst_lock.Add(atk_lock2);
			_lst_lock_view.Add(0);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void set_owner(obj_container p_con)
	{
		// Loops over _lst_pos.Count, which equals the number of locks that Awake built.
		for (int i = 0; i < _lst_pos.Count; i++)
		{
			atk_lock atk_lock2 = _lst_lock[i];
			if (atk_lock2 != null)
			{
				atk_lock2._owner = p_con;
			}
		}
	}

	/// <summary>
	/// Returns the slot p_con already holds, wherever it is in the list; otherwise it claims the
	/// first free slot, or returns null when every slot is taken.
	/// </summary>
	public atk_lock request_lock(obj_container p_con)
	{
		bool flag = false;
		atk_lock atk_lock2 = null;
		for (int i = 0; i < _lst_lock.Count; i++)
		{
			if (!flag && _lst_lock[i]._con == null)
			{
				atk_lock2 = _lst_lock[i];
				flag = true;
			}
			if (p_con == _lst_lock[i]._con)
			{
				return _lst_lock[i];
			}
		}
		if (flag)
		{
			atk_lock2._con = p_con;
			_lst_lock_view[atk_lock2._idx] = 1;
			return atk_lock2;
		}
		return null;
	}

	/// <summary>
	/// Runs the same search as request_lock without claiming, so it shows which slot p_con would
	/// get.
	/// </summary>
	public atk_lock is_enable_lock(obj_container p_con)
	{
		bool flag = false;
		atk_lock result = null;
		for (int i = 0; i < _lst_lock.Count; i++)
		{
			if (!flag && _lst_lock[i]._con == null)
			{
				result = _lst_lock[i];
				flag = true;
			}
			if (p_con == _lst_lock[i]._con)
			{
				return _lst_lock[i];
			}
		}
		if (flag)
		{
			return result;
		}
		return null;
	}

	public atk_lock get_lock_by_con(obj_container p_con)
	{
		for (int i = 0; i < _lst_lock.Count; i++)
		{
			if (p_con == _lst_lock[i]._con)
			{
				return _lst_lock[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Frees only the first slot held by p_con and does nothing if it holds none.
	/// </summary>
	public void release_lock(obj_container p_con)
	{
		for (int i = 0; i < _lst_lock.Count; i++)
		{
			if (p_con == _lst_lock[i]._con)
			{
				_lst_lock[i].reset();
				_lst_lock_view[_lst_lock[i]._idx] = 0;
				break;
			}
		}
	}

	public void release_lock_all()
	{
		for (int i = 0; i < _lst_lock.Count; i++)
		{
			_lst_lock[i].reset();
			_lst_lock_view[i] = 0;
		}
	}
}
