/*
 * Forwards camera, state and movement requests from game code to the objects they act on, and
 * skips each call when its target is not assigned. The camera comes from the inspector, from
 * set_dh_camera, or from set_game_value, which copies mgr_loader's camera; set_follow, set_force
 * and set_top pass targets or views on to it. change_state goes to the _con_rule container and
 * calc_pos_for_keep_dist goes to the battle area.
 */
using UnityEngine;

public class mgr_rule : MonoBehaviour
{
    public dh_camera _dh_cam;
    public obj_battle_area _battle_area;

    public obj_container _con_rule;
    public obj_control _test_obj;
    public obj_container _test_con;

    public Transform _tf_next_pos;
    public Transform _tf_cur_pos;

    public obj_container _con_select;

    public mgr_rule()
    {
    }

    static public int compare_turn_idx(obj_control _a, obj_control _b)
    {        
        int i_ret = 0;

        return i_ret;
    }

	public void Awake()
	{
	}

    private void Start()
    {
        if (null != _dh_cam)
        {
            Debug.Log("dddddddddd");
        }
    }

    public void Update()
    {
    }

    public void set_game_value()
    {
        // mgr_loader's singleton must exist before this runs, since it is read without a null
        // check.
        _dh_cam  = mgr_loader.singleton._dh_cam;
    }

    public void set_dh_camera(dh_camera p_cam)
    {
        _dh_cam = p_cam;
    }

    public bool process_sel_tile()
    {
        return false;
    }

    public void create_dice_by_prefab(int p_index, query_p1_int p_query_dice, bool p_b_cam)
    {
        if (null == _dh_cam)
        {
            return;
        }
    }

    public void set_follow(obj_container p_target)
    {
        if (null == _dh_cam)
        {
            return;
        }

        _dh_cam.set_follow(p_target);
    }

    public void set_force(obj_container p_target)
    {
        if (null == _dh_cam)
        {
            return;
        }

        _dh_cam.set_force(p_target);
    }

    public void set_top()
    {
        if (null == _dh_cam)
        {
            return;
        }

        _dh_cam.set_top_view();
    }

    public void change_state(StateID p_id)
    {
        if (null == _con_rule)
        {
            return;
        }

        _con_rule.change_state(p_id);
    }

    public void reset_rule()
    {
    }

    /// <summary>
    /// With no battle area, the target position comes back unchanged.
    /// </summary>
    public Vector3 calc_pos_for_keep_dist(Vector3 p_v_tpos, Vector3 p_pos, float p_limit)
    {
        if (null == _battle_area)
        {
            return p_v_tpos;
        }
        return _battle_area.calc_pos_for_keep_dist(p_v_tpos, p_pos, p_limit);
    }

    /// <summary>
    /// Does nothing when no container is selected or when the selected one is using a skill.
    /// </summary>
    public void test_request_move(Vector3 p_v_target)
    {
        if (null != _con_select)
        {
            if (_con_select.is_use_skill() == true)
                return;

            _con_select.request_move_dt_by_path(null, null, p_v_target);
        }
    }
};
