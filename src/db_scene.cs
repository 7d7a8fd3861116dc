using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Descriptor on the root object of a game scene (found by mgr_loader under the scene's name): its
/// cameras and camera points, battle areas, spawn and team position groups, sieges, the objects to
/// render, and the arrow battle's positions and arrow UI. It also runs the scene-level camera
/// moves (entry production, skill camera, boss view) and the map's darkening during skill effects.
/// </summary>
public class db_scene : MonoBehaviour
{
	//-- cameras
	public Camera					_ar_camera				= null;		// camera of the arrow battle
	public Transform				_tf_boss_camera			= null;		// where _ar_camera looks at a hit boss
	public List<Camera>				_lst_camera				= new List<Camera>();
	public List<pd_look_game_point>	_lst_camera_info		= new List<pd_look_game_point>();
	public List<pd_look_game_point>	_lst_skill_cam_info		= new List<pd_look_game_point>();
	public List<obj_pd_skill>		_lst_cam_prod			= new List<obj_pd_skill>();		// entry productions

	public bool						_b_skill_cam			= false;
	public obj_container			_con_req_skill_cam		= null;

	//-- positions
	public List<obj_battle_area>	_lst_battle_area		= new List<obj_battle_area>();
	public List<db_pos_spawn>		_lst_spawn				= new List<db_pos_spawn>();		// by spawn group
	public List<db_pos_spawn>		_lst_team_pos			= new List<db_pos_spawn>();		// by team group
	public List<db_pos_spawn>		_lst_pos_set_skill		= new List<db_pos_spawn>();		// by scene: caster, target, center
	public int						_act_scene_idx			= 0;
	public Transform				_tf_gachar_pos			= null;
	public List<int>				_lst_hero_pos_inx		= new List<int>();				// team slot -> hero position
	public List<int>				_lst_left_hero_inx		= new List<int>();				// team slot -> position, attacking left
	public List<int>				_lst_right_hero_inx		= new List<int>();				// team slot -> position, attacking right
	public bool						_lock_view_slot			= false;

	//-- objects
	public GameObject				_main_char				= null;
	public List<GameObject>			_lst_render_obj			= new List<GameObject>();
	public List<obj_siege>			_lst_siege				= new List<obj_siege>();
	public obj_siege				_siege_target			= null;

	//-- arrow battle
	public Transform				_tf_hero_position		= null;
	public Transform				_tf_friend_pos_01		= null;
	public List<Transform>			_list_tf_enermy_respawn_pos			= new List<Transform>();
	public List<Transform>			_list_tf_left_enermy_respawn_pos	= new List<Transform>();
	public List<Transform>			_list_tf_boss_respawn_pos			= new List<Transform>();
	public List<GameObject>			_lst_Arrow_ui			= new List<GameObject>();

	private List<HasMaterialObj>	_lst_has_material		= new List<HasMaterialObj>();
	private bool					_b_using_temp_material	= false;

	//------------------------------------------------------------ cameras

	public Camera get_camera(int p_idx)
	{
		return get_at(_lst_camera, p_idx);
	}

	public pd_look_game_point get_camera_info(int p_idx)
	{
		return get_at(_lst_camera_info, p_idx);
	}

	public pd_look_game_point get_skill_cam_info(int p_idx)
	{
		return get_at(_lst_skill_cam_info, p_idx);
	}

	/// <summary>
	/// Puts the camera back on orbit around the current camera point (after the player let go of
	/// the camera).
	/// </summary>
	public void switch_camera_info()
	{
		dh_camera dh_cam = mgr_loader.singleton._dh_cam;
		if (null == dh_cam)
		{
			return;
		}
		pd_look_game_point point = get_camera_info(dh_cam.get_idx_switch_cam());
		if (null == point)
		{
			return;
		}
		dh_cam.switch_orbit_cam_min_max(point.gameObject.transform, point._tf_target);
	}

	/// <summary>
	/// Plays entry production p_idx on the production camera; return_cam_prod ends it.
	/// </summary>
	public void request_cam_prod(int p_idx)
	{
		dh_camera dh_cam = mgr_loader.singleton._dh_cam;
		obj_pd_skill pd = get_at(_lst_cam_prod, p_idx);
		if (null == dh_cam || null == dh_cam._prod_skill_cam || null == pd)
		{
			return;
		}
		dh_cam.save_info_prod_skill();
		dh_cam._b_prod_skill = true;
		dh_cam._prod_skill_cam.build_pd_skill(pd);
		dh_cam._prod_skill_cam.set_callback(return_cam_prod);
		dh_cam._prod_skill_cam.request_begin(1.0f);
	}

	/// <summary>
	/// Stops an entry production and snaps the camera back to the view saved before it.
	/// </summary>
	public void return_cam_prod()
	{
		dh_camera dh_cam = mgr_loader.singleton._dh_cam;
		if (null == dh_cam || false == dh_cam._b_prod_skill)
		{
			return;
		}
		if (null != dh_cam._prod_skill_cam)
		{
			dh_cam._prod_skill_cam.clear();
		}
		dh_cam._b_prod_skill = false;
		dh_cam.force_switch_save_info(null);
	}

	/// <summary>
	/// Ends the skill camera started for p_con (state_ai_use_skill): the view glides back and the
	/// orbit camera is free again. A request from another unit is ignored.
	/// </summary>
	public void request_finish_skill_cam(obj_container p_con)
	{
		if (false == _b_skill_cam || p_con != _con_req_skill_cam)
		{
			return;
		}
		_b_skill_cam = false;
		_con_req_skill_cam = null;

		dh_camera dh_cam = mgr_loader.singleton._dh_cam;
		if (null == dh_cam)
		{
			return;
		}
		if (null != dh_cam._prod_skill_cam)
		{
			dh_cam._prod_skill_cam.clear();
		}
		dh_cam._b_prod_skill = false;
		dh_cam.switch_save_info(null);
		if (null != dh_cam._orbit_cam)
		{
			dh_cam._orbit_cam._b_block = false;
		}
	}

	/// <summary>
	/// Turns the arrow battle camera to the boss view.
	/// </summary>
	public void set_camera_for_BOSS()
	{
		if (null == _ar_camera || null == _tf_boss_camera)
		{
			return;
		}
		_ar_camera.transform.position = _tf_boss_camera.position;
		_ar_camera.transform.rotation = _tf_boss_camera.rotation;
	}

	//------------------------------------------------------------ positions

	public obj_battle_area get_battle_area(int p_idx)
	{
		return get_at(_lst_battle_area, p_idx);
	}

	public Transform get_spawn_pos(int p_group, int p_idx)
	{
		return get_pos(_lst_spawn, p_group, p_idx);
	}

	public Transform get_team_pos(int p_group, int p_idx)
	{
		return get_pos(_lst_team_pos, p_group, p_idx);
	}

	/// <summary>
	/// p_idx 0 is the caster's place, 1 the target's, 2 the center, for scene p_scene_idx.
	/// </summary>
	public Transform get_pos_set_skill(int p_scene_idx, int p_idx)
	{
		return get_pos(_lst_pos_set_skill, p_scene_idx, p_idx);
	}

	public Transform get_gachar_pos()
	{
		return _tf_gachar_pos;
	}

	/// <summary>
	/// The hero position bound to a team slot, or -1 when none is.
	/// </summary>
	public int get_hero_pos_inx(int p_slot)
	{
		if (p_slot < 0 || p_slot >= _lst_hero_pos_inx.Count)
		{
			return -1;
		}
		return _lst_hero_pos_inx[p_slot];
	}

	public void set_hero_pos_inx(int p_slot, int p_pos_inx)
	{
		if (p_slot < 0)
		{
			return;
		}
		while (_lst_hero_pos_inx.Count <= p_slot)
		{
			_lst_hero_pos_inx.Add(-1);
		}
		_lst_hero_pos_inx[p_slot] = p_pos_inx;
	}

	/// <summary>
	/// The position of a team slot when attacking left; the slot itself when the scene lists none.
	/// </summary>
	public int get_lefthero_inx(int p_slot)
	{
		if (p_slot < 0 || p_slot >= _lst_left_hero_inx.Count)
		{
			return p_slot;
		}
		return _lst_left_hero_inx[p_slot];
	}

	public int get_righthero_inx(int p_slot)
	{
		if (p_slot < 0 || p_slot >= _lst_right_hero_inx.Count)
		{
			return p_slot;
		}
		return _lst_right_hero_inx[p_slot];
	}

	//------------------------------------------------------------ objects

	public void set_active_render_obj(bool p_val)
	{
		foreach (GameObject obj in _lst_render_obj)
		{
			if (null != obj)
			{
				obj.SetActive(p_val);
			}
		}
	}

	public void remove_obj_from_siege(obj_container p_con)
	{
		foreach (obj_siege siege in _lst_siege)
		{
			if (null != siege)
			{
				siege.remove_target(p_con);
			}
		}
		if (null != _siege_target)
		{
			_siege_target.remove_target(p_con);
		}
	}

	public void request_reset_siege()
	{
		foreach (obj_siege siege in _lst_siege)
		{
			if (null != siege)
			{
				siege.request_reset();
			}
		}
		if (null != _siege_target)
		{
			_siege_target.request_reset();
		}
	}

	//------------------------------------------------------------ map material

	public bool is_using_temp_material()
	{
		return _b_using_temp_material;
	}

	/// <summary>
	/// Swaps the materials of the render objects for clones of p_material; nothing happens while a
	/// swap is already on, or when there is nothing to swap.
	/// </summary>
	public void set_temp_material(Material p_material)
	{
		if (_b_using_temp_material)
		{
			return;
		}
		HasMaterialObj.get_has_material_obj_list(ref _lst_render_obj, ref _lst_has_material);
		foreach (HasMaterialObj has_material in _lst_has_material)
		{
			has_material.set_temp_material__map(p_material);
		}
		_b_using_temp_material = (0 < _lst_has_material.Count);
	}

	public void set_temp_material_blending_value(float p_blending_value)
	{
		foreach (HasMaterialObj has_material in _lst_has_material)
		{
			has_material.set_temp_material_blending_value(p_blending_value);
		}
	}

	public void rollback_material_to_orig()
	{
		foreach (HasMaterialObj has_material in _lst_has_material)
		{
			has_material.roll_back_to_orig_material();
		}
		_lst_has_material.Clear();
		_b_using_temp_material = false;
	}

	//------------------------------------------------------------

	private static T get_at<T>(List<T> p_lst, int p_idx) where T : class
	{
		if (p_idx < 0 || p_idx >= p_lst.Count)
		{
			return null;
		}
		return p_lst[p_idx];
	}

	private static Transform get_pos(List<db_pos_spawn> p_lst, int p_group, int p_idx)
	{
		db_pos_spawn group = get_at(p_lst, p_group);
		if (null == group)
		{
			return null;
		}
		return get_at(group._lst_tf, p_idx);
	}
}
