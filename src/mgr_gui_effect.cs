/*
 * Moves GameObjects in straight lines toward a target, one step per frame, and reports when each
 * arrives. StartMoveFromTo wraps a request in a move_unit, using the manager's own _mv_speed and
 * _mv_snapoffset, and queues it in _lst_mv_unit. Update advances every queued unit, collects the
 * finished ones in _lst_delete_mv_unit, then removes them. A unit may destroy its target and calls
 * its callback once on arrival. Awake publishes the instance as the static singleton.
 */
using UnityEngine;
using System.Collections.Generic;

public class mgr_gui_effect : MonoBehaviour {
    // --------------------------------------------------------------------
    // 변수
    // --------------------------------------------------------------------
    private static mgr_gui_effect m_singleton;
    // --------------
    // 이동값
    // --------------
    public float _mv_speed;

    /// <summary>
    /// Remaining distance at or below which a unit counts as arrived.
    /// </summary>
    public float _mv_snapoffset;

    public float _mv_refresh_time;

    /// <summary>
    /// Active movements advanced by Update each frame.
    /// </summary>
    public List <move_unit>     _lst_mv_unit =          new List<move_unit>();
    /// <summary>
    /// Staging list for finished units, emptied at the end of every Update.
    /// </summary>
    public List<move_unit>     _lst_delete_mv_unit =    new List<move_unit>();
    // ---------------------------------------------------------------------
    public delegate void on_req__callback(object[] p_parameters);

	public enum e_ui_effect_type
	{
		e_none = 0,
		e_move_fromto,
	};

	/// <summary>
	/// One movement: the target object, its path, its per-step speed and what to do on arrival.
	/// </summary>
	public class move_unit
	{
		public e_ui_effect_type _e_effect_type;
		
		public bool	_b_effectFinish;

        public GameObject _mv_target;
        public float _mv_speed;
        public float _mv_snapoffset;
        public Vector3 _mv_from_pos;
        public Vector3 _mv_to_pos;
        public Vector3 _mv_cur_pos;
        public Vector3 _mv_vector;
        public bool _b_mv_delete;
		public float _mv_delete_distance_radio;
		
		private on_req__callback _on_rep__callback;

		//-----------------------------------------------
		// 목표 타켓을 지정한다.
		//-----------------------------------------------
		public void set_move_unit(GameObject p_target, Vector3 p_fromPos, Vector3 p_toPos, float p_move_speed, float p_snap_dis, bool p_bDelete, float p_delete_dis_radio, on_req__callback p_callback )
		{
			_mv_target = p_target;
			_mv_from_pos = p_fromPos;
			_mv_to_pos = p_toPos;
			_mv_speed = p_move_speed;
			_mv_snapoffset = p_snap_dis;
			_b_mv_delete = p_bDelete;
			_mv_delete_distance_radio = p_delete_dis_radio;
			_on_rep__callback = p_callback;

			// The direction is normalised, so each step covers exactly _mv_speed units. When from
			// and to are equal the vector stays zero, and the first update snaps straight to the
			// target and finishes.
			_mv_vector = _mv_to_pos - _mv_from_pos;	
			_mv_vector.Normalize();
			_mv_cur_pos = _mv_from_pos;
		}

        //-----------------------------------------------
        //-----------------------------------------------
        public void UpdateMoveObj()
        {
            if (_mv_target == null)
            {
                return;
            }
			
			
            float fremain = Vector3.Distance(_mv_to_pos, _mv_cur_pos);
            // A step never overshoots: when the remaining distance is at most one step, the
            // position jumps to the target. With a move from (0,0,0) to (10,0,0) at speed 3, the
            // positions are 3, 6 and 9, then 10 on the fourth call. The step does not use frame
            // time, so speed is distance per call.
            _mv_cur_pos = (_mv_speed >= fremain) ? _mv_to_pos : _mv_cur_pos + (_mv_speed * _mv_vector);
            _mv_target.transform.position = _mv_cur_pos;
            float fdistance = Vector3.Distance(_mv_to_pos, _mv_cur_pos);
            // Arrival is checked after moving, so a unit already within the snap distance finishes
            // on that same call.
            if (fdistance <= _mv_snapoffset)
            {
                _mv_target.transform.position = _mv_to_pos;
                _b_effectFinish = true;

                if (_b_mv_delete == true)
                {
                    GameObject.DestroyObject(_mv_target);
                }
				
				if(_on_rep__callback != null) {
					object[] params_obj = new object[1];
						params_obj[0] = true;	 							
					_on_rep__callback(params_obj);
					
					// The callback is cleared after its one call, so it cannot fire twice.
					_on_rep__callback = null;
				}
			}
		}
    }    

    // --------------------------------------------------------------------
    // 프로퍼티
    // --------------------------------------------------------------------
    public static mgr_gui_effect singleton { get { return m_singleton; } }
    // --------------------------------------------------------------------
    // 함수
    // --------------------------------------------------------------------
    // Use this for initialization
    void Awake() {
        m_singleton = this;
    }

	void Start () {
	}
    // Update is called once per frame
    void Update()
    {
        // With no active movement there is nothing to do.
        if (_lst_mv_unit.Count == 0) { return; }

        // Iterating over an array copy lets callbacks start new movements during the loop without
        // changing the list being enumerated.
        foreach (move_unit _unit in _lst_mv_unit.ToArray())
        {
            _unit.UpdateMoveObj();
            if (_unit._b_effectFinish == true)
            {
                _lst_delete_mv_unit.Add(_unit);
            }
        }
        // Finished units are removed after the loop, not inside it, so the iteration is never
        // disturbed.
        foreach (move_unit _unit in _lst_delete_mv_unit)
        {
            _lst_mv_unit.Remove(_unit);
        }
        _lst_delete_mv_unit.Clear();
        return;
    }
    //-----------------------------------------------
    // 목표 타켓을 지정한다.
    //-----------------------------------------------
    public void StartMoveFromTo(GameObject p_target, Vector3 p_fromPos, Vector3 p_toPos, float p_move_speed, bool p_bDelete, float p_delete_dis_radio, on_req__callback p_callback)
    {
        move_unit _unit = new move_unit();
        _unit.set_move_unit(p_target, p_fromPos, p_toPos, _mv_speed, _mv_snapoffset, p_bDelete, p_delete_dis_radio, p_callback);
        _lst_mv_unit.Add(_unit);
        
        return;
    }
}
