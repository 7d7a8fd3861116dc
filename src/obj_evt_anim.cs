/*
 * Turns named animation events on an avatar into gameplay actions: skill hit triggers, start
 * effects, sounds, camera zoom and shake, weapon and material changes, and skill time-scale fades.
 * The private event_ handlers take the single int, float or string argument that Unity animation
 * events pass, and nothing in this class calls them. Most handlers first re-read the owning
 * container from _avatar into _con_owner and return if either is missing. The time-scale and
 * release handlers instead use whatever _con_owner an earlier handler left. Skill placement
 * follows one pattern: pick an attach object and a flattened facing toward the target from the
 * skill's start position, then spawn either parented to that object or at its world position.
 */
using UnityEngine;
using System;
using System.Collections;

public class obj_evt_anim : MonoBehaviour
{
    /// <summary>
    /// Owner container, overwritten from _avatar.get_container() at the start of most handlers, so
    /// it reflects the last handler that refreshed it; the fade and release handlers read it
    /// without refreshing.
    /// </summary>
    public obj_container _con_owner;
    /// <summary>
    /// Avatar whose animation, dummies and shadow the handlers use; it is the source of _con_owner,
    /// and most handlers return at once when it is null.
    /// </summary>
    public obj_avatar _avatar;

    /// <summary>
    /// Spawns the applied skill's trigger at the hit frame. It checks timing, places the trigger on
    /// an attach object chosen by skill type and start position, copies buff targets, sets
    /// basic-attack damage division, then starts motion. p_dummy is a weapon dummy slot for HAND
    /// starts and a bone index for AVA_BONE starts.
    /// </summary>
    private void event_enter_hit(int p_dummy)
    {
        if (null == _avatar)
            return;

        _con_owner = _avatar.get_container();
        if (null == _con_owner)
            return;

        // Cleared before the skill, timing and death checks, so the flag is released even when no
        // trigger gets created.
        _con_owner._b_ignore_btn = false;

        char_skill p_char_skill = _con_owner.get_apply_skill ();
        if(null == p_char_skill)
            return;
        
        // Non-basic skills fire only once their action clip, whose number comes from get_ani(1),
        // has played at least 0.3 seconds (AnimationState.time is in seconds); an earlier event or
        // a missing clip creates nothing.
        if(p_char_skill.get_skill_equip() != ZENVOVIA.e_skill_equip.BASE)
        {
            int _n_action = p_char_skill._info.get_ani (1);
            AnimationClip clip = _avatar._anim.get_ani_clip (e_anim._e_action, _n_action);
            if(null == clip)
                return;
            AnimationState state = _avatar._anim._animation[clip.name];

            if(state.time < 0.3f)
                return;
        }

        if(_con_owner.is_dead ())
            return;

        // The blackboard entry for the skill is cleared before the trigger is created, so a failed
        // create below still leaves it cleared.
        mgr_blackboard.singleton.clear_skill (p_char_skill);

        trigger_skill _temp_trigger_skill = _con_owner.create_trigger_by_apply_skill ();
        if (null == _temp_trigger_skill)
            return;

        // Defaults: attach to the owner and face its forward. Branches that find no weapon, trail
        // dummy or target keep these.
        GameObject _attach = _con_owner.gameObject;
        Vector3 _direction = Vector3.zero;
        _direction = _attach.transform.forward;
        // OFFENSIVE skills pick the attach point from the start position and, when there is a
        // target, face it on the horizontal plane.
        if (p_char_skill.get_skill_type () == ZENVOVIA.e_skill_type.OFFENSIVE) {
            if (p_char_skill.get_skill_start () == ZENVOVIA.e_skill_start.HAND) {
                // HAND uses the weapon in dummy slot p_dummy; with no weapon the owner stays the
                // attach point.
                obj_item _wpn = _con_owner.get_dummy_item (p_dummy);
                if (null != _wpn) {
                    // trt 이펙트에서 z를 캐스팅 하므로 pivot을 가진 obj_attach 연결 시킨다.
                    if (null != _wpn._attach) {
                        GameObject pivot = _wpn.get_dummy(0);
                        if (null != pivot)
                        _attach = pivot;
                        else
                        _attach = _wpn._attach;
                    } else {
                        _attach = _wpn.gameObject;
                    }
                }

                if (_con_owner.get_target () != null) {
                    // Target minus owner with y zeroed, then normalized: an owner at (0,0,0) and a
                    // target at (3,5,4) give (3,0,4), then (0.6,0,0.8).
                    _direction = _con_owner.get_target ().get_tf ().position - _con_owner.get_pos ();
                    _direction.y = 0f;
                    _direction.Normalize ();
                }
            } else if (p_char_skill.get_skill_start () == ZENVOVIA.e_skill_start.AVA_MID) {
                _attach = _con_owner.get_beaten ().gameObject;
                if (_con_owner.get_target () != null) {
                    _direction = _con_owner.get_target ().get_tf ().position - _con_owner.get_pos ();
                    _direction.y = 0f;
                    _direction.Normalize ();
                }
            } else if (p_char_skill.get_skill_start () == ZENVOVIA.e_skill_start.AVA_TOP) {
                _attach = _con_owner.get_tf_ava_top ().gameObject;
                if (_con_owner.get_target () != null) {
                    _direction = _con_owner.get_target ().get_tf ().position - _con_owner.get_pos ();
                    _direction.y = 0f;
                    _direction.Normalize ();
                }
            } else if (p_char_skill.get_skill_start () == ZENVOVIA.e_skill_start.AVA_BONE) {
                _attach = _con_owner.get_bone (p_dummy);
                if (_con_owner.get_target () != null) {
                    _direction = _con_owner.get_target ().get_tf ().position - _con_owner.get_pos ();
                    _direction.y = 0f;
                    _direction.Normalize ();
                }
            } else if (p_char_skill.get_skill_start () == ZENVOVIA.e_skill_start.AVA_BOT) {
            } else if (p_char_skill.get_skill_start () == ZENVOVIA.e_skill_start.TRAIL_R) {
                // Trail dummy 0 here and 1 in the TRAIL_L branch; when the dummy is absent the
                // owner stays the attach point.
                GameObject target_bone = _avatar.get_trail_dummy (0);
                if (null != target_bone)
                _attach = target_bone;

                if (_con_owner.get_target () != null) {
                    _direction = _con_owner.get_target ().get_tf ().position - _con_owner.get_pos ();
                    _direction.y = 0f;
                    _direction.Normalize ();
                }
            } else if (p_char_skill.get_skill_start () == ZENVOVIA.e_skill_start.TRAIL_L) {
                GameObject target_bone = _avatar.get_trail_dummy (1);
                if (null != target_bone)
                _attach = target_bone;

                if (_con_owner.get_target () != null) {
                    _direction = _con_owner.get_target ().get_tf ().position - _con_owner.get_pos ();
                    _direction.y = 0f;
                    _direction.Normalize ();
                }
            }
        } else if (p_char_skill.get_skill_type () == ZENVOVIA.e_skill_type.TARGET) {
            // TARGET skills attach to the target itself and face it; with no target they stay on
            // the owner, facing its forward.
            if (_con_owner.get_target () != null) {
                _attach = _con_owner.get_target ().gameObject;

                _direction = _attach.transform.position - _con_owner.get_pos ();
                _direction.y = 0f;
                _direction.Normalize ();
            }
        } else if(p_char_skill.get_skill_type () == ZENVOVIA.e_skill_type.PARTY) {
            // PARTY, DEAD, ALLENEMY and POINTER skills attach to the target but keep the owner's
            // forward as their direction.
            if (_con_owner.get_target () != null) {
                _attach = _con_owner.get_target ().gameObject;
            }
        } else if(p_char_skill.get_skill_type () == ZENVOVIA.e_skill_type.DEAD) {
            if (_con_owner.get_target () != null) {
                _attach = _con_owner.get_target ().gameObject;
            }
        } else if(p_char_skill.get_skill_type () == ZENVOVIA.e_skill_type.ALLENEMY) {
            if (_con_owner.get_target () != null) {
                _attach = _con_owner.get_target ().gameObject;
            }
        } else if(p_char_skill.get_skill_type () == ZENVOVIA.e_skill_type.POINTER) {
            if (_con_owner.get_target () != null) {
                _attach = _con_owner.get_target ().gameObject;
            }
        } else {
            // Any other skill type stays on the owner.
            _attach = _con_owner.gameObject;
        }

        // calc_pos reads the trigger's current position as an offset from the chosen attach
        // object.
        calc_pos (_temp_trigger_skill.gameObject, _attach, p_char_skill, _direction);

        // Buff targets come from the container's saved trigger skill and are copied onto the new
        // trigger after it is placed.
        _con_owner.get_save_trigger_skill ().copy_buff_target (_temp_trigger_skill);

        // 평타일 경우 공격속도가 적용된 dmg_count를 전달
        info_avatar _skill_info_avatar = _con_owner.get_info_avatar ();
        // Basic attacks only (equip BASE). A nonzero _idx_rnd selects the second attack's count.
        // For example, info_attack01_cnt 3 sets _f_divide_dmg to 3.0. A count of 0 leaves division
        // off.
        if(null != _skill_info_avatar && null != p_char_skill  && p_char_skill.get_skill_equip() == ZENVOVIA.e_skill_equip.BASE) {
            if (_con_owner._avatar._anim._idx_rnd > 0) {
                if (_skill_info_avatar.info_attack02_cnt > 0) {
                    _temp_trigger_skill._b_divide_dmg = true;
                    _temp_trigger_skill._f_divide_dmg = (float)_skill_info_avatar.info_attack02_cnt;
                }
            } else {
                if (_skill_info_avatar.info_attack01_cnt > 0) {
                    _temp_trigger_skill._b_divide_dmg = true;
                    _temp_trigger_skill._f_divide_dmg = (float)_skill_info_avatar.info_attack01_cnt;
                }
            }
        }
            
        obj_container _target = _con_owner.get_target ();
        // Speeds at or below 0.001 count as stationary, so the trigger stays where calc_pos put
        // it. Otherwise it homes on the target's hit position through request_move_dt. With no
        // target, it flies straight along the owner's forward with _b_arc_ball off.
        if (_temp_trigger_skill._f_speed > 0.001f) {
            if( null != _target) {
                _temp_trigger_skill.request_move_dt( _target.get_pos_beaten(), _temp_trigger_skill._f_speed);
            }
            else {
                Vector3 dir = _con_owner.get_tf().forward;
                _temp_trigger_skill._b_arc_ball = false;
                _temp_trigger_skill.request_projectile(dir, _temp_trigger_skill._f_speed);
            }
        }
    }


	/// <summary>
	/// Starts a production zoom, one at a time: it returns while the blackboard production lock is
	/// held and otherwise takes the lock for this owner. The camera then saves its state, stores
	/// callback_zoom as _query_zoom, zooms by p_val and follows the owner.
	/// </summary>
	private void event_zoom_in( float p_val)
	{
		if( null == _avatar) {
			return ;
		}
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}
        if( null == mgr_blackboard.singleton) {
            return ;
        }

        production_lock _prod_lock = mgr_blackboard.singleton._prod_lock;
        if( _prod_lock.is_lock()) {
            return ;
        }
		// The lock is taken before the camera is touched; unlock_production, reached through
		// callback_zoom, releases it.
		_prod_lock.lock_production (_con_owner);

		dh_camera _dh_camera = mgr_loader.singleton._dh_cam;
		if(null != _dh_camera) {
			_dh_camera.save_info();
			_dh_camera._query_zoom = this.callback_zoom;
			_dh_camera.request_zoom( p_val);
			_dh_camera.set_follow( _con_owner);
		}
	}

    /// <summary>
    /// Stored as the camera's _query_zoom by event_zoom_in. With p_zoom_in true and the production
    /// lock still held, it asks the camera to switch back to its saved state through
    /// force_switch_save_info, passing unlock_production as the follow-up. A false argument or a
    /// released lock does nothing.
    /// </summary>
    public void callback_zoom( bool p_zoom_in)
    {
        if( !p_zoom_in) {
            return ;
        }
		if( null == _avatar) {
			return ;
		}
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}
        if( null == mgr_blackboard.singleton) {
            return ;
        }

        production_lock _prod_lock = mgr_blackboard.singleton._prod_lock;
        if( !_prod_lock.is_lock()) {
            return ;
        }

		dh_camera _dh_camera = mgr_loader.singleton._dh_cam;
		if(null != _dh_camera) {
			_dh_camera.force_switch_save_info( this.unlock_production);
		}
    }

    /// <summary>
    /// Final step of the zoom chain: releases the production lock taken by event_zoom_in, for the
    /// owner re-read from _avatar.
    /// </summary>
    public void unlock_production()
    {
		if( null == _avatar) {
			return ;
		}
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}
        if( null == mgr_blackboard.singleton) {
            return ;
        }

        production_lock _prod_lock = mgr_blackboard.singleton._prod_lock;
        _prod_lock.unlock_production( _con_owner);
    }

    /// <summary>
    /// Unlike event_zoom_in, this touches neither the production lock nor the saved camera state;
    /// it re-targets the follow before zooming by p_val.
    /// </summary>
    private void event_zoom_out( float p_val)
	{
		if( null == _avatar) {
			return ;
		}
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}

        mgr_loader.singleton._dh_cam.set_follow( _con_owner);
        mgr_loader.singleton._dh_cam.request_zoom( p_val);
	}

    /// <summary>
    /// Loads effect p_res at the owner's position, scale and rotation, with null as the last
    /// argument, where the trail handlers pass the bone they attach to.
    /// </summary>
    private void event_effect( int p_res)
    {
		if( null == _avatar) {
			return ;
		}
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}
		
        mgr_obj.singleton.load_async_res (e_res_type._effect, p_res, _con_owner.transform.localScale, _con_owner.get_pos (), _con_owner.get_tf().rotation, null);
    }

    /// <summary>
    /// Paired with event_cast_end; the two set set_skill_cast on the owner to true and false.
    /// </summary>
    private void event_cast_start()
    {
		if( null == _avatar) {
			return ;
		}
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}
        _con_owner.set_skill_cast( true);
    }

    private void event_cast_end()
    {
		if( null == _avatar) {
			return ;
		}
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}
        _con_owner.set_skill_cast( false);
	}

    /// <summary>
    /// Spawns p_res at the owner's top transform with the owner's scale and rotation. The applied
    /// skill is fetched only so that nothing spawns when no skill is active.
    /// </summary>
    private void event_effect_top( int p_res)
    {
		if( null == _avatar) {
			return ;
		}
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}
		char_skill p_char_skill = _con_owner.get_apply_skill ();
        if(null == p_char_skill)
            return;
		
		GameObject _attach = _con_owner.gameObject;
		Vector3 _size = _con_owner.transform.localScale;
		_attach = _con_owner.get_tf_ava_top().gameObject;
		
        mgr_obj.singleton.load_async_res (e_res_type._effect, p_res, _size, _attach.transform.position, _con_owner.get_tf().rotation, null);
    }

    /// <summary>
    /// Same as event_effect_top, but at the position of the owner's beaten transform.
    /// </summary>
    private void event_effect_middle( int p_res)
    {
		if( null == _avatar) {
			return ;
		}
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}
		char_skill p_char_skill = _con_owner.get_apply_skill ();
        if(null == p_char_skill)
            return;

		GameObject _attach = _con_owner.gameObject;
		Vector3 _size = _con_owner.transform.localScale;
		_attach = _con_owner.get_beaten().gameObject;
		
        mgr_obj.singleton.load_async_res (e_res_type._effect, p_res, _size, _attach.transform.position, _con_owner.get_tf().rotation, null);
    }

    private void event_effect_bottom( int p_res)
    {
    }

    private void event_effect_wp_0( int p_res)
    {
    }

    private void event_effect_wp_1( int p_res)
    {
    }

    /// <summary>
    /// Shakes the camera with the camera's own _v_amount and _t_vib. It returns in the test scene.
    /// For the collection and avatar-information panels it shakes dh_camera directly and returns;
    /// otherwise it shakes the orbit camera.
    /// </summary>
    private void event_vibration( float p_time)
    {
        if (null != mgr_gui.singleton._pl_test) {
            return;
        }
            
        ui_panel_info p_panel = mgr_blackboard.singleton._save_pl_info;
        if(null != p_panel) {
            if (p_panel._e_type == ui_panel_info.e_type._collection || p_panel._e_type == ui_panel_info.e_type._avatar_information) {
                // 테스트씬에서 컬렉션에서 진동도는 자동적으로 무시된다.
                // GUI상에서 진동은 별도의 CO_shake를 가지고 구현되고 있다. 

                // 문제가 뭐냐면 컬렉션에서 아바타업그레이드가 완료되고 아바타 층수 변경시 이벤트 진동이 
                // list_toggle_contents에서 호출되는데 CO_shake에 의해 아이콘의 위치가 어긋나게 된다. 
                // 그래서 별도의 카메라 진동으로 조정해 준다. 

                if (null != mgr_loader.singleton._dh_cam)
                    mgr_loader.singleton._dh_cam.request_shake(mgr_loader.singleton._dh_cam._v_amount, mgr_loader.singleton._dh_cam._t_vib);

                return;
            }
        }

        if (null != mgr_loader.singleton._dh_cam)
            mgr_loader.singleton._dh_cam._orbit_cam.request_shake (mgr_loader.singleton._dh_cam._v_amount, mgr_loader.singleton._dh_cam._t_vib);
    }

    /// <summary>
    /// Places a skill object relative to p_target, treating the skill's current world position as
    /// an offset. With get_effectattach() above 0 the object becomes a child of p_target; assigning
    /// parent keeps world pose, so the saved position, rotation and scale are written back as local
    /// values. Otherwise it stays unparented, turns to face p_dir and moves to
    /// p_target.TransformPoint of the offset. For example, offset (0,1,0) on an unrotated,
    /// unit-scale target at (2,0,0) gives (2,1,0).
    /// </summary>
    private void calc_pos(GameObject p_skill, GameObject p_target, char_skill p_char_skill, Vector3 p_dir)
    {
		Transform tf_target = p_target.transform;
		Transform tf_skill = p_skill.transform;

        if(p_char_skill.get_effectattach() > 0)
		{
			Vector3 pos  = tf_skill.position;
			Vector3 size = tf_skill.localScale;
			Quaternion rota = tf_skill.localRotation;

			tf_skill.parent        = p_target.transform;
			tf_skill.localPosition = pos;
			tf_skill.localRotation = rota;
			tf_skill.localScale    = size;
		}
		else
		{
			// Quaternion.LookRotation of a zero vector gives no usable facing, so a zero direction
			// leaves the rotation unchanged.
			if( !Mathf.Approximately( p_dir.magnitude, 0f)) {
				tf_skill.rotation      = Quaternion.LookRotation( p_dir);
            }
			tf_skill.position      = tf_target.TransformPoint( tf_skill.position);
        }
    }

    /// <summary>
    /// Spawns the applied skill's start effect at the point named by get_skill_start_effpos(). HAND
    /// uses the item in slot p_dummy and its pivot dummy. HAND_R and HAND_L use items 0 and 1 and
    /// attach to _wpn._attach without a pivot. AVA_FOOT faces the foot dummy's own forward.
    /// </summary>
    private void event_skill_start_effect(int p_dummy)
    {
		if( null == _avatar) {
			return ;
		}
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}

		char_skill p_char_skill = _con_owner.get_apply_skill ();
        if(null == p_char_skill)
            return;
		
		// Defaults to the owner and its forward; positions whose lookup finds nothing keep them.
		GameObject _attach = _con_owner.gameObject;
		Vector3 _direction = Vector3.zero;
		_direction = _attach.transform.forward;
		Vector3 _size = _con_owner.transform.localScale;

        if(p_char_skill.get_skill_start_effpos () == ZENVOVIA.e_skill_start.HAND)
        {
			obj_item _wpn = _con_owner.get_dummy_item( p_dummy);
			if (null != _wpn) {
				// trt 이펙트에서 z를 캐스팅 하므로 pivot을 가진 obj_attach 연결 시킨다.
				if (null != _wpn._attach) {
					GameObject pivot = _wpn.get_dummy (0);
					if (null != pivot)
						_attach = pivot;
						else
						_attach = _wpn._attach;
				} else {
					_attach = _wpn.gameObject;
				}
			}
			if (_con_owner.get_target () != null) {
                _direction = _con_owner.get_target().get_tf().position - _con_owner.get_pos();
                _direction.y = 0f;
                _direction.Normalize();
			}
		}
		else if (p_char_skill.get_skill_start_effpos () == ZENVOVIA.e_skill_start.HAND_R)
		{
			UnityEngine.Debug.Log(string.Format("------------------> ZENVOVIA.e_skill_start.HAND_R {0}", p_char_skill.get_skill_id()));
			obj_item _wpn = _con_owner.get_dummy_item(0);
			if (null != _wpn)
			{
				if (null != _wpn._attach)
				{
					_attach = _wpn._attach;
				}
				else
				{
					_attach = _wpn.gameObject;
				}
			}
			if (_con_owner.get_target() != null)
			{
				_direction = _con_owner.get_target().get_tf().position - _con_owner.get_pos();
				_direction.y = 0f;
				_direction.Normalize();
			}
		}
		else if (p_char_skill.get_skill_start_effpos () == ZENVOVIA.e_skill_start.HAND_L)
		{
			UnityEngine.Debug.Log(string.Format("------------------> ZENVOVIA.e_skill_start.HAND_L {0}", p_char_skill.get_skill_id()));
			obj_item _wpn = _con_owner.get_dummy_item(1);
			if (null != _wpn)
			{
				if (null != _wpn._attach)
				{
					_attach = _wpn._attach;
				}
				else
				{
					_attach = _wpn.gameObject;
				}
			}
			if (_con_owner.get_target() != null)
			{
				_direction = _con_owner.get_target().get_tf().position - _con_owner.get_pos();
				_direction.y = 0f;
				_direction.Normalize();
			}
		}
		else if (p_char_skill.get_skill_start_effpos () == ZENVOVIA.e_skill_start.AVA_BOT)
		{
		}
		else if (p_char_skill.get_skill_start_effpos () == ZENVOVIA.e_skill_start.AVA_MID)
		{
			_attach = _con_owner.get_beaten().gameObject;
			if (_con_owner.get_target () != null) {
                _direction = _con_owner.get_target().get_tf().position - _con_owner.get_pos();
                _direction.y = 0f;
                _direction.Normalize();
			}
		}
		else if (p_char_skill.get_skill_start_effpos () == ZENVOVIA.e_skill_start.AVA_TOP)
		{
			_attach = _con_owner.get_tf_ava_top().gameObject;
			if (_con_owner.get_target () != null) {
                _direction = _con_owner.get_target().get_tf().position - _con_owner.get_pos();
                _direction.y = 0f;
                _direction.Normalize();
			}
		}
		else if (p_char_skill.get_skill_start_effpos () == ZENVOVIA.e_skill_start.TARGET)
		{
			if (_con_owner.get_target () != null) {
				_attach = _con_owner.get_target().gameObject;

				_direction = _attach.transform.position - _con_owner.get_pos();
				_direction.y = 0f;
				_direction.Normalize();
			}
        }
        else if(p_char_skill.get_skill_start_effpos () == ZENVOVIA.e_skill_start.AVA_FOOT)
        {
            GameObject foot_dummy = _avatar.get_foot_dummy ();
            if( null != foot_dummy) {
                _attach = foot_dummy;
                _direction = _attach.transform.forward;
            }
        }

        // Attached effects are parented to _attach at zero local offset; unattached ones are
        // placed at _attach's world position.
        if (p_char_skill.get_effectattach() > 0)
        {
			p_char_skill.create_eff_start (_attach, _size, Vector3.zero, Quaternion.LookRotation (_direction));
        }
        else
        {
            // 월드의 회전축이 0,0,0일 경우 발생하는 에러 회피
            if(Mathf.Approximately(_direction.magnitude, 0f))
            {
                // A direction is zero when the target sits straight above or below the owner:
                // (0,h,0) loses its y, and Normalize leaves the zero vector, so the attach
                // object's forward is used instead.
                _direction = _attach.transform.forward;
            }
            p_char_skill.create_eff_start (null, _size, _attach.transform.position, Quaternion.LookRotation (_direction));
        }
	}

    /// <summary>
    /// Variant of event_skill_start_effect driven by a string of two integers joined by '|'. The
    /// first is the weapon dummy slot for HAND, and the second selects an entry from get_strat_eff,
    /// whose _pos and _id decide placement and effect. For example 1|2 uses dummy item 1 and entry
    /// 2; any tokens after the second are ignored. The work runs inside a profiler sample.
    /// </summary>
    private void event_skill_start_effect_idx( string p_info)
    {
        UnityEngine.Profiling.Profiler.BeginSample("event_skill_start_effect_idx");

        if (null == _avatar) {
            UnityEngine.Profiling.Profiler.EndSample();
            return ;
        }
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
            UnityEngine.Profiling.Profiler.EndSample();
            return ;
		}

		char_skill p_char_skill = _con_owner.get_apply_skill ();
        if(null == p_char_skill) {
            UnityEngine.Profiling.Profiler.EndSample();
            return;
        }

        string[] _split = p_info.Split('|');
        // Fewer than two fields, a non-integer field or a negative entry index ends the call, and
        // the profiler sample is closed.
        if(_split.Length < 2) {
            UnityEngine.Profiling.Profiler.EndSample();
            return;
        }

        int _p_char_skill_idx = 0;
        int _p_skill_start = -1;

        string token = _split[0];
        if( !Int32.TryParse( token, out _p_skill_start)) {
            UnityEngine.Profiling.Profiler.EndSample();
            return ;
        }

        token = _split[1];
        if( !Int32.TryParse( token, out _p_char_skill_idx)) {
            UnityEngine.Profiling.Profiler.EndSample();
            return ;
        }

        if(_p_char_skill_idx < 0) {
            UnityEngine.Profiling.Profiler.EndSample();
            return ;
        }

        skill_pos_id _skill_pos_id = p_char_skill.get_strat_eff(_p_char_skill_idx);
        if(null == _skill_pos_id) {
            UnityEngine.Profiling.Profiler.EndSample();
            return ;
        }
		
		GameObject _attach = _con_owner.gameObject;
		Vector3 _direction = Vector3.zero;
		_direction = _attach.transform.forward;
		Vector3 _size = _con_owner.transform.localScale;

        // These branches mirror event_skill_start_effect, except that HAND takes its dummy slot
        // from the first field of p_info.
        if(_skill_pos_id._pos == ZENVOVIA.e_skill_start.HAND)
        {
			obj_item _wpn = _con_owner.get_dummy_item( _p_skill_start);
			if (null != _wpn) {
				// trt 이펙트에서 z를 캐스팅 하므로 pivot을 가진 obj_attach 연결 시킨다.
				if (null != _wpn._attach) {
					GameObject pivot = _wpn.get_dummy (0);
					if (null != pivot)
						_attach = pivot;
						else
						_attach = _wpn._attach;
				} else {
					_attach = _wpn.gameObject;
				}
			}
			if (_con_owner.get_target () != null) {
                _direction = _con_owner.get_target().get_tf().position - _con_owner.get_pos();
                _direction.y = 0f;
                _direction.Normalize();
			}
		}
		else if (_skill_pos_id._pos == ZENVOVIA.e_skill_start.HAND_R)
		{
			UnityEngine.Debug.Log(string.Format("------------------> ZENVOVIA.e_skill_start.HAND_R {0}", p_char_skill.get_skill_id()));
			obj_item _wpn = _con_owner.get_dummy_item(0);
			if (null != _wpn)
			{
				if (null != _wpn._attach)
				{
					_attach = _wpn._attach;
				}
				else
				{
					_attach = _wpn.gameObject;
				}
			}
			if (_con_owner.get_target() != null)
			{
				_direction = _con_owner.get_target().get_tf().position - _con_owner.get_pos();
				_direction.y = 0f;
				_direction.Normalize();
			}
		}
		else if (_skill_pos_id._pos == ZENVOVIA.e_skill_start.HAND_L)
		{
			UnityEngine.Debug.Log(string.Format("------------------> ZENVOVIA.e_skill_start.HAND_L {0}", p_char_skill.get_skill_id()));
			obj_item _wpn = _con_owner.get_dummy_item(1);
			if (null != _wpn)
			{
				if (null != _wpn._attach)
				{
					_attach = _wpn._attach;
				}
				else
				{
					_attach = _wpn.gameObject;
				}
			}
			if (_con_owner.get_target() != null)
			{
				_direction = _con_owner.get_target().get_tf().position - _con_owner.get_pos();
				_direction.y = 0f;
				_direction.Normalize();
			}
		}
		else if (_skill_pos_id._pos == ZENVOVIA.e_skill_start.AVA_BOT)
		{
		}
		else if (_skill_pos_id._pos == ZENVOVIA.e_skill_start.AVA_MID)
		{
			_attach = _con_owner.get_beaten().gameObject;
			if (_con_owner.get_target () != null) {
                _direction = _con_owner.get_target().get_tf().position - _con_owner.get_pos();
                _direction.y = 0f;
                _direction.Normalize();
			}
		}
		else if (_skill_pos_id._pos == ZENVOVIA.e_skill_start.AVA_TOP)
		{
			_attach = _con_owner.get_tf_ava_top().gameObject;
			if (_con_owner.get_target () != null) {
                _direction = _con_owner.get_target().get_tf().position - _con_owner.get_pos();
                _direction.y = 0f;
                _direction.Normalize();
			}
		}
		else if (_skill_pos_id._pos == ZENVOVIA.e_skill_start.TARGET)
		{
			if (_con_owner.get_target () != null) {
				_attach = _con_owner.get_target().gameObject;

				_direction = _attach.transform.position - _con_owner.get_pos();
				_direction.y = 0f;
				_direction.Normalize();
			}
        }
        else if (_skill_pos_id._pos == ZENVOVIA.e_skill_start.AVA_FOOT)
        {
            GameObject foot_dummy = _avatar.get_foot_dummy ();
            if( null != foot_dummy) {
                _attach = foot_dummy;
                _direction = _attach.transform.forward;
            }
        }
        else if(_skill_pos_id._pos == ZENVOVIA.e_skill_start.TRAIL_R)
        {
            // Trail positions bypass create_eff_start_by_idx. Effect _id, when positive, is loaded
            // with trail dummy 0 (1 for TRAIL_L) as the last argument, at zero offset, identity
            // rotation and unit scale, and the handler returns.
            GameObject target_bone = _avatar.get_trail_dummy(0);
            if (null == target_bone)
                return;
            
            if (_skill_pos_id._id <= 0)
            {
                return;
            }
            mgr_obj.singleton.load_async_res(e_res_type._effect, _skill_pos_id._id, Vector3.one, Vector3.zero, Quaternion.identity, target_bone);
            return;
        }
        else if(_skill_pos_id._pos == ZENVOVIA.e_skill_start.TRAIL_L)
        {
            GameObject target_bone = _avatar.get_trail_dummy(1);
            if (null == target_bone)
                return;

            if (_skill_pos_id._id <= 0)
            {
                return;
            }
            mgr_obj.singleton.load_async_res(e_res_type._effect, _skill_pos_id._id, Vector3.one, Vector3.zero, Quaternion.identity, target_bone);
            return;
        }

        // Same attached-or-world choice as event_skill_start_effect, with the entry index passed
        // through.
        if (p_char_skill.get_effectattach() > 0)
        {
			p_char_skill.create_eff_start_by_idx (_p_char_skill_idx, _attach, _size, Vector3.zero, Quaternion.LookRotation (_direction));
        }
        else
        {
            // 월드의 회전축이 0,0,0일 경우 발생하는 에러 회피
            if(Mathf.Approximately(_direction.magnitude, 0f))
            {
                _direction = _attach.transform.forward;
            }
            p_char_skill.create_eff_start_by_idx (_p_char_skill_idx, null, _size, _attach.transform.position, Quaternion.LookRotation (_direction));
        }

        UnityEngine.Profiling.Profiler.EndSample();
    }

    private void event_skill_start_sound()
    {
		if( null == _avatar) {
			return ;
		}
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}

		char_skill p_char_skill = _con_owner.get_apply_skill ();
        if(null == p_char_skill)
            return;

        mgr_sound.singleton.play_sfx( p_char_skill.get_start_sd());
    }

    /// <summary>
    /// Start effect on owner bone p_bone, followed by the skill's start sound. The facing toward
    /// the target keeps its vertical part, unlike the other handlers, so the effect can tilt up or
    /// down.
    /// </summary>
    private void event_skill_start_effect_bone(int p_bone)
    {
		if( null == _avatar) {
			return ;
		}
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}
		char_skill p_char_skill = _con_owner.get_apply_skill ();
        if(null == p_char_skill)
            return;

        // A missing bone skips both the effect and the sound.
        GameObject bone = _con_owner.get_bone (p_bone);
        if (null == bone)
        {
			return;
        }
        GameObject _attach = _con_owner.gameObject;
		Vector3 _direction = Vector3.zero;
		_direction = _attach.transform.forward;
		Vector3 _size = _con_owner.transform.localScale;
		_attach = bone;
		if (_con_owner.get_target () != null) {
			_direction = _con_owner.get_target ().get_tf ().position - _con_owner.get_pos ();
			_direction.Normalize ();
		}

        if (p_char_skill.get_effectattach() > 0)
        {
			p_char_skill.create_eff_start (_attach, _size, Vector3.zero, Quaternion.LookRotation (_direction));
        }
        else
        {
            // 월드의 회전축이 0,0,0일 경우 발생하는 에러 회피
            if(Mathf.Approximately(_direction.magnitude, 0f))
            {
                _direction = _attach.transform.forward;
            }
            p_char_skill.create_eff_start (null, _size, _attach.transform.position, Quaternion.LookRotation (_direction));
        }
        mgr_sound.singleton.play_sfx( p_char_skill.get_start_sd());
    }

    private void event_sound( int p_res)
    {
        if (mgr_sound.singleton == null)
            return;
        
        mgr_sound.singleton.play_sfx(p_res);
    }

    private void event_sound_by_string( string p_res)
    { UnityEngine.Profiling.Profiler.BeginSample("event_sound_by_string");
        if (mgr_sound.singleton == null) {
            UnityEngine.Profiling.Profiler.EndSample();
            return;
        }
        // Sounds are looked up by path: hit becomes Sound/hit. An id of 0 or less means no match,
        // and nothing plays.
        string combine = "Sound/" + p_res;
        int p_sound_id = table_resource.singleton.find_sound_id(combine);
        if (p_sound_id <= 0) {
            UnityEngine.Profiling.Profiler.EndSample();
            return;
        }
        mgr_sound.singleton.play_sfx(p_sound_id);
        UnityEngine.Profiling.Profiler.EndSample();
    }

    private void event_weapon_hide( int p_val)
    {
		if( null == _avatar) {
			return ;
		}
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}

        // A value of 1 turns the weapon dummy on; any other value, including 0, turns it off.
        if( p_val == 1) {
            _con_owner.set_active_weapon_dummy( true);
        }
        else {
            _con_owner.set_active_weapon_dummy( false);
        } 
    }

    /// <summary>
    /// Loops p_clip at speed 1 on the item in dummy slot 0. The dm_1 handler does the same for slot
    /// 1, and the stop handlers end the named clip.
    /// </summary>
    private void event_dm_0_play_ani( string p_clip)
    {
		if( null == _avatar) {
			return ;
		}
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}


        obj_item weapon = _con_owner.get_dummy_item (0);
        if (null == weapon) 
            return;

        weapon.play_ani (p_clip, WrapMode.Loop, 1f);
    }

    private void event_dm_1_play_ani( string p_clip)
    {
		if( null == _avatar) {
			return ;
		}
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}

        obj_item weapon = _con_owner.get_dummy_item (1);
        if (null == weapon) 
            return;

        weapon.play_ani (p_clip, WrapMode.Loop, 1f);
    }

    private void event_dm_0_stop_ani( string p_clip)
    {
		if( null == _avatar) {
			return ;
		}
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}

        obj_item weapon = _con_owner.get_dummy_item (0);
        if (null == weapon) 
            return;

        weapon.stop_ani ( p_clip);
    }

    private void event_dm_1_stop_ani( string p_clip)
    {
		if( null == _avatar) {
			return ;
		}
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}

        obj_item weapon = _con_owner.get_dummy_item (1);
        if (null == weapon) 
            return;

        weapon.stop_ani ( p_clip);
    }

    /// <summary>
    /// Acts only in the test scene, where mgr_gui has a _pl_test panel.
    /// </summary>
    private void evet_test_effect(int p_dummy_index)
    {
        if( null == mgr_gui.singleton)
            return;

        if( null == mgr_gui.singleton._pl_test)
            return;
        mgr_gui.singleton._pl_test.create_effect ( p_dummy_index);
    }

    /// <summary>
    /// Coroutine that the fade handlers start when no mgr_skill_scene_effect exists; it sets
    /// p_avatar's animation speed through set_current_ani_speed.
    /// </summary>
    private IEnumerator blending_time_scale(obj_avatar p_avatar, float p_orig_time_scale, float p_dst_time_scale, float p_duration)
    {
        float _z_blending_start_time = Time.time;
        while(Time.time < _z_blending_start_time + p_duration)
        {
            float _z_time_scale_blending_elapsed_time = (Time.time - _z_blending_start_time);
            float _z_ratio = _z_time_scale_blending_elapsed_time / p_duration;
            _z_ratio = Mathf.Min(_z_ratio, 1f);
            _z_ratio = 1f;
            float _z_current_speed = p_orig_time_scale - (p_orig_time_scale - p_dst_time_scale) * _z_ratio;
            p_avatar.set_current_ani_speed(_z_current_speed);

            if(1f <= _z_ratio)
                break;
            
            yield return null;
        }
    }

    /// <summary>
    /// When mgr_skill_scene_effect exists, the fade runs there only while
    /// Constant.OnWorking._scene_skill_effect is set, keyed by the cached _con_owner. Without it,
    /// the test manager's blend duration drives blending_time_scale from speed 1 to p_time_scale.
    /// </summary>
    private void event_skill__fade_in_time_scale(float p_time_scale)
    {
        if( null != mgr_skill_scene_effect.singleton) {
            
            if(Constant.OnWorking._scene_skill_effect) {

                mgr_skill_scene_effect.singleton.fade_in_time_scale_by_caster(_con_owner, p_time_scale);
            }
        } else {

            float _z_time_scale_blending_duration = mgr_skill_scene_effect_test.singleton._time_scale_blending_duration;
            StartCoroutine(blending_time_scale(_avatar, 1f, p_time_scale, _z_time_scale_blending_duration));
        }
    }

    /// <summary>
    /// Reverse of the fade-in: in the test path it goes from the avatar's current animation speed
    /// back to 1.
    /// </summary>
    private void event_skill__fade_out_time_scale()
    {
        if( null != mgr_skill_scene_effect.singleton) {
            
            if(Constant.OnWorking._scene_skill_effect) {

                mgr_skill_scene_effect.singleton.fade_out_time_scale_by_caster(_con_owner);
            }
        } else {

            float _z_time_scale_blending_duration = mgr_skill_scene_effect_test.singleton._time_scale_blending_duration;
            
            float _z_orig_time_scale = _avatar.get_current_ani_speed();
            StartCoroutine(blending_time_scale(_avatar, _z_orig_time_scale, 1f, _z_time_scale_blending_duration));
        }
    }

    /// <summary>
    /// Removes this caster's scene-effect elements using the cached _con_owner, so an earlier
    /// handler must have set it.
    /// </summary>
    private void event_skill__release()
    {
        if( null == mgr_skill_scene_effect.singleton) {
            return;
        }
        mgr_skill_scene_effect.singleton.remove_skill_scene_effect_element_by_caster(_con_owner);
    }

    private void event_skill_camera(int p_val)
    {
    }

    /// <summary>
    /// In the test scene, p_val above 0 switches to the avatar's _dm_camera and disables the test
    /// main camera, and 0 or less does the reverse; either way it returns without touching the
    /// container. Elsewhere the owner's set_dm_camera takes the same on/off choice.
    /// </summary>
    private void event_skill_camera_legacy(int p_val)
    {
		if( null == _avatar) {
			return ;
		}

        if(null != mgr_gui.singleton && null != mgr_gui.singleton._pl_test) {
            if( null !=  _avatar._dm_camera) {
				if (p_val > 0) {
                    _avatar._dm_camera.gameObject.SetActive( true);
                    _avatar._dm_camera.enabled = true;
                    if(null != mgr_gui.singleton._pl_test._main_cam) {
                        mgr_gui.singleton._pl_test._main_cam.enabled = false;
                    }
				}
				else {
                    _avatar._dm_camera.gameObject.SetActive( false);
                    _avatar._dm_camera.enabled = false;
                    if(null != mgr_gui.singleton._pl_test._main_cam) {
                        mgr_gui.singleton._pl_test._main_cam.enabled = true;
                    }
				}
			}
            return;
        }

		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}

        if (p_val > 0)
            _con_owner.set_dm_camera (true);
        else
            _con_owner.set_dm_camera (false);
    }

    /// <summary>
    /// In the test scene it only darkens the avatar. Otherwise it spawns effect p_res with identity
    /// rotation at the parent of the avatar's shadow, or at the owner when there is no such parent,
    /// then darkens the owner's main material color.
    /// </summary>
    private void event_dead( int p_res)
    {
		if( null == _avatar) {
			return ;
		}
		if( null != mgr_gui.singleton._pl_test) {
            _avatar.request_matcolor_main(Color.black, 1f);
			return ;
		}
		
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}
        
        GameObject shadow = null;
        if( null != _avatar._shadow) {
            Transform parent = _avatar._shadow.transform.parent;
            if( null != parent) {
                shadow = parent.gameObject;
            }   
        }
        
        if( null != shadow) {
            mgr_obj.singleton.load_async_res (e_res_type._effect, p_res, _con_owner.transform.localScale, shadow.transform.position, Quaternion.identity, null);
        }
        else {
            mgr_obj.singleton.load_async_res (e_res_type._effect, p_res, _con_owner.transform.localScale, _con_owner.get_pos (), Quaternion.identity, null);
        }
        _con_owner.request_matcolor_main(Color.black, 1f);
    }

    /// <summary>
    /// Positive p_val calls build_lock_ani; zero or negative calls return_lock_ani.
    /// </summary>
    private void event_lock_transform( int p_val)
    {
		if( null == _avatar) {
			return ;
		}

        if( p_val > 0) {
            _avatar.build_lock_ani();
        }
        else {
            _avatar.return_lock_ani();
        }
	}	

    private void event_dissolve()
    {
		if( null == _avatar) {
			return ;
		}
        _avatar.request_dissolve(5f, null);
    }

    /// <summary>
    /// In the test scene the effect goes to the test panel instead. Elsewhere effect p_res is
    /// loaded with trail dummy 0 as the last argument (event_left_trail uses 1), at zero offset,
    /// identity rotation and unit scale; with no dummy, nothing spawns.
    /// </summary>
    private void event_right_trail( int p_res)
    {
		if( null == _avatar) {
			return ;
		}
        if(null == mgr_gui.singleton)
            return;

        if( null != mgr_gui.singleton._pl_test)
        {
            mgr_gui.singleton._pl_test.create_effect ( p_res);
            return ;
        }

        GameObject target_bone = _avatar.get_trail_dummy (0);
        if ( null == target_bone)
            return;

        mgr_obj.singleton.load_async_res (e_res_type._effect, p_res, new Vector3(1f, 1f, 1f), Vector3.zero,  Quaternion.identity, target_bone);
    }

    private void event_left_trail( int p_res)
    {
		if( null == _avatar) {
			return ;
		}
        if(null == mgr_gui.singleton)
            return;

        if( null != mgr_gui.singleton._pl_test)
        {
            mgr_gui.singleton._pl_test.create_effect ( p_res);
            return ;
        }

        GameObject target_bone = _avatar.get_trail_dummy (1);
        if ( null == target_bone)
            return;

        mgr_obj.singleton.load_async_res (e_res_type._effect, p_res, new Vector3(1f, 1f, 1f), Vector3.zero, Quaternion.identity, target_bone);
    }

    /// <summary>
    /// Asks the scene's db_scene to finish the skill camera for this owner; nothing happens when
    /// the loader or its scene is missing.
    /// </summary>
    private void event_finish_skill_cam()
    {
		if( null == _avatar) {
			return ;
		}
		_con_owner = _avatar.get_container();
		if( null == _con_owner) {
			return ;
		}

        if(null != mgr_loader.singleton) {
            db_scene _db_scene = mgr_loader.singleton._db_scene;
            if(null != _db_scene) {
                _db_scene.request_finish_skill_cam(_con_owner);
            }
        }
    }
}
