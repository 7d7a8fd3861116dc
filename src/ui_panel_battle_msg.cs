/*
 * Shows the battle message panel (ready, win, lose or time out), holds it for a set time, then
 * closes it. When a "ready" message closes, it also sets up the stage start. `set_info` picks the
 * sprite, the hold time and `_result`. `start_panel` fades and scales the panel in. Its tween then
 * calls `start`, which arms the hold timer that `Update` runs down until it calls
 * `request_finish`. `finish` removes the background layer and fires `_query`. For result 0 it then
 * resets every living enemy, every friend and every member of the player's active team. It applies
 * their cooldowns and stage-begin buffs, moves on to the next stage and switches the orbit camera.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ui_panel_battle_msg : ui_panel_base {
	/// <summary>
	/// Kept as an inspector-visible reference.
	/// </summary>
	public obj_quest _quest;
	/// <summary>
	/// Callback fired from `finish` before the result-specific work, so it runs for every result
	/// code.
	/// </summary>
	public query_empty _query;

	public GameObject _bg_layer;
	public UILabel _lbl_title;

	public Vector3 _sel_scale = Vector3.one;
	public bool _b_init;
	public float _t_delay;

	/// <summary>
	/// Seconds the panel stays up after `start` before `Update` closes it; for example, the default
	/// 3.0 is about 180 frames at 60 fps, and result 0 cuts it to 0.1.
	/// </summary>
	public float _t_hold = 3.0f;
	/// <summary>
	/// Stored result code: 0 ready, 1 win, 2 lose. A time out (3) is stored as 2; -1 means
	/// `set_info` has not run.
	/// </summary>
	public int _result = -1;

    /// <summary>
    /// Set by `start`; while true, `Update` counts `_t_cur` toward `_t_hold`.
    /// </summary>
    public bool _exipre = false;
    public float _t_cur = 0.0f;
    /// <summary>
    /// Length in seconds of the open and close scale tweens.
    /// </summary>
    public float _duration = 0.5f;

    /// <summary>
    /// Inspector toggle that plays the panel once without a game event.
    /// </summary>
    public bool _test = false;
   
    public UISprite _spr_win;
    public UISprite _spr_lose;
    public UISprite _spr_time_out;
    public UISprite _spr_start;
    public UISprite _spr_bg;

    /// <summary>
    /// Marks that the loss came from a time out, since `_result` alone cannot tell the two apart.
    /// </summary>
    public bool _b_time_out = false;

    /// <summary>
    /// Reusable buffer, cleared and refilled for each group of characters in `finish`.
    /// </summary>
    public List<obj_container> _lst_con = new List<obj_container>();

	// Use this for initialization
	void Awake() {
	}

	void Start() {
	}
	
	// Update is called once per frame
	void Update() {
        // Cleared right after use so the panel opens only once per toggle.
        if (_test)
        {
            start_panel();
            _test = false;
        }

		if (false == _exipre) { return; }

        _t_cur += Time.deltaTime;
		// Once the hold time is reached, `_exipre` is cleared so `request_finish` fires a single
		// time.
		if (_t_hold <= _t_cur)
		{
			request_finish();
		
			_exipre = false;
		}
	}

    void OnDestroy()
    {
       
    }

	/// <summary>
	/// Call before `start_panel`, because both `start_panel` and `finish` branch on the `_result`
	/// stored here.
	/// </summary>
	public void set_info(int p_result) 
	{
		obj_control ctrl = mgr_obj.singleton.get_self_control();

		if (0 == p_result) { // 준비
            if (null != _spr_start)
            {
                _spr_start.enabled = false;
            }

            if (null != _spr_bg)
            {
                _spr_bg.enabled = false;
            }

			// The ready message only flashes briefly: 0.1 s hold and a 0.1 s tween.
			_t_hold = 0.1f;
            _duration = 0.1f;
            set_auto_skill();

            // Records the battle start time only if none is set yet, so later ready messages keep
            // the first one.
            if (DateTime.MinValue == mgr_quest.singleton._prev_data_for_result._start_time) { mgr_quest.singleton._prev_data_for_result._start_time = System.DateTime.Now; }
		}
		else if (1 == p_result) {
            if (null != _spr_win)
            {
                _spr_win.enabled = true;
            }
		}
		else if (2 == p_result) {
            if (null != _spr_lose)
            {
                _spr_lose.enabled = true;
            }
		}
        else if (3 == p_result)
        {
            if (null != _spr_time_out)
            {
                _spr_time_out.enabled = true;
            }

            _b_time_out = true;
            // Time out shows its own sprite but is then treated like a loss.
            p_result = 2;
        }

		_result = p_result;
	}

    public void set_auto_skill()
    {
    }

    /// <summary>
    /// Fades alpha to 0 and squashes the height to 0.01 over `_duration`; the scale tween then
    /// calls `finish` by name. If either tween is missing, it finishes at once.
    /// </summary>
    public override void end_panel()
    {
        if (m_tw_end_alpha == null)
        {
            finish();
            return;
        }

        if (m_tw_start_scale == null)
        {
            finish();
            return;
        }

        m_tw_end_alpha.from = 1f;
        m_tw_end_alpha.to = 0f;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;

        m_tw_start_scale.method = _tw_e_method;
        m_tw_start_scale.eventReceiver = gameObject;
        m_tw_start_scale.callWhenFinished = "finish";
        m_tw_start_scale.duration = _duration;
        m_tw_start_scale.from.x = 1f; m_tw_start_scale.from.y = 1f; m_tw_start_scale.from.z = 1f;
        m_tw_start_scale.to.x = 1f; m_tw_start_scale.to.y = 0.01f; m_tw_start_scale.to.z = 1f;
        m_tw_start_scale.ResetToBeginning();
        m_tw_start_scale.enabled = true;
    }

    public override void start_panel()
	{
        // A ready message shown while a stage is already current skips the animation and goes
        // straight to `finish`, so the stage-start setup still runs.
        if (0 == _result && 0 <= mgr_gui.singleton.get_cur_stage())
        {
            finish();
            return;
        }

        int depth = 20;
        mgr_gui.adjust_depth(gameObject, depth);
		// The dimming background is created at depth 19, one below the panel, and put on the
		// panel's layer. It starts fully transparent.
		_bg_layer = mgr_gui.singleton.create_ui_by_path ("res_ui_base/panel/panel_bg", e_ui_anchor._e_center);
		if (null != _bg_layer) {
            UIPanel panel = _bg_layer.GetComponent<UIPanel>();
            if (null != panel)
            {
                panel.alpha = 0f;
            }

			_bg_layer.layer = gameObject.layer;
			mgr_gui.adjust_depth(_bg_layer, depth - 1);
		}

        // Without tweens there is no finish callback to call `start`, so it is called directly.
        if (null == m_tw_end_alpha)
        {
            start();
            return;
        }

        if (null == m_tw_start_scale)
        {
            start();
            return;
        }

        m_tw_end_alpha.from = 0f;
        m_tw_end_alpha.to = 1f;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;

        m_tw_start_scale.method = _tw_s_method;
        m_tw_start_scale.eventReceiver = gameObject;
        m_tw_start_scale.callWhenFinished = "start";
        m_tw_start_scale.duration = _duration;
        // Grows from a thin sliver (0.1, 0.01, 0.1) to full size; when done, the tween calls
        // `start` on this object.
        m_tw_start_scale.from.x = 0.1f; m_tw_start_scale.from.y = 0.01f; m_tw_start_scale.from.z = 0.1f;
        m_tw_start_scale.to.x = 1f; m_tw_start_scale.to.y = 1f; m_tw_start_scale.to.z = 1f;
        m_tw_start_scale.ResetToBeginning();
        m_tw_start_scale.enabled = true;
    }

    public override void start()
	{
        // Starts the hold countdown.
        _exipre = true;
		base.start ();
	}


	public override void request_finish() {
		base.request_finish ();
	}

	public override void finish() {
		if (null != _bg_layer) {
			Destroy (_bg_layer);
			_bg_layer = null;
		}

		// Runs before the result check, so callers are notified whatever the message was.
		if (null != _query) {
			_query();
		}

		obj_quest quest = mgr_quest.singleton.get_active();

		// Only the ready message leads into the next stage; win and lose close without the reset
		// below.
		if (0 == _result) {
			obj_control ctrl = mgr_obj.singleton.get_self_control();
            
            mgr_blackboard.singleton._pd_lock_alpha.reset();

			mgr_input.singleton.set_main_eff_cam (true);
			
			if (null != ctrl) {
				ctrl.request_reset_material ();
			}


			obj_container obj = null;
			if (null != ctrl) { obj = ctrl.get_leader_active_team(); }
			_lst_con.Clear();
			// Living enemies are queried into the shared buffer.
			mgr_quest.singleton.get_char_no_dead_by_friendship (e_friendship._e_enemy, ref _lst_con);
			foreach (obj_container con in _lst_con) {
				if (null == con) { continue; }
                
                if (null != con._avatar)
                {
                    con._avatar.request_alpha_reest(0.1f, null);
                }

				con.end_pd_skill_info ();
                con.reset_material ();

                // Before the first selection, enemies also get act-begin buffs and the PvP or
                // stage cooldown. After it, they get only the stage cooldown.
                if (false == mgr_input.singleton.is_first_select())
                {
                    con.apply_buff_act_begin();

                    if (mgr_utill_ref.is_pvp_contents())
                    {
                        con.apply_additive_cool();
                    }
                    else
                    {
                        con.apply_additive_stage_cool();
                    }
                }
                else
                {
                    con.apply_additive_stage_cool();
                }

				con.apply_buff_stage_begin ();
				
				// For enemies, forced cooldown follows the global skill-cooldown flag alone,
				// unlike friends and own team, which also require the first-select flag to be
				// false.
				if (mgr_obj.singleton._b_skill_cool_time) {
					con.set_force_cool (true);
				}

				// quest buff
				if (null != quest) {
					info_quest info = quest.get_info_quest();
					
					for (int i = 0; i < info._lst_target.Count; ++i) {
						// The target's `_caster_cid` is overwritten on the shared quest info for
						// each character, so it names the current character when the buff is
						// added. After the loops it holds the last character processed.
						info._lst_target [i]._caster_cid = con.get_cid ();
						
						// Enemies take only quest targets aimed at ENEMY.
						if (ZENVOVIA.e_target.ENEMY == info._lst_target [i]._e_target) {
							con.add_buff_target_by_quest(info._lst_target [i], ZENVOVIA.e_buff_push.STAGE_BEGIN);
						}
					}			
				}
			}

			_lst_con.Clear();
			mgr_quest.singleton.get_char_no_dead_by_friendship (e_friendship._e_friend, ref _lst_con);
			foreach (obj_container con in _lst_con) {
				if (null == con) { continue; }
                
                if (null != con._avatar)
                {
                    con._avatar.request_alpha_reest(0.1f, null);
                }

				con.end_pd_skill_info ();
				con.reset_material ();

                // Friends (and own team below) use additive cooldown plus act-begin buffs before
                // the first selection, and stage cooldown after it.
                if (false == mgr_input.singleton.is_first_select())
                {
                    con.apply_additive_cool();
                    con.apply_buff_act_begin();
                }
                else
                {
                    con.apply_additive_stage_cool();
                }

				con.apply_buff_stage_begin ();
				
				if (false == mgr_input.singleton.is_first_select() &&  mgr_obj.singleton._b_skill_cool_time) {
					con.set_force_cool (true);
				}

				// quest buff
				if (null != quest) {
					info_quest info = quest.get_info_quest();
					
					for (int i = 0; i < info._lst_target.Count; ++i) {
						info._lst_target [i]._caster_cid = con.get_cid ();
						
						// Friends and own team take only quest targets aimed at PARTY.
						if (ZENVOVIA.e_target.PARTY == info._lst_target [i]._e_target) {
							con.add_buff_target_by_quest(info._lst_target [i], ZENVOVIA.e_buff_push.STAGE_BEGIN);
						}
					}
				}
			}

			_lst_con.Clear ();
			// The player's own active team members are handled with the same rules as friends.
			obj_avatar_team team = (null != ctrl) ? ctrl.get_active_avatar_team () : null;
			if (null != team) {
				team.get_team_members_no_dead (ref _lst_con);
				
				foreach (obj_container con in _lst_con) {
					if (null == con) { continue; }
                    
                    if (null != con._avatar)
                    {
                        con._avatar.request_alpha_reest(0.1f, null);
                    }

					con.end_pd_skill_info ();
					con.reset_material ();

                    if (false == mgr_input.singleton.is_first_select())
                    {
                        con.apply_additive_cool();
                        con.apply_buff_act_begin();
                    }
                    else
                    {
                        con.apply_additive_stage_cool();
                    }
                    
                    con.apply_buff_stage_begin ();

					if (false == mgr_input.singleton.is_first_select() && mgr_obj.singleton._b_skill_cool_time) {
						con.set_force_cool (true);
					}

					// quest buff
					if (null != quest) {
						info_quest info = quest.get_info_quest();

						for (int i = 0; i < info._lst_target.Count; ++i) {
							info._lst_target [i]._caster_cid = con.get_cid ();

							if (ZENVOVIA.e_target.PARTY == info._lst_target [i]._e_target) {
								con.add_buff_target_by_quest(info._lst_target [i], ZENVOVIA.e_buff_push.STAGE_BEGIN);
							}
						}
					}
				}
			}

			// This block runs only until the first selection flag is set here, so it activates the
			// skill team and the skill UI once.
			if (false == mgr_input.singleton.is_first_select()) {
				if (null != ctrl) {
                    ctrl.request_set_skill_actve_team();
                    mgr_gui.singleton.request_set_act_skill();
				}

				mgr_input.singleton.set_first_select(true);
			}
            // Advances the stage no matter which branch ran above.
            mgr_gui.singleton.request_next_stage();

            dh_camera dh_cam = mgr_loader.singleton._dh_cam;
            if (null != dh_cam)
            {
                db_scene db_sce = mgr_loader.singleton._db_scene;
                if (null != db_sce)
                {
                    // Looks up the camera info for the loader's current switch index and points
                    // the orbit camera at its position and target.
                    int idx = mgr_loader.singleton._dh_cam.get_idx_switch_cam();
                    pd_look_game_point loop = db_sce.get_camera_info(idx);
                    if (null != loop)
                    {
                        dh_cam.switch_orbit_cam_min_max(loop.gameObject.transform, loop._tf_target.transform);
                    
                    }
                }
            }
            
		}

		// Always reached, for every result code.
		base.finish ();
	}

}
