using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The production (cut-scene) camera: plays one obj_pd_skill on its own transform. Over the skill's
/// _t_hold seconds it moves along the camera points (_lst_prod_cam) while looking along the target
/// points (_lst_prod_target), easing in and out. Each key of the skill fires once when the timeline
/// reaches its frame (in seconds): it plays its animations, may shake this camera, and holds the
/// timeline while it is held. At the end the callback set before request_begin runs once.
/// </summary>
public class pd_camera : MonoBehaviour
{
	private obj_pd_skill	_pd				= null;
	private query_empty		_callback		= null;
	private bool			_b_play			= false;
	private float			_t_cur			= 0.0f;
	private float			_speed			= 1.0f;
	private obj_pd_key		_key			= null;

	private Vector3			_v_shake_amount	= Vector3.zero;
	private float			_t_shake		= 0.0f;
	private float			_t_shake_cur	= 0.0f;

	public void build_pd_skill(obj_pd_skill p_pd)
	{
		clear();
		_pd = p_pd;
	}

	public void set_callback(query_empty p_callback)
	{
		_callback = p_callback;
	}

	/// <summary>
	/// Starts the built sequence from its first point; p_speed scales the timeline (1 = as built).
	/// </summary>
	public void request_begin(float p_speed)
	{
		if (null == _pd)
		{
			return;
		}

		_speed = p_speed;
		_t_cur = 0.0f;
		_key = null;
		_pd.clear_evt_key();
		_b_play = true;
		apply(0.0f);
	}

	/// <summary>
	/// Stops the sequence where it is, without the callback.
	/// </summary>
	public void clear()
	{
		if (null != _key)
		{
			_key.end();
			_key = null;
		}
		_b_play = false;
		_t_cur = 0.0f;
		_t_shake = 0.0f;
	}

	public void request_shake(Vector3 p_amount, float p_time)
	{
		_v_shake_amount = p_amount;
		_t_shake = p_time;
		_t_shake_cur = 0.0f;
	}

	void LateUpdate()
	{
		if (false == _b_play || null == _pd)
		{
			return;
		}

		float t_hold = _pd._t_hold;

		if (null != _key)
		{
			if (_key.is_hold())
			{
				apply(calc_rate(t_hold));
				return;
			}
			_key.end();
			_pd.remove_key(_key);
			_key = null;
		}

		_t_cur += Time.deltaTime * _speed;

		obj_pd_key key = _pd.get_enable_evt_key(_t_cur);
		if (null != key)
		{
			_key = key;
			_key.begin();
			_key.apply_key_animation();
			_key.request_vibration(this);
		}

		if (_t_cur >= t_hold && null == _key)
		{
			apply(1.0f);
			finish();
			return;
		}

		apply(calc_rate(t_hold));
	}

	private float calc_rate(float p_t_hold)
	{
		if (p_t_hold <= 0.0f)
		{
			return 1.0f;
		}
		return Mathf.Clamp01(_t_cur / p_t_hold);
	}

	private void finish()
	{
		_b_play = false;
		_pd.clear_evt_key();

		query_empty cb = _callback;
		_callback = null;
		if (null != cb)
		{
			cb();
		}
	}

	private void apply(float p_rate)
	{
		float rate = p_rate * p_rate * (3.0f - 2.0f * p_rate);	// eased in and out

		Vector3 v_pos = transform.position;
		if (0 < _pd._lst_prod_cam.Count)
		{
			v_pos = calc_path(_pd._lst_prod_cam, rate);
		}
		if (0 < _pd._lst_prod_target.Count)
		{
			Vector3 v_dir = calc_path(_pd._lst_prod_target, rate) - v_pos;
			if (false == Mathf.Approximately(v_dir.magnitude, 0.0f))
			{
				transform.rotation = Quaternion.LookRotation(v_dir);
			}
		}
		transform.position = v_pos + calc_shake();
	}

	/// <summary>
	/// The point p_rate (0..1) of the way along the points of p_lst, in straight pieces.
	/// </summary>
	private static Vector3 calc_path(List<Transform> p_lst, float p_rate)
	{
		int last = p_lst.Count - 1;
		if (0 == last)
		{
			return p_lst[0].position;
		}

		float f_seg = p_rate * last;
		int idx = Mathf.Clamp(Mathf.FloorToInt(f_seg), 0, last - 1);
		return Vector3.Lerp(p_lst[idx].position, p_lst[idx + 1].position, f_seg - idx);
	}

	private Vector3 calc_shake()
	{
		if (_t_shake <= 0.0f)
		{
			return Vector3.zero;
		}

		_t_shake_cur += Time.unscaledDeltaTime;
		if (_t_shake_cur >= _t_shake)
		{
			_t_shake = 0.0f;
			return Vector3.zero;
		}

		float rate = 1.0f - (_t_shake_cur / _t_shake);
		return new Vector3(Random.Range(-1.0f, 1.0f) * _v_shake_amount.x,
			Random.Range(-1.0f, 1.0f) * _v_shake_amount.y,
			Random.Range(-1.0f, 1.0f) * _v_shake_amount.z) * rate;
	}
}
