using UnityEngine;

/// <summary>
/// Orbit camera: while enabled it circles its own transform around _target at the distance it had
/// when the target was set. Drags write velocityX/velocityY (screen axes, scaled by xSpeed/ySpeed by
/// the caller); each frame they turn the yaw and the pitch and die away. The pitch (Euler x) stays
/// within xMinLimit..xMaxLimit, the yaw (Euler y) within yMinLimit..yMaxLimit when _b_use_y_limit is
/// set. request_shake adds a short random offset that fades out. _b_block freezes the orbit while a
/// skill camera owns the view; _b_block_init keeps dh_camera from re-aiming it until callback_pd_cam.
/// </summary>
public class pr_camera : MonoBehaviour
{
	public float	xSpeed				= 250.0f;
	public float	ySpeed				= 120.0f;
	public float	xMinLimit			= -360.0f;
	public float	xMaxLimit			= 360.0f;
	public float	yMinLimit			= -360.0f;
	public float	yMaxLimit			= 360.0f;
	public float	velocityX			= 0.0f;
	public float	velocityY			= 0.0f;
	private float	_smooth_time		= 2.0f;		// how fast a drag dies away

	public bool		_b_use_y_limit		= false;
	public bool		_b_block			= false;
	public bool		_b_block_init		= false;
	public bool		_b_processing_shake	= false;

	private Transform	_target			= null;
	private float		_distance		= 0.0f;
	private float		_angle_x		= 0.0f;
	private float		_angle_y		= 0.0f;

	private Vector3		_v_shake_amount	= Vector3.zero;
	private float		_t_shake		= 0.0f;
	private float		_t_shake_cur	= 0.0f;

	/// <summary>
	/// Orbits p_target from where the camera is now; drag speed left over is dropped.
	/// </summary>
	public void set_target(Transform p_target)
	{
		_target = p_target;
		velocityX = 0.0f;
		velocityY = 0.0f;
		if (null == _target)
		{
			return;
		}

		_distance = Vector3.Distance(transform.position, _target.position);
		Vector3 v_angle = transform.eulerAngles;
		_angle_x = v_angle.x;
		_angle_y = v_angle.y;
	}

	/// <summary>
	/// Moves the camera onto the scene camera point p_cam first, then orbits p_target from there.
	/// </summary>
	public void init_target(Transform p_cam, Transform p_target)
	{
		if (null != p_cam)
		{
			transform.position = p_cam.position;
			transform.rotation = p_cam.rotation;
		}
		set_target(p_target);
	}

	/// <summary>
	/// The scene camera move that blocked re-aiming has arrived.
	/// </summary>
	public void callback_pd_cam()
	{
		_b_block_init = false;
	}

	public void request_shake(Vector3 p_amount, float p_time)
	{
		_v_shake_amount = p_amount;
		_t_shake = p_time;
		_t_shake_cur = 0.0f;
	}

	public void reset_shake()
	{
		_t_shake = 0.0f;
		_t_shake_cur = 0.0f;
		_b_processing_shake = false;
	}

	void LateUpdate()
	{
		if (_b_block || null == _target)
		{
			return;
		}

		_angle_y += velocityX;
		_angle_x -= velocityY;
		_angle_x = clamp_angle(_angle_x, xMinLimit, xMaxLimit);
		if (_b_use_y_limit)
		{
			_angle_y = clamp_angle(_angle_y, yMinLimit, yMaxLimit);
		}

		velocityX = Mathf.Lerp(velocityX, 0.0f, Time.deltaTime * _smooth_time);
		velocityY = Mathf.Lerp(velocityY, 0.0f, Time.deltaTime * _smooth_time);

		Quaternion rot = Quaternion.Euler(_angle_x, _angle_y, 0.0f);
		transform.rotation = rot;
		transform.position = _target.position + rot * new Vector3(0.0f, 0.0f, -_distance) + calc_shake();
	}

	private Vector3 calc_shake()
	{
		if (_t_shake <= 0.0f)
		{
			return Vector3.zero;
		}

		_t_shake_cur += Time.deltaTime;
		if (_t_shake_cur >= _t_shake)
		{
			reset_shake();
			return Vector3.zero;
		}

		// The offset shrinks to nothing over the shake time.
		float rate = 1.0f - (_t_shake_cur / _t_shake);
		return new Vector3(Random.Range(-1.0f, 1.0f) * _v_shake_amount.x,
			Random.Range(-1.0f, 1.0f) * _v_shake_amount.y,
			Random.Range(-1.0f, 1.0f) * _v_shake_amount.z) * rate;
	}

	private static float clamp_angle(float p_angle, float p_min, float p_max)
	{
		if (p_angle < -360.0f)
		{
			p_angle += 360.0f;
		}
		if (p_angle > 360.0f)
		{
			p_angle -= 360.0f;
		}
		return Mathf.Clamp(p_angle, p_min, p_max);
	}
}
