using UnityEngine;

/// <summary>
/// Lets one container at a time run a production (a special-skill camera sequence or a zoom):
/// lock_production takes the lock for _con, and other requests check is_lock first. The lock is
/// given back at once (unlock_production, unlock, reset) or after a delay, and a wait can call back
/// later while the lock stays held; update_production runs those timers each frame.
/// </summary>
public class production_lock
{
	public obj_container	_con		= null;

	private bool			_b_lock		= false;

	private bool			_b_timer	= false;
	private bool			_b_unlock_at_end = false;
	private float			_t_cur		= 0f;
	private float			_t_hold		= 0f;
	private query_empty		_callback	= null;

	public bool is_lock()
	{
		return _b_lock;
	}

	public bool is_lock(obj_container p_con)
	{
		return _b_lock && null != p_con && p_con == _con;
	}

	public void lock_production(obj_container p_con)
	{
		_b_lock = true;
		_con = p_con;
	}

	/// <summary>
	/// Only the holder can give the lock back.
	/// </summary>
	public void unlock_production(obj_container p_con)
	{
		if (p_con != _con)
		{
			return;
		}
		unlock();
	}

	/// <summary>
	/// The holder gives the lock back after p_time seconds; p_callback then runs.
	/// </summary>
	public void unlock_production(obj_container p_con, float p_time, query_empty p_callback)
	{
		if (p_con != _con)
		{
			return;
		}
		start_timer(p_time, p_callback, true);
	}

	/// <summary>
	/// Keeps the lock and calls p_callback after p_time seconds.
	/// </summary>
	public void waiting_production(obj_container p_con, float p_time, query_empty p_callback)
	{
		if (p_con != _con)
		{
			return;
		}
		start_timer(p_time, p_callback, false);
	}

	public void update_production()
	{
		if (false == _b_timer)
		{
			return;
		}

		_t_cur += Time.deltaTime;
		if (_t_cur < _t_hold)
		{
			return;
		}

		_b_timer = false;
		query_empty cb = _callback;
		_callback = null;
		if (_b_unlock_at_end)
		{
			unlock();
		}
		if (null != cb)
		{
			cb();
		}
	}

	public void unlock()
	{
		_b_lock = false;
		_con = null;
	}

	/// <summary>
	/// Drops the lock and any pending timer without calling back.
	/// </summary>
	public void reset()
	{
		unlock();
		_b_timer = false;
		_callback = null;
		_t_cur = 0f;
	}

	private void start_timer(float p_time, query_empty p_callback, bool p_unlock)
	{
		_b_timer = true;
		_b_unlock_at_end = p_unlock;
		_t_cur = 0f;
		_t_hold = p_time;
		_callback = p_callback;
	}
}
