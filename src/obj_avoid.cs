/*
 * Steers a character around nearby characters by bending the direction it asks its mover to take.
 * Trigger callbacks collect other characters, and walls separately, into lists while they overlap
 * this object's trigger. A coroutine, started on enable and stopped on disable, sums a push-away
 * vector from each listed character ahead of the owner and within range. It blends that push with
 * the direction to the move target and sends the result through _con_owner._move.request_avoid.
 * When the push points almost straight against the goal, a fixed sideways turn is used instead and
 * held for _t_hold seconds. set_active toggles the GameObject, which starts and stops the loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class obj_avoid : MonoBehaviour {

    public obj_container _con_owner = null;

    /// <summary>
    /// Characters currently inside the trigger; add_target keeps duplicates out and OnDisable
    /// empties the list.
    /// </summary>
    public List<obj_container> _lst_target = new List<obj_container>();

	public Transform _tf_owner = null;

    public bool _b_active = false;

    public bool _b_avoid = false;

	/// <summary>
	/// Seconds between steering passes, read at the top of each pass; at 0 each pass waits about
	/// one frame.
	/// </summary>
	public float _f_wait = 0.0f;

    /// <summary>
    /// Time since the head-on hold began, advanced by one frame's deltaTime per pass and compared
    /// with _t_hold.
    /// </summary>
    public float _t_cur = 0.0f;
    public float _t_expire = 0.5f;

	public float _t_cur_wall = 0.0f;

	/// <summary>
	/// Sum of push vectors for the current pass, reset to zero before the targets are scanned.
	/// </summary>
	public Vector3 _result_dir = Vector3.zero;

    public Vector3 _desti_dir = Vector3.zero;

    /// <summary>
    /// Last avoidance direction sent, reused when avoidance is switched off so the mover keeps the
    /// last steered heading.
    /// </summary>
    public Vector3 _v_old_dir = Vector3.zero;

    /// <summary>
    /// Raised when a head-on turn is chosen; while set, avoidance stays requested for up to _t_hold
    /// seconds even after the push is gone.
    /// </summary>
    public bool _check = false;
    public float _t_hold = 0.4f;

    public bool _b_hold_wall = false;

    public float _t_hold_wall = 1.5f;

    public float DEGREE = 57.29578f;

	// 감지하는 범위
	public float MAX_DISTANCE = 3.5f;
	// 회피 각도
	public float MAX_ANGLE = 10.0f;
	// 타겟끼리 이격되어 있을 것을 생각해서 계수로 보정합니다.
	public float COLLIDE_DISTANCE_FACTOR = 0.5f;
	// 계산 값 -> 회피 벡터로 변경시 계수
	public float MAGNITUDE_FACTOR = 3.77f;
	// 회피 벡터 최대 크기
	public float MAX_MAGNITUDE = 3.05f;
	// 최대 무시 범위
	public float MAX_IG_ANGLE = 90.0f;
	// 회피를 못하고 진행 방향과 정 반대로 둘이 마주칠 경우
	public float MAX_OPPOSITE = 160.0f;
	// 그 때에 회피할 각도
    public float OPPOSITE_ANGLE = 60.0f;

	/// <summary>
	/// Wall objects overlapping the trigger, tracked by the trigger callbacks apart from the
	/// character targets.
	/// </summary>
	public List<GameObject> _lst_wall = new List<GameObject>();

    // Use this for initialization
    void Start () {
		// Caches the owner's transform; OnEnable runs before Start, so the coroutine's first pass
		// skips the scan because _tf_owner is still null.
		if (null != _con_owner) {
			_tf_owner = _con_owner.transform;
		}
	}

    private void OnEnable()
    {
        // Started by name so that OnDisable can stop it with the same string; each enable starts a
        // new loop.
        StartCoroutine("coroutine_update");
    }
    private void OnDisable()
    {
        _lst_target.Clear();
		_lst_wall.Clear();
		if(null != _con_owner) {
			// Restores the mover's normal turning speed when avoidance is turned off.
			_con_owner._move.speed_rotation = _con_owner._move._speed_normal;
		}
        StopCoroutine("coroutine_update");
    }

    public void add_target(obj_container p_target)
    {
        // Linear search, so a character that enters twice is listed only once.
        obj_container con = _lst_target.Find(o => o == p_target);
        if (null == con)
        {
            _lst_target.Add(p_target);
        }
    }

    public void remove_target(obj_container p_target) { _lst_target.Remove(p_target); }
    public void clear_all_target() { _lst_target.Clear(); }
    /// <summary>
    /// Resets all avoidance and hold state and seeds both stored directions with the mover's
    /// current next direction. It then sends a non-avoid request before toggling the GameObject,
    /// whose OnEnable or OnDisable starts or stops the loop.
    /// </summary>
    public void set_active(bool p_b_val)
    {
        _b_active = p_b_val;
        _b_avoid = false;
        _check = false;
        _t_cur = 0.0f;
		_t_cur_wall = 0.0f;
		_b_hold_wall = false;
        if (null != _con_owner) {
            _result_dir = _con_owner._move._dir_next;
            _v_old_dir = _result_dir;
            _con_owner._move.request_avoid(_b_avoid, _result_dir);
        }
        this.gameObject.SetActive(p_b_val);
    }

	IEnumerator coroutine_update()
	{
        while (true) {
            if (_check)
            {
                _t_cur += Time.deltaTime;
                // When the hold expires while avoiding and the owner is not in ai_control_moving,
                // the last heading is sent as a non-avoid request, and the loop yields one frame
                // before the next scan.
                if (_t_cur > _t_hold)
                {
                    _t_cur = 0.0f;
                    _check = false;
                    if (_b_avoid && _con_owner.get_cur_ai_state_id() != StateID.ai_control_moving)
                    {
                        _con_owner._move.request_avoid(false, _v_old_dir);
                        yield return 0;
                    }
                }
            }
			// The wait length is captured now, so a change made during the pass only affects the
			// following wait.
			float _z_t_temp = _f_wait;
			if( null != _tf_owner) {
				// 일단 결국 가야할 목표 
				_desti_dir = _con_owner._move._v_target - _tf_owner.position;
				// Flattened so steering and angle tests happen on the ground plane; its length is
				// still the distance to the target.
				_desti_dir.y = 0.0f;

				// 진행 방향과 회피서 계산한 방향은 배경물에 대한 처리를 따로 하기 때문에 초기화
				_result_dir = Vector3.zero;
				_b_avoid = false;

                // Outside ai_control_moving, the character returned by get_target is skipped, so
                // only other characters push the owner away.
                bool b = true;
                if( null != _con_owner && _con_owner.get_cur_ai_state_id() == StateID.ai_control_moving) {
                    b = false;
                }
				foreach (obj_container con in _lst_target) {
					if( null != con ) {
                        if (b && con == _con_owner.get_target())
                        {
                            continue;
                        }
                        call_update(con.get_tf(), _con_owner._move._v_target);
					}
				}
			}

			// 회피 진행 할 때는 추가한다.
			if (_con_owner) {
				if ( _b_avoid ) {
					// Angle in degrees between where the owner wants to go and the summed push; at
					// MAX_OPPOSITE (160) or more, the push nearly cancels the goal.
					float _f_temp = Vector3.Angle (_desti_dir, _result_dir);

                    if (_f_temp >= MAX_OPPOSITE)
					{
						// Adding the goal and normalizing only serves to find which side the blend
						// leans to; the vector is replaced just below.
						_result_dir += _desti_dir;
						_result_dir.Normalize ();

                        // In Unity's left-handed frame, a negative cross y means the blend lies
                        // left of the goal, and the -OPPOSITE_ANGLE yaw turns the goal that way;
                        // otherwise it turns right. With the defaults the goal swings 60 degrees
                        // and keeps its length rather than unit length.
                        if (Vector3.Cross (_desti_dir, _result_dir).y < 0 ) {
							_result_dir = Quaternion.Euler(0, -OPPOSITE_ANGLE, 0) * _desti_dir;
						} else {
							_result_dir = Quaternion.Euler(0, +OPPOSITE_ANGLE, 0) * _desti_dir;
						}

                        // The hold starts only once, so repeated head-on passes do not keep
                        // restarting the timer.
                        if (!_check)
                        {
                            _check = true;
                            _t_cur = 0.0f;
                        }
					} else {
                        // Normal case: push plus unit goal, renormalized. Example: push (-1,0,0)
                        // with goal (0,0,1) gives about (-0.71,0,0.71), a 45-degree veer.
                        _result_dir += _desti_dir.normalized;
                        _result_dir.Normalize();
                    }
                    _v_old_dir = _result_dir;
					_con_owner._move.request_avoid (_b_avoid, _result_dir);
					Vector3 _v_temp = _con_owner.get_tf ().position + _result_dir * 5.0f;
					Debug.DrawLine (_con_owner.get_tf ().position, _v_temp, new Color(1.0f, 0.0f, 0.0f));
				} else if(_check) {
					// No push this pass but the hold is active: avoidance stays requested,
					// pointing straight at the goal.
					Vector3 _v_temp = _con_owner.get_tf().position + _desti_dir * 5.0f;
					Debug.DrawLine(_con_owner.get_tf().position, _v_temp, new Color(0.0f, 0.0f, 1.0f));
					_con_owner._move.request_avoid(true, _desti_dir);
				}
                else
                {
                    // Neither avoiding nor holding: avoidance is switched off, passing the last
                    // heading.
                    _con_owner._move.request_avoid(false, _v_old_dir);
				}
			}
			yield return new WaitForSeconds(_z_t_temp);
		}
	}

	/// <summary>
	/// Adds one character's push to _result_dir and marks the pass as avoiding. Characters more
	/// than MAX_IG_ANGLE (90) off the goal direction, or farther than MAX_DISTANCE (3.5), add
	/// nothing.
	/// </summary>
	public void call_update( Transform p_tf_other, Vector3 p_v_destination) {
        Vector3 _v_temp = Vector3.zero;

        Vector3 _v_position = _tf_owner.position;
        Vector3 _v_other_position = p_tf_other.position;

        // Points from the other character to the owner, so adding it pushes the owner away.
        _v_temp = _v_position - _v_other_position;

        float _f_distance = _v_temp.magnitude;

        // 각도 체크
        float _f_radian = Vector3.Angle(_desti_dir, -_v_temp);
		// -_v_temp points toward the other character, so this tests how far off the path ahead it
		// lies; the value is in degrees.
		if(_f_radian > MAX_IG_ANGLE) {
            return;
        }
        // 위치 체크
        if(_f_distance > MAX_DISTANCE) {
            return;
        }

        _v_temp.Normalize();

        // Strength falls to zero at MAX_DISTANCE: (1/d - 1/3.5) * 3.77, capped at 3.05. At d=1
        // that is about 2.69; at d=0.5 it would be 6.46 and is capped; at d=3.5 it is 0. At d=0
        // the infinity is capped and scales a zero-length vector.
        float _f_magnitude = 1.0f / _f_distance;
		_f_magnitude -= 1.0f / MAX_DISTANCE;
		_f_magnitude *= MAGNITUDE_FACTOR;
		_f_magnitude = Mathf.Min(_f_magnitude, MAX_MAGNITUDE);
		_v_temp *= _f_magnitude;
		
        _result_dir += _v_temp;

        _b_avoid = true;
	}

	private void OnTriggerEnter( Collider other) {
        // Layer indices are looked up on every call; walls are recorded and return before any
        // character checks.
        int _layer_char = LayerMask.NameToLayer("layer_char");
        int _layer_enemy = LayerMask.NameToLayer("layer_enemy");
		int _layer_wall = LayerMask.NameToLayer("layer_wall");
		if(other.gameObject.layer == _layer_wall) {
			if(!_lst_wall.Contains(other.gameObject)) {
				_lst_wall.Add(other.gameObject);
			}
			return;
		}
        if (other.gameObject.layer != _layer_char &&
            other.gameObject.layer != _layer_enemy)
        {
            return;
        }
        if (null == _con_owner)
        {
            return;
        }
        // Only objects carrying an obj_container, other than the owner itself, become targets.
        obj_container con = other.gameObject.GetComponent<obj_container>();
        if (null == con)
        {
            return;
        }
        if ( _con_owner == con ) {
            return;
        }

		add_target (con);
    }
    private void OnTriggerExit(Collider other)
    {
        int _layer_char = LayerMask.NameToLayer("layer_char");
        int _layer_enemy = LayerMask.NameToLayer("layer_enemy");
		int _layer_wall = LayerMask.NameToLayer("layer_wall");
		
		// Exit drops walls, and drops any char or enemy container without the owner check;
		// removing an absent entry does nothing.
		if(other.gameObject.layer == _layer_wall) {
			_lst_wall.Remove(other.gameObject);
			return;
		}
		if (other.gameObject.layer != _layer_char &&
			other.gameObject.layer != _layer_enemy)
		{
			return;
		}
		
        obj_container con = other.gameObject.GetComponent<obj_container>();
        if (null == con)
        {
            return;
        }
        
        remove_target(con);
    }

}
