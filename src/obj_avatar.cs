/*
 * Drives the visible side of one character. It passes animation and state-machine calls on to the
 * current obj_anim and to two obj_state machines, shakes the body when hit, keeps the shadow at a
 * fixed height above the avatar, and runs the portrait camera. It also starts dissolve, color and
 * alpha tweens and swaps textures, materials and meshes on the equipped dummy items. Several
 * methods share state and must be called in pairs. build_dm_item_mtl fills _lst_dm_mtl, which the
 * color, alpha and material setters then read. change_texture saves the original textures that
 * return_texture puts back. build_lock_ani records poses that Update reapplies every frame until
 * return_lock_ani clears them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Stores a transform together with its world position, world rotation and local scale at the
/// moment build_lock_ani ran, so process_lock_ani_dm_weapon can force the transform back to that
/// pose every frame.
/// </summary>
public class lock_ani_info
{
	public Vector3		_v_pos;
	public Quaternion	_q_rot;
	public Vector3		_v_scale;
	public Transform	_bone;
}

public class obj_avatar : MonoBehaviour 
{
	/// <summary>
	/// Tracks the portrait's show request. none is the field's default value.
	/// set_portrait_state__load_complete acts only in wait_avatar_load_complete, so a turn-off that
	/// arrives while loading cancels the pending show.
	/// </summary>
	private enum e_portrait_turn_on_state
	{
		none,
		turned_off,
		wait_avatar_load_complete,
		turned_on,
	}

	public			Transform						_tf_beaten;		//	손상된 피격 위치
	public			Transform						_tf_ui;			//	UI 정보 위치
	public			Transform						_tf_beaten_s;		//	리스폰 위치
	public			Transform						_tf_beaten_e;		//	리스폰 정지 위치
	public			Transform						_tf_ava_top;		// 	avatar top position bone
	public			obj_container					_con_owner;		// 	avatar for container
	public			obj_anim						_anim;			//	column의 content. 실제 애니메이션, 본을 가지고 있는 대상.
	/// <summary>
	/// change_anim copies one entry of this list into _anim, and every animation wrapper below then
	/// works on that entry.
	/// </summary>
	public			List<obj_anim>					_lst_ani		= new List<obj_anim>();	//	animation 리스트
	public			obj_beaten						_beaten_skin;		//	피격당하는 몸
	public			obj_state						_state;			//	fsm
	public			obj_state						_state_ai;			//	fsm
	public			List<Transform>					_lst_pos_atk	= new List<Transform>();	//	스킬 공격용 포지션 - 전용 스킬에서 사용됨.
	/// <summary>
	/// The order of this list matters. Its indices are the first block of the combined index used
	/// by _lst_dm_mtl and set_dm_item_mtl, and _lst_tex_dm follows the same order.
	/// </summary>
	public			List<obj_item>					_lst_dummy		= new List<obj_item>();	//	아이템 해제, 장착은 이곳에서.
	/// <summary>
	/// In _lst_dm_mtl these entries come after all of _lst_dummy, so their combined index is offset
	/// by _lst_dummy.Count. Mesh replacement finds its slots here through item._dummy values.
	/// </summary>
	public			List<obj_item>					_lst_add_dm		= new List<obj_item>();	//	추가 더미
	public			List<GameObject>				_lst_bone		= new List<GameObject>();	//	본들
	public			GameObject						_portrait_cam;									//	초상화 카메라
	private			Camera							_camera_portrait;
	private			GameObject						_render_texture_game_object;							//	render texture를 가진 game object
	public			GameObject						_skin;											//	스킨 객체
	public			Transform						_target_cam;									//	타겟 카메라
	public			TweenDissolve					_dissolve;										//	쉐이더 디졸브
	public			TweenMatColor					_matcolor;										//	머트리얼 변경
	public			query_empty						_query_dissolve;								//	쿼리
	public			query_empty						_query_color;									//	쿼리
	public			ui_char_info					_ui_char;			//	캐릭터 정보
	public			ui_char_info_3d					_ui_char_3d;		//	3d 캐릭터 정보
	public			ui_pos_marker					_ui_marker;		//	위치 마크
	public			bool							_b_test;			//	테스트
	public			GameObject						_root_ui;			//	ui 루트
	public			GameObject						_pf_wing;			//	임시 테스트용
	public			obj_condition					_condition;		//	상태 효과
	public			int								_eff_respawn	= 0;	//	리스폰 이펙트
	/// <summary>
	/// Duration used by request_dissolve(query_empty) and request_dissolve_respawn.
	/// request_disapear takes its own duration instead.
	/// </summary>
	public			float							_t_dissolve;			//	디졸브 지연 시간
	private			obj_beaten						_obj_beaten;		//	obj_beaten
	public			Camera 							_dm_camera	= null;										//	제일 우선 추출 camera
	public			float							_hoding_time	= 1.0f;
	/// <summary>
	/// Local position the avatar is snapped back to when a shake starts and when it ends.
	/// </summary>
	private			Vector3							_v_base;		//	고유 위치
	/// <summary>
	/// Target position handed to the iTween MoveTo that runs the shake.
	/// </summary>
	private			Vector3							_v_amount_beaten;
	public			bool							_is_portait_active;
	private			e_portrait_turn_on_state		_portrait_turn_on_state;
	private			float							_t_hold;		//	흔들림 유지 시간(초)
	private			float							_t_cur;			//	흔들림 시작 후 경과된 시간(초)
	private			bool							_b_update_beaten;	//	업데이트 활성화
	/// <summary>
	/// While false and a shake is pending, the next Update starts the tween; once true, Update only
	/// counts time.
	/// </summary>
	private			bool							_b_init_beaten;	//	초기화 완료 되었는가
	public			GameObject						_shadow;		//	그림자 오브젝트
	/// <summary>
	/// Read from the shadow's local z in Start and then used as a world-space Y offset above the
	/// avatar.
	/// </summary>
	public			float							_height_shadow;	//	그림자 높이
	private			Transform						_tf_ava;		//	transform
	private			Transform						_tf_shadow;		//	transform
	public			bool							_b_block_ui;		//	UI 블락
	/// <summary>
	/// Scratch vector that Update refills every frame to reposition the shadow.
	/// </summary>
	private			Vector3							_v_height_shadow = Vector3.zero;
	/// <summary>
	/// The three texture lists are filled by change_texture and emptied by return_texture. They run
	/// in step with _matcolor._mtl, _lst_dummy and _lst_add_dm, and dummy slots without a renderer
	/// hold null so indices stay aligned.
	/// </summary>
	private			List<Texture>					_lst_tex_main	= new List<Texture>();	//	tmp main texture
	private			List<Texture>					_lst_tex_dm		= new List<Texture>();	//	tmp dummy texture
	private			List<Texture>					_lst_tex_add	= new List<Texture>();	//	templary additional dummy texture list
	private			Color							_save_color		= Color.black;	//	임시로 color를 저장
	private			float							_cur_time;		//	current time
	/// <summary>
	/// Set by request_alpha and cleared by request_alpha_reest or clear_alpha. While it is set,
	/// request_matcolor does nothing and callback_color leaves the tween value alone.
	/// </summary>
	private			bool							_b_alpha;		//	알파 사용
	/// <summary>
	/// White; the alpha requests zero its alpha and use it as the tween's end color, so the fade
	/// ends fully transparent.
	/// </summary>
	private			Color							_alpha_color	= Color.white;
	/// <summary>
	/// Combined material list built by build_dm_item_mtl: all _lst_dummy slots first, then all
	/// _lst_add_dm slots, with null kept for empty slots. With 3 dummies and 2 additional dummies,
	/// indices 0–2 are dummies and 3–4 are additional dummies.
	/// </summary>
	public			List<Material>					_lst_dm_mtl		= new List<Material>();	//	item material list in obj_item
	public			List<GameObject>				_lst_trail_dummy = new List<GameObject>();//	트레일을 가진 녀석들
	/// <summary>
	/// Poses captured by build_lock_ani; while it is non-empty, Update pins every listed transform
	/// each frame.
	/// </summary>
	private			List<lock_ani_info>				_lst_lock_ani	= new List<lock_ani_info>();		//	ani lock을 원하는 contents.
	public			GameObject						_foot_dummy;
	private			bool							_b_lock_ani_dm_weapon;	//	무기 본에 위치 동기화 ani 묶기 - 공격 시에 바닥파악을 틀리게 만드는 것을 방지.	
	////
	private void Start()
	{
		// Start must run before Update touches the shadow, because this is where _tf_shadow and
		// _tf_ava are cached.
		if(_shadow != null)
		{
			_height_shadow	= _shadow.transform.localPosition.z;
			// Clamps the offset to at least 0.02; a shadow authored at local z 0.005 ends up 0.02
			// above the avatar.
			if(_height_shadow < 0.02f)
			{
				_height_shadow = 0.02f;
			}
			_tf_shadow		= _shadow.transform;
		}
		_tf_ava	= gameObject.transform;	//	gameObject를 쓰면 원치 않는 참조가 일어날 수 있다고 한다.
	}
	//
	private void Update()
	{
		// Shake sequence. request_beaten arms the flags. The next frame starts a ping-pong MoveTo
		// whose leg time is half of _t_hold, so one out-and-back pass fills the hold time. Later
		// frames add up elapsed time and finish the shake once it passes _t_hold. For example,
		// p_time 0.4 gives 0.2-second legs, and the shake stops on the first frame after 0.4
		// seconds.
		if(_b_update_beaten)
		{
			if(!_b_init_beaten)
			{
				Hashtable hash	= iTween.Hash();
				hash.Add("position", _v_amount_beaten);
				hash.Add("time", _t_hold / 2.0f);
				hash.Add("looptype", "pingpong");
				hash.Add("easetype", iTween.EaseType.easeInOutCubic);
				iTween.MoveTo(gameObject, hash);
				_b_init_beaten	= true;
			}
			else
			{
				// Time starts counting on the frame after the tween starts, so the real shake runs
				// slightly longer than _t_hold.
				_t_cur	+= Time.deltaTime;
				if(_t_cur > _t_hold)
				{
					// Clears all shake state so the next request_beaten starts from zero.
					_t_hold			= 0.0f;
					_t_cur			= 0.0f;
					_b_update_beaten	= false;		
					_b_init_beaten	= false;
					iTween.Stop(gameObject, "move");
					// The tween can stop mid-leg, so the position is snapped back to _v_base to
					// remove any leftover offset.
					gameObject.transform.localPosition	= _v_base;
				}
			}
		}
		//
		if(_b_test)
		{
			// test clears _b_test, so one set of the flag runs the test only once.
			test();
		}
		//
		if(_shadow != null)
		{
			// The shadow keeps its own world x and z and only follows the avatar's height plus the
			// fixed offset.
			_v_height_shadow	= _tf_shadow.position;
			_v_height_shadow.y	= _tf_ava.position.y + _height_shadow;
			_tf_shadow.position	= _v_height_shadow;
		}
		//
		process_lock_ani_dm_weapon();
	}
	//	beaten call
	public void request_beaten(Vector3 p_v_amount, float p_time)
	{
		// Stops any running move tween and snaps back to _v_base, so a new hit during a shake
		// restarts cleanly. The new tween begins on the next Update.
		iTween.Stop(gameObject, "move");
		_t_hold				= p_time;	//	흔들림 유지 시간(초)
		_t_cur				= 0.0f;		//	
		_b_update_beaten		= true;		//
		_b_init_beaten		= false;		//	
		_v_amount_beaten		= p_v_amount;	//	흔들림 크기
		gameObject.transform.localPosition	= _v_base;
	}
	//	get contents
	public obj_container get_container()
	{
		return _con_owner;
	}
	//
	public Animation get_animation()
	{
		if(_anim == null)
		{
			return null;
		}
		return _anim.get_animation();
	}
	//	change animation
	public void change_anim(int p_index)
	{
		// Out-of-range indices are ignored and the current _anim stays as it was.
		if(p_index >= _lst_ani.Count || p_index < 0)
		{
			return;
		}
		_anim = _lst_ani[p_index];
	}
	//	play animation
	public bool play_ani(e_anim p_anim, int p_idx, WrapMode p_mode = WrapMode.Default, float p_speed = 1.0f)
	{
		// Every animation wrapper below checks _anim first. With no animation target they do
		// nothing, and the bool ones return false.
		if(null == _anim)
		{
			return false;
		}
		return _anim.play_ani(p_anim, p_idx, p_mode, p_speed);
	}
	//
	public bool play_ani(e_anim p_anim, int p_idx, WrapMode p_mode, float p_speed, float p_blend)
	{
		if(null == _anim)
		{
			return false;
		}
		return _anim.play_ani(p_anim, p_idx, p_mode, p_speed, p_blend);
	}
	//
	public void play_ani_rand(e_anim p_anim, WrapMode p_mode, float p_speed, float p_blend)
	{
		if(null == _anim)
		{
			return;
		}
		_anim.play_ani_rand(p_anim, p_mode, p_speed, p_blend);
	}
	//
	public bool play_ani(string p_clip_name, WrapMode p_mode, float p_speed)
	{
		if(null == _anim)
		{
			return false;
		}
		return _anim.play_ani(p_clip_name, p_mode, p_speed);
	}
	//
	public bool play_ani_imm(e_anim p_anim, int p_idx, WrapMode p_mode, float p_speed, float p_blend)
	{
		if(null == _anim)
		{
			return false;
		}
		return _anim.play_ani_imm(p_anim, p_idx, p_mode, p_speed, p_blend);
	}
	//
	public void stop_ani(string p_clip_name)
	{
		if(null == _anim)
		{
			return;
		}
		_anim.stop_ani(p_clip_name);
	}
	//
	public void pause_animation()
	{
		if(null == _anim)
		{
			return;
		}
		if(_anim.is_playing_current_ani() == true)
		{
			_anim.pause_current_ani();
		}
	}
	//
	public void resume_animation()
	{
		if(null == _anim)
		{
			return;
		}
		if(_anim.is_playing_current_ani() == true)
		{
			_anim.resume_current_ani();
		}
	}
	//
	public void stop_current_ani()
	{
		if(null == _anim)
		{
			return;
		}
		_anim.stop_current_ani();
	}
	//
	public void play_current_ani()
	{
		if(null == _anim)
		{
			return;
		}
		_anim.play_current_ani();
	}
	//
	public bool is_playing_current_ani()
	{
		if(null == _anim)
		{
			return false;
		}
		return _anim.is_playing_current_ani();
	}
	//
	public bool is_finish()
	{
		if(null == _anim)
		{
			// With no animation target the animation counts as finished, so a caller waiting for
			// the end stops waiting at once.
			return true;
		}
		return _anim.is_finish();
	}
	//
	public bool is_finish(AnimationClip p_clip)
	{
		if(null == _anim)
		{
			return true;
		}
		return _anim.is_finish(p_clip);
	}
	//	speed
	public void set_current_ani_speed(float p_speed)
	{
		if(null == _anim)
		{
			return;
		}
		_anim.set_current_ani_speed(p_speed);
	}
	//
	public float get_current_ani_speed()
	{
		if(null == _anim)
		{
			// Falls back to normal speed, 1.0, when there is no animation target.
			return	1.0f;
		}
		return _anim.get_current_ani_speed();
	}
	//
	public float get_current_ani_length()
	{
		if(null == _anim)
		{
			// With no animation target the length comes from the owner container, so this path
			// needs _con_owner to be set.
			return	_con_owner.get_time_expire_rot_skill();
		}
		return _anim.get_current_ani_length();
	}
	//
	public float get_ani_length(e_anim p_anim, int p_idx)
	{
		if(null == _anim)
		{
			return	_con_owner.get_time_expire_rot_skill();
		}
		return _anim.get_ani_clip_length(p_anim, p_idx);
	}
	//
	public bool is_exist_ani(e_anim p_anim, int p_idx)
	{
		if(null == _anim)
		{
			return	false;
		}
		return _anim.is_exist_ani(p_anim, p_idx);
	}
	//
	public AnimationClip get_ani_clip(e_anim p_anim, int p_idx)
	{
		if(null == _anim)
		{
			return	null;
		}
		return _anim.get_ani_clip(p_anim, p_idx);
	}
	//	get bone impact position
	public Vector3 get_pos_beaten()
	{
		return _tf_beaten.position;
	}
	//	get bone impact transform
	public Transform get_beaten()
	{
		return _tf_beaten;
	}
	//	비핵ㄷ격 대상체의  local rotation을 강제로 셋팅
	public void set_beaten_skin_localrotation(Quaternion p_local_rotaion)
	{
		_beaten_skin.transform.localRotation	= p_local_rotaion;
	}
	//	beat local roation
	public Quaternion get_beaten_skin_localrotation()
	{
		return _beaten_skin.transform.localRotation;
	}
	//	change fsm
	public void change_state(StateID p_id)
	{
		// _state and _state_ai are separate machines. Changes to a missing machine do nothing, and
		// the getters return StateID.NullStateID for it.
		if(null == _state)
		{
			return;
		}
		_state.change_state(p_id);
	}
	//	current fsm id
	public StateID get_cur_state_id()
	{
		if(null == _state)
		{
			return StateID.NullStateID;
		}
		return _state.get_current_state_id();
	}
	public StateID get_prev_ai_state_id()
	{
		if(null == _state_ai)
		{
			return StateID.NullStateID;
		}
		return _state_ai.get_prev_state_id();
	}
	public StateID get_cur_ai_state_id()
	{
		if(null == _state_ai)
		{
			return StateID.NullStateID;
		}
		return _state_ai.get_current_state_id();
	}
	//
	public void change_state_ai(StateID p_id)
	{
		if(null == _state_ai)
		{
			return;
		}
		_state_ai.change_state(p_id);
	}
	//	change fsm with query
	public void change_state(StateID p_id, query_empty p_callback)
	{
		if(null == _state)
		{
			return;
		}
		_state.change_state(p_id, p_callback);
	}
	//
	public void change_state_ai(StateID p_id, query_empty p_callback)
	{
		if(null == _state_ai)
		{
			return;
		}
		_state_ai.change_state(p_id, p_callback);
	}
	//	attach item for dummy reference
	public obj_item get_dummy_item(int p_ref)
	{
		// Out-of-range references, negative ones included, return null rather than throwing.
		if(_lst_dummy.Count <= p_ref || p_ref < 0)
		{
			return null;
		}
		return _lst_dummy[p_ref];
	}
	//
	public obj_item get_add_dummy_item(int p_ref)
	{
		if(_lst_add_dm.Count <= p_ref || p_ref < 0)
		{
			return null;
		}
		return _lst_add_dm[p_ref];
	}
	//
	public void set_active_all_dummy(bool p_val)
	{
		// Toggles the attached object of every slot in both dummy lists and skips slots with no
		// item or no attachment. The two methods that follow each cover only one of the lists.
		int	nSize;
		nSize	= _lst_dummy.Count;
		for(int i = 0; i < nSize; i++)
		{
			obj_item p_item	= _lst_dummy[i];
			if(null == p_item || null == p_item._attach)
			{
				continue;
			}
			p_item._attach.SetActive(p_val);
		}
		//
		nSize	= _lst_add_dm.Count;
		for(int i = 0; i < nSize; i++)
		{
			obj_item p_item	= _lst_add_dm[i];
			if(null == p_item || null == p_item._attach)
			{
				continue;
			}
			p_item._attach.SetActive(p_val);
		}
	}
	//
	public void set_active_weapon_dummy(bool p_val)
	{
		int	nSize;
		nSize	= _lst_dummy.Count;
		for(int i = 0; i < nSize; i++)
		{
			obj_item p_item	= _lst_dummy[i];
			if(null == p_item || null == p_item._attach)
			{
				continue;
			}
			p_item._attach.SetActive(p_val);
		}
	}
	//
	public void set_active_add_dummy(bool p_val)
	{
		int	nSize;
		nSize	= _lst_add_dm.Count;
		for(int i = 0; i < nSize; i++)
		{
			obj_item p_item	= _lst_add_dm[i];
			if(null == p_item || null == p_item._attach)
			{
				continue;
			}
			p_item._attach.SetActive(p_val);
		}
	}
	//
	public List<Material> get_dummy_item_material_list()
	{
		// The result has exactly one entry per _lst_dummy slot, with null where there is nothing
		// attached, so set_dummy_item_material_list can pair it back by index. Renderer.material
		// gives each renderer its own material instance.
		List<Material>	list = new List<Material>();
		for(int i = 0; i < _lst_dummy.Count; i++)
		{
			obj_item p_item	= _lst_dummy[i];
			if(null == p_item || null == p_item._attach)
			{
				list.Add(null);
				continue;
			}
			list.Add(p_item._attach.GetComponent<Renderer>().material);
		}
		return list;
	}
	//
	public void set_dummy_item_material_list(List<Material> p_material_list)
	{
		// The list must have the same length as _lst_dummy; otherwise an error is logged and
		// nothing is changed.
		if(p_material_list.Count != _lst_dummy.Count)
		{
			log_reporter.ReportError("set_dummy_item_material : matrial list and lst dummy count are not equal.");
			return;
		}
		//
		for(int i = 0; i < _lst_dummy.Count; i++)
		{
			obj_item p_item	= _lst_dummy[i];
			Material p_mtl	= p_material_list[i];
			// A slot must have a material exactly when it has an attachment. Mismatched slots are
			// logged and skipped; empty slots with null are skipped silently.
			if((null == p_item || null == p_item._attach) && null != p_mtl || 
			   (null != p_item && null != p_item._attach) && null == p_mtl)
			{
				log_reporter.ReportError("set_dummy_item_material : obj_item._attach and material doen't match.");
				continue;
			}
			if(null == p_mtl)
			{
				continue;
			}
			p_item._attach.GetComponent<Renderer>().material	= p_mtl;
		}
	}
	//
	public GameObject get_skin()
	{
		return _skin;
	}
	//	초상화 활성화
	public void set_portrait(bool p_val)
	{
		// The portrait camera is set up only once and cached: it culls to the single layer named
		// "layer_portrait_0" and clips beyond 15 units.
		if(null == _camera_portrait && null != _portrait_cam)
		{
			_camera_portrait			= _portrait_cam.GetComponent<Camera>();
			int	t_mask					= 1 << LayerMask.NameToLayer("layer_portrait_" + 0);
			_camera_portrait.cullingMask	= t_mask;
			_camera_portrait.farClipPlane	= 15.0f;
		}
		if(null == _portrait_cam)
		{
			return;
		}
		set_portrait_state__turn_of_or_off(p_val);
		//
		if(true == p_val)
		{
			// While the portrait is shown, the hit body takes the container's local scale; turning
			// it off puts the scale back to one.
			_beaten_skin.transform.localScale	= _con_owner.transform.localScale;
		}
		else
		{
			_beaten_skin.transform.localScale	= Vector3.one;
		}
	}

	//	초상화 활성, 비활성
	public void set_portrait_state__turn_of_or_off(bool p_turn_on)
	{
		if(p_turn_on)
		{
			set_portrait_state__turn_on();
		}
		else
		{
			set_portrait_state__turn_off();
		}
	}

	/// <summary>
	/// Shows the portrait objects only if the container has finished loading. Otherwise it records
	/// the waiting state and leaves them hidden until set_portrait_state__load_complete runs.
	/// </summary>
	private void set_portrait_state__turn_on()
	{
		bool active = false;
		if(get_container().is_loaded())
		{
			active = true;
			_portrait_turn_on_state = e_portrait_turn_on_state.turned_on;
		}
		else
		{
			// NOTE in order to show effect after avatar item loading is completed
			_portrait_turn_on_state = e_portrait_turn_on_state.wait_avatar_load_complete;
		}
		
		set_active_portrait_related_objects(active);
	}

	private void set_portrait_state__turn_off()
	{
		_portrait_turn_on_state = e_portrait_turn_on_state.turned_off;
		
		set_active_portrait_related_objects(false);
	}

	//	나의 모든 아이템을 포함해서 모두 로딩이 완료된 마지막 구문
	public void set_portrait_state__load_complete()
	{
		// Acts only on a show that is still waiting, so calling it without a pending request, or
		// after a turn-off, changes nothing.
		if(_portrait_turn_on_state != e_portrait_turn_on_state.wait_avatar_load_complete)
			return;

		_portrait_turn_on_state = e_portrait_turn_on_state.turned_on;

		set_active_portrait_related_objects(true);
	}
	
	//	MonsterRoot.cs 에서 팩토리에서 캐릭터가 생성되면 set_protrait 가 불리는데 그때는 아이템이 decoding 되기전임. 그래서 효과도 보임.
	public void set_active_portrait_related_objects(bool p_val)
	{
		// Toggles both the portrait camera and any render-texture object given through the
		// three-argument set_portrait.
		if(null != _portrait_cam)
		{
			_portrait_cam.SetActive(p_val);
		}
		
		if(null != _render_texture_game_object)
		{
			_render_texture_game_object.SetActive(p_val);
		}
	}
	//	초상화 활성화, RenderTexture On/Off 구문
	public void set_portrait(bool p_val
	                         		, GameObject p_rt_game_object
	                         		, RenderTexture p_rt)
	{
		// The render-texture object is stored before any check, so it is kept even when there is
		// no portrait camera.
		_render_texture_game_object = p_rt_game_object;

		if(null == _camera_portrait && null != _portrait_cam)
		{
			_camera_portrait = _portrait_cam.GetComponent<Camera>();
			
			int	t_mask					= 1 << LayerMask.NameToLayer("layer_portrait_" + 0);
			_camera_portrait.cullingMask	= t_mask;
			_camera_portrait.farClipPlane	= 15.0f;
			
			// p_rt is applied only on the call that first caches the camera; after that,
			// set_portrait_camera is what changes the target texture.
			_camera_portrait.targetTexture	= p_rt;
		}
		
		if(null == _portrait_cam)
		{
			return;
		}
		set_portrait_state__turn_of_or_off(p_val);
		//
		if(true == p_val)
		{
			_beaten_skin.transform.localScale = _con_owner.transform.localScale;
		}
		else
		{
			_beaten_skin.transform.localScale	= Vector3.one;
		}
	}
	//	초상화 타겟 rendertexture 설정
	public void set_portrait_camera(RenderTexture p_obj)
	{
		if(null == _portrait_cam)
		{
			return;
		}
		_portrait_cam.GetComponent<Camera>().targetTexture	= p_obj;
	}
	//	초상화 배경색 설정
	public void set_portrait_color(Color p_color)
	{
		if(null == _portrait_cam)
		{
			return;
		}
		Camera	cmp	= _portrait_cam.GetComponent<Camera>();
		cmp.backgroundColor	= p_color;
	}
	//	초상화 게임오브젝트 리턴
	public GameObject get_portrait_gameobject()
	{
		if(null == _portrait_cam)
		{
			return null;
		}
		return _portrait_cam;
	}
	//	초상화 카메라 트랜스폼
	public Transform get_portrait_tf()
	{
		if(null == _portrait_cam)
		{
			return null;
		}
		return _portrait_cam.transform;
	}
	//	초상화 카메라 위치를 입력된 것으로
	public void set_portrait_tf(Transform p_tf)
	{
		if(null == _portrait_cam)
		{
			return;
		}
		// Copies the given transform's world position and rotation, not its local values.
		_portrait_cam.transform.position	= p_tf.transform.position;
		_portrait_cam.transform.rotation	= p_tf.transform.rotation;
	}
	//	초상화 카메라 로컬 위치 설정
	public void set_portrait_localpos(Vector3 p_pos)
	{
		if(null == _portrait_cam)
		{
			return;
		}
		_portrait_cam.transform.localPosition	= p_pos;
	}
	//	초상화 카메라 FOV 설정
	public void set_portrait_fov(float p_fov)
	{
		if(null == _portrait_cam)
		{
			return;
		}
		_portrait_cam.GetComponent<Camera>().fov	= p_fov;
	}
	//	렘 컬러
	public void set_rim_color(Color p_color)
	{
	}
	//	렘 알파
	public void set_rim_alpha(float p_alpha)
	{
	}
	//	렘 컬러 리턴
	public void return_rim_color()
	{
	}
	//	디졸브 시작 - out data
	public void request_dissolve(query_empty p_query)
	{
		// Stores the callback first. With no dissolve tween the callback runs immediately, so the
		// caller's sequence still goes on. Otherwise the tween runs from 0 to 1 over _t_dissolve,
		// and callback_dissolve later invokes the stored callback.
		_query_dissolve	= p_query;
		
		if(null == _dissolve)
		{
			if(null != _query_dissolve)
			{
				_query_dissolve();
			}
			return;
		}

		_dissolve.from				= 0.0f;
		_dissolve.to				= 1.0f;
		_dissolve.duration			= _t_dissolve;
		_dissolve.enabled			= true;
		_dissolve.ResetToBeginning();
	}
	//	디졸브 값 강제 설정
	public void set_dissolve(float p_val)
	{
		if(null == _dissolve)
		{
			return;
		}
		// Writes the tween's value directly without enabling it or changing its range.
		_dissolve.cachedValue	= p_val;
	}
	//	리스폰 디졸브
	public void request_dissolve_respawn()
	{
		if(null == _dissolve)
		{
			return;
		}

		// Runs the dissolve backwards, from 1 to 0. It neither sets nor clears _query_dissolve.
		_dissolve.from				= 1.0f;
		_dissolve.to				= 0.0f;
		_dissolve.duration			= _t_dissolve;
		_dissolve.enabled			= true;
		_dissolve.ResetToBeginning();
	}
	//	사라짐, out_data true인 경우
	public void request_disapear(bool p_val, float p_t_val, query_empty p_query)
	{
		_query_dissolve	= p_query;
		
		if(null == _dissolve)
		{
			if(null != _query_dissolve)
			{
				_query_dissolve();
			}
			return;
		}
		//
		if(p_val)
		{
			_dissolve.from				= 0.0f;
			_dissolve.to				= 1.0f;
			_dissolve.duration			= p_t_val;
		}
		else
		{
			_dissolve.from				= 1.0f;
			_dissolve.to				= 0.0f;
			_dissolve.duration			= p_t_val;
		}
		_dissolve.enabled			= true;
		_dissolve.ResetToBeginning();
	}
	//	머트리얼 머가 변경되는 것을 요청
	public void request_matcolor(Color p_color, float p_time, query_empty p_query)
	{
		// Ignored entirely while alpha mode is on; the callback is not stored and not called.
		if(_b_alpha)
		{
			return;
		}
		//
		_query_color	= p_query;
		
		if(null == _matcolor)
		{
			if(null != _query_color)
			{
				_query_color();
			}
			return;
		}
		//
		build_dm_item_mtl();
		//
		_matcolor._property_name	= "_add_color";
		_matcolor._ava				= this;
		_matcolor.duration			= p_time;
		_matcolor.from				= _matcolor._cl_base;
		_matcolor.to				= p_color;
		_matcolor.enabled			= true;
		_matcolor.ResetToBeginning();
	}
	//
	public void request_matcolor_main(Color p_to, float p_time)
	{
		// Unlike request_matcolor, this does not check _b_alpha, and it keeps the current
		// _query_color. It tweens "_Color" starting from the original color.
		if(null == _matcolor)
		{
			return;
		}
		build_dm_item_mtl();
		//
		_matcolor._property_name	= "_Color";
		_matcolor._ava				= this;
		_matcolor.duration			= p_time;
		_matcolor.from				= _matcolor._color_orig;
		_matcolor.to				= p_to;
		_matcolor.enabled			= true;
		_matcolor.ResetToBeginning();
	}
	//	머트리얼 초기화
	public void reset_material()
	{
		// Each callback is cleared before its tween is stopped, so a later callback_color or
		// callback_dissolve finds nothing to call.
		_query_color				= null;
		if(null != _matcolor)
		{
			_matcolor.return_orig_color();
			_matcolor.enabled		= false;
			_matcolor.ResetToBeginning();
		}
		//
		_query_dissolve				= null;
		if(null != _dissolve)
		{
			_dissolve.enabled		= false;
			_dissolve.ResetToBeginning();
			// Sets the dissolve value back to 0 after the tween is reset.
			_dissolve.cachedValue	= 0.0f;
		}
	}
	//	dissolve 초기화
	public void return_dissolve()
	{
		if(null == _matcolor)
		{
			return;
		}
		_matcolor.return_dissolve();
	}
	//	디졸브 완료 콜백
	public void callback_dissolve()
	{
		if(null != _query_dissolve)
		{
			_query_dissolve();
		}
	}
	//	머트리얼 변경 완료
	public void callback_color()
	{
		// Outside alpha mode the tween value goes back to the base color before the stored
		// callback runs.
		if(false == _b_alpha)
		{
			if(null != _matcolor)
			{
				_matcolor.value	= _matcolor._cl_base;
			}
		}
		//
		if(null != _query_color)
		{
			_query_color();
		}
	}
	//	3D
	public ui_char_info_3d create_ui_info_3d()
	{
		// Returns null when UI is blocked for this avatar or there is no GUI manager. The 3D info
		// follows the avatar's root transform, while the 2D version below follows _tf_ui.
		if(_b_block_ui)
		{
			return null;
		}
		if(null == mgr_gui.singleton)
		{
			return null;
		}
		_ui_char_3d	= mgr_gui.singleton.request_char_info_3d(null);
		
		if(null != _ui_char_3d)
		{
			_ui_char_3d._target	= gameObject.transform;
		}
		return _ui_char_3d;
	}
	//	캐릭터 정보 생성, 공간
	public ui_char_info create_ui_info()
	{
		if(_b_block_ui)
		{
			return null;
		}
		if(null == mgr_gui.singleton)
		{
			return null;
		}
		_ui_char		= mgr_gui.singleton.request_char_info(null);
		//
		if(null != _ui_char)
		{
			_ui_char._target	= _tf_ui;
		}
		return _ui_char;
	}
	//	캐릭터 정보 삭제
	public void destroy_ui_info()
	{
		// Destroys the UI objects, but the fields keep their references.
		if(null != _ui_char)
		{
			DestroyObject(_ui_char.gameObject);
		}
		if(null != _ui_char_3d)
		{
			DestroyObject(_ui_char_3d.gameObject);
		}
		if(null != _ui_marker)
		{
			DestroyObject(_ui_marker.gameObject);
		}
	}
	//	hp 설정
	public void request_ui_info_hp(float p_val)
	{
		if(null != _ui_char)
		{
			_ui_char.set_hp(p_val);
		}
	}
	//	활성화
	public void active_ui_info(bool p_val)
	{
		// The order decides the result. The panel first takes p_val. If it was turned on while the
		// HP option is off, it is hidden again. When a main player exists, the 2D panel is always
		// hidden and the 3D one shown, whatever p_val is; that branch needs _ui_char_3d to be set.
		if(null != _ui_char)
		{
			_ui_char.gameObject.SetActive(p_val);
			//
			if(p_val)
			{
				if(false == mgr_gui.singleton._b_opt_hp)
				{
					_ui_char.gameObject.SetActive(false);
				}
			}
			//
			if(null != mgr_gui.singleton._pl_main)
			{
				_ui_char.gameObject.SetActive(false);
				_ui_char_3d.gameObject.SetActive(true);
			}
		}
	}

	public void active_ui_info_2d(bool p_val)
	{
		if(null != _ui_char)
		{
			_ui_char.gameObject.SetActive(p_val);
		}
	}
	
	public void active_ui_info_3d(bool p_val)
	{
		if(null != _ui_char_3d)
		{
			_ui_char_3d.gameObject.SetActive(p_val);
		}
	}

	//	다시 초기화
	public void reset_ui_info(storage_char _char)
	{
		if(null != _ui_char)
		{
			_ui_char.set_info(_char);
		}
	}
	//	아바타 테스트
	public void test()
	{
		_b_test	= false;	//	다시 true로 설정하면 다시 테스트 된다.
		chang_replace_mesh_test();
	}
	//	경로를 통해서 임시 UI 생성, 해당 위치에서 생성한다.
	public GameObject create_ui_by_path(string p_path, e_ui_anchor p_anchor)
	{
		// The prefab is spawned at its authored position. After it is parented under _root_ui,
		// that position and scale are reused as local values and the rotation is reset, so the
		// prefab's authored layout ends up relative to the UI root.
		GameObject	obj		= Instantiate(mgr_resource.singleton.Load("ui", p_path)) as GameObject;
		Transform	tf		= obj.transform;
		Vector3		v_pos	= obj.transform.position;
		Vector3		v_scl	= obj.transform.localScale;
		//
		tf.parent			= _root_ui.transform;
		tf.localPosition	= v_pos;
		tf.localRotation	= Quaternion.identity;
		tf.localScale		= v_scl;
		//
		return obj;
	}
	//	캐릭터 정보 표시 여부, HUD
	public void view_hud_char_info(bool p_b_val)
	{
		if(null != _ui_char)
		{
			_ui_char.view_hud_char_info(p_b_val);
		}
	}
	//	캐릭터 정보, 매인 케릭터, 튜토리얼 등 강제적으로 활성화를 시킬 경우. root state에서 다르게 처리하고 있다.
	public void view_main_char_info_3d(bool p_b_val)
	{
		if(null != _ui_char_3d)
		{
			_ui_char_3d.view_main_char_info(p_b_val);
		}
	}
	//	나팔팔의 날개작용, 나팔팔 애니는 웨폰 애니가 별도로 존재함.
	public void chang_replace_mesh_test()
	{
		// Same replace flow as chang_replace_mesh, but the item comes from the _pf_wing prefab
		// instead of the object manager.
		if(null == _pf_wing)
		{
			return;
		}
		GameObject		obj		= Instantiate<GameObject>(_pf_wing, Vector3.zero, Quaternion.identity);
		if(null == obj)
		{
			return;
		}
		obj_item		item	= obj.GetComponent<obj_item>();
		if(null == item)
		{
			return;
		}
		if(item._e_change == e_item_chg_type._e_replace)
		{
			//	replace는 item dummy 슬롯 안에 위치시킬 obj_item을 대체하는 것이므로
			//	대체할 obj_item은 list count만큼 돌면서 해당 되는 slot의 obj_item을 교환해주면 된다.
			for(int i = 0; i < item._dummy.Length; i++)
			{
				int			tmp				= item._dummy[i];
				obj_item	tmp_item		= get_add_dummy_item(tmp);
				if(null == tmp_item)
				{
					DestroyObject(item.gameObject);
					return;
				}
				//
				tmp_item.change_item(item);				//	아이템 변경
				//
				//	기존에 가지고 있던 attach object는 제거
				//
				if(null != tmp_item._attach)
				{
					DestroyObject(tmp_item._attach);
					
				}
				//
				//	대체할 item
				//
				GameObject		new_item		= item._items[i];
				SkinnedMeshRenderer	new_smr 	= new_item.GetComponent<SkinnedMeshRenderer>();
				//
				//	대체될 item
				//
				if(null == get_skin())
				{
					DestroyObject(item.gameObject);
					return;
				}
				SkinnedMeshRenderer	old_smr		= tmp_item.GetComponent<SkinnedMeshRenderer>();
				if(null == old_smr || null == new_smr)
				{
					DestroyObject(item.gameObject);
					return;
				}
				bool	b_res	= item.recalc_smr_bones(new_smr, get_skin());
				if(false == b_res)
				{
					DestroyObject(item.gameObject);
					return;
				}
				old_smr.sharedMesh							= new_smr.sharedMesh;
				old_smr.sharedMaterial						= new_smr.sharedMaterial;
				old_smr.bones								= new_smr.bones;
				GameObject				sub_item			= item.get_dummy(i);
				if(null != sub_item)
				{
					Vector3		v_d	= sub_item.transform.position;
					Quaternion	q_d	= sub_item.transform.rotation;
					sub_item.transform.parent			= tmp_item.transform;
					sub_item.transform.localRotation	= q_d;
					sub_item.transform.localPosition	= v_d;
					tmp_item._lst_dummy.Add(sub_item);
				}
				old_smr.gameObject.SetActive(true);
			}
			//	삭제
			DestroyObject(item.gameObject);
		}
	}
	//	무기 외형 변경 시도
	public void chang_replace_mesh(int p_res)
	{
		// Creates a temporary item by resource id. Only replace-type items are handled. For each
		// index i, item._dummy[i] picks the additional-dummy slot and item._items[i] supplies the
		// new skinned mesh. Any missing piece destroys the temporary item and returns, and slots
		// already processed keep their new mesh.
		obj_item		item	= mgr_obj.singleton.create_item(p_res, Vector3.zero, Quaternion.identity, null);
		if(null == item)
		{
			return;
		}
		if(item._e_change == e_item_chg_type._e_replace)
		{
			//	replace는 item dummy 슬롯 안에 위치시킬 obj_item을 대체하는 것이므로
			//	대체할 obj_item은 list count만큼 돌면서 해당 되는 slot의 obj_item을 교환해주면 된다.
			for(int i = 0; i < item._dummy.Length; i++)
			{
				int			tmp				= item._dummy[i];
				obj_item	tmp_item		= get_add_dummy_item(tmp);
				if(null == tmp_item)
				{
					DestroyObject(item.gameObject);
					return;
				}
				//
				tmp_item.change_item(item);				//	아이템 변경
				//
				//	기존에 가지고 있던 attach object는 제거
				//
				if(null != tmp_item._attach)
				{
					DestroyObject(tmp_item._attach);
					
				}
				//
				//	대체할 item
				//
				GameObject		new_item		= item._items[i];
				SkinnedMeshRenderer	new_smr 	= new_item.GetComponent<SkinnedMeshRenderer>();
				//
				//	대체될 item
				//
				if(null == get_skin())
				{
					DestroyObject(item.gameObject);
					return;
				}
				SkinnedMeshRenderer	old_smr		= tmp_item.GetComponent<SkinnedMeshRenderer>();
				if(null == old_smr || null == new_smr)
				{
					DestroyObject(item.gameObject);
					return;
				}
				// Bones are recalculated against the avatar's skin before they are copied, so the
				// new mesh deforms with this skeleton.
				bool	b_res	= item.recalc_smr_bones(new_smr, get_skin());
				if(false == b_res)
				{
					DestroyObject(item.gameObject);
					return;
				}
				// The slot keeps its own renderer and takes the new mesh, material and bone array,
				// so no new renderer object enters the hierarchy.
				old_smr.sharedMesh							= new_smr.sharedMesh;
				old_smr.sharedMaterial						= new_smr.sharedMaterial;
				old_smr.bones								= new_smr.bones;

				GameObject				sub_item			= item.get_dummy(i);	//	추가 처리 - 더미
				if(null != sub_item)
				{
					// Records the sub dummy's world position and rotation, reapplies those numbers
					// as local values under the slot, and registers the sub dummy in the slot's
					// _lst_dummy.
					Vector3		v_d	= sub_item.transform.position;
					Quaternion	q_d	= sub_item.transform.rotation;
					sub_item.transform.parent			= tmp_item.transform;
					sub_item.transform.localRotation	= q_d;
					sub_item.transform.localPosition	= v_d;
					tmp_item._lst_dummy.Add(sub_item);
				}

				old_smr.gameObject.SetActive(true);
			}
			//	삭제
			DestroyObject(item.gameObject);
		}
	}
	//	obj_beaten get. 애물트 컴포넌트
	public obj_beaten get_obj_beaten()
	{
		// Searches lazily, only the direct children that are active in the hierarchy, and caches
		// the first obj_beaten it finds. After a hit the cached result is never searched for
		// again; when nothing is found it logs an error and returns null.
		if(null == _obj_beaten)
		{
			int	max		= transform.childCount;
			for(int i = 0; i < max; i++)
			{
				Transform	child	= transform.GetChild(i);
				if(false == child.gameObject.activeInHierarchy)
				{
					continue;
				}
				obj_beaten	beaten		= child.gameObject.GetComponent<obj_beaten>();
				if(null != beaten)
				{
					_obj_beaten		= beaten;
					break;
				}
			}
		}
		//
		if(null == _obj_beaten)
		{
			log_reporter.ReportError("_obj_beaten is null.");
			return null;
		}
		return _obj_beaten;
	}
	//	원래의 컬러로 되돌림
	public void return_orig_color()
	{
		if(null == _matcolor)
		{
			return;
		}
		_matcolor.return_orig_color();
	}
	//	request texture
	public void change_texture(Texture p_tex)
	{
		// The saved lists are cleared first, so calling this again before return_texture records
		// the textures in place at that moment, and return_texture then restores those.
		_lst_tex_main.Clear();
		_lst_tex_dm.Clear();
		_lst_tex_add.Clear();
		
		if(null == _matcolor)
		{
			return;
		}
		int	mtl_count	= _matcolor._mtl.Length;
		for(int i = 0; i < mtl_count; i++)
		{
			Material	mtl	= _matcolor._mtl[i];
			if(null != mtl)
			{
				_lst_tex_main.Add(mtl.mainTexture);
				mtl.mainTexture	= p_tex;
			}
		}
		//
		int	size	= _lst_dummy.Count;
		for(int i = 0; i < size; i++)
		{
			obj_item	item	= _lst_dummy[i];
			if(null == item)
			{
				_lst_tex_dm.Add(null);
				continue;
			}
			//
			if(item._e_change == e_item_chg_type._e_replace)
			{
				Material	mtl	= item.GetComponent<Renderer>().material;
				_lst_tex_dm.Add(mtl.mainTexture);
				mtl.mainTexture	= p_tex;
			}
			else
			{
				if(null == item._attach)
				{
					_lst_tex_dm.Add(null);
					continue;
				}
				Material	mtl	= item._attach.GetComponent<Renderer>().material;
				_lst_tex_dm.Add(mtl.mainTexture);
				mtl.mainTexture	= p_tex;
			}
		}
		//
		int	add_size = _lst_add_dm.Count;
		for(int i = 0; i < add_size; i++)
		{
			obj_item	item	= _lst_add_dm[i];
			if(null == item)
			{
				_lst_tex_add.Add(null);
				continue;
			}
			//
			if(item._e_change == e_item_chg_type._e_replace)
			{
				Material	mtl	= item.GetComponent<Renderer>().material;
				_lst_tex_add.Add(mtl.mainTexture);
				mtl.mainTexture	= p_tex;
			}
			else
			{
				if(null == item._attach)
				{
					_lst_tex_add.Add(null);
					continue;
				}
				Material	mtl	= item._attach.GetComponent<Renderer>().material;
				_lst_tex_add.Add(mtl.mainTexture);
				mtl.mainTexture	= p_tex;
			}
		}
	}
	//	return texture
	public void return_texture()
	{
		// Restores only where a saved, non-null texture exists at the same index, then clears
		// every list, so a second call changes nothing on the dummies.
		if(null == _matcolor)
		{
			return;
		}
		if(_lst_tex_main.Count > 0)
		{
			int		nsize	= _matcolor._mtl.Length;
			for(int i = 0; i < nsize; i++)
			{
				Material	mtl	= _matcolor._mtl[i];
				if(null != mtl)
				{
					if(_lst_tex_main.Count <= i)
					{
						continue;
					}
					mtl.mainTexture	= _lst_tex_main[i];
				}
			}
		}
		//
		int	ndmcount	= _lst_dummy.Count;
		for(int i = 0; i < ndmcount; i++)
		{
			obj_item	item	= _lst_dummy[i];
			if(null == item)
			{
				continue;
			}
			//
			if(item._e_change == e_item_chg_type._e_replace)
			{
				Material	mtl	= item.GetComponent<Renderer>().material;
				if(_lst_tex_dm.Count > i && _lst_tex_dm[i] != null)
				{
					mtl.mainTexture	= _lst_tex_dm[i];
				}
			}
			else
			{
				if(null == item._attach)
				{
					continue;
				}
				Material	mtl	= item._attach.GetComponent<Renderer>().material;
				if(_lst_tex_dm.Count > i && _lst_tex_dm[i] != null)
				{
					mtl.mainTexture	= _lst_tex_dm[i];
				}
			}
		}
		//
		int	ncount	= _lst_add_dm.Count;
		for(int i = 0; i < ncount; i++)
		{
			obj_item	item	= _lst_add_dm[i];
			if(null == item)
			{
				continue;
			}
			//
			if(item._e_change == e_item_chg_type._e_replace)
			{
				Material	mtl	= item.GetComponent<Renderer>().material;
				if(_lst_tex_add.Count > i && null != _lst_tex_add[i])
				{
					mtl.mainTexture	= _lst_tex_add[i];
				}
			}
			else
			{
				if(null == item._attach)
				{
					continue;
				}
				Material	mtl	= item._attach.GetComponent<Renderer>().material;
				if(_lst_tex_add.Count > i && null != _lst_tex_add[i])
				{
					mtl.mainTexture	= _lst_tex_add[i];
				}
			}
		}
		//
		_lst_tex_main.Clear();
		_lst_tex_dm.Clear();
		_lst_tex_add.Clear();
	}
	//	
	public bool is_alpha()
	{
		return _b_alpha;
	}
	//
	public void clear_alpha()
	{
		_b_alpha	= false;
	}
	//	알파
	public void request_alpha(float p_time, query_empty p_query = null)
	{
		// Runs only once until alpha mode is cleared. It stores the callback, or calls it at once
		// if there is no color tween.
		if(true == _b_alpha)
		{
			return;
		}
		_b_alpha	= true;
		//
		_query_color	= p_query;
		
		if(null == _matcolor)
		{
			if(null != _query_color)
			{
				_query_color();
			}
			return;
		}
		_alpha_color.a				= 0.0f;
		//
		build_dm_item_mtl();	// item, dummy, additional dummy mtl list
		//
		_matcolor._b_change_mtl		= true;
		_matcolor._change_mtl		= mgr_obj.singleton._mtl_alpha_diffuse;
		_matcolor.change_mtl(this);
		_matcolor.duration			= p_time;
		// Swaps in the manager's alpha diffuse material and fades from the current main color to
		// transparent white over p_time.
		_matcolor.from				= _matcolor.get_main_color();
		_matcolor.to				= _alpha_color;
		_matcolor.enabled			= true;
		_matcolor.ResetToBeginning();
	}
	//	디졸브 요청(스프라이트 전용)
	public void request_dissolve(float p_time, query_empty p_query)
	{
		// Same material swap and fade as request_alpha, but it sets the tween's dissolve flag and
		// neither checks nor sets _b_alpha.
		_query_color	= p_query;
		
		if(null == _matcolor)
		{
			if(null != _query_color)
			{
				_query_color();
			}
			return;
		}
		_alpha_color.a				= 0.0f;
		//
		build_dm_item_mtl();	// item, dummy, additional dummy mtl list
		//
		_matcolor._b_change_mtl		= true;
		_matcolor._change_mtl		= mgr_obj.singleton._mtl_alpha_diffuse;
		_matcolor.change_mtl(this);
		_matcolor.duration			= p_time;
		_matcolor.from				= _matcolor.get_main_color();
		_matcolor.to				= _alpha_color;
		_matcolor._b_dissolve		= true;
		_matcolor.enabled			= true;
		_matcolor.ResetToBeginning();
	}
	//	알파 요청
	public void request_alpha_reset()
	{
		// Puts materials back without checking or clearing _b_alpha and without calling any
		// callback.
		if(null == _matcolor)
		{
			return;
		}
		_matcolor.return_mtl();
		//
		int	nCount = _lst_dm_mtl.Count;
		for(int i = 0; i < nCount; i++)
		{
			Material	p_mtl	= _lst_dm_mtl[i];
			if(null == p_mtl)
			{
				continue;
			}
			set_dm_item_mtl(i, p_mtl);
		}
		//
		//
		_lst_dm_mtl.Clear();
	}
	//	알파 요청
	public void request_alpha_reest(float p_time, query_empty p_query = null)
	{
		// Acts only while alpha mode is on. The restore happens at once, not as a tween, and the
		// callback runs immediately afterwards.
		if(false == _b_alpha)
		{
			return;
		}
		_b_alpha	= false;
		//
		_query_color	= p_query;
		
		if(null == _matcolor)
		{
			if(null != _query_color)
			{
				_query_color();
			}
			return;
		}
		_matcolor.return_mtl();
		//
		int	nCount = _lst_dm_mtl.Count;
		for(int i = 0; i < nCount; i++)
		{
			Material	p_mtl	= _lst_dm_mtl[i];
			if(null == p_mtl)
			{
				continue;
			}
			set_dm_item_mtl(i, p_mtl);
		}
		//
		//
		_lst_dm_mtl.Clear();
		//
		if(null != _query_color)
		{
			_query_color();
		}
	}
	//	아이템, 더미, 추가 더미 머트리얼 리스트 빌드
	public void build_dm_item_mtl()
	{
		// Rebuilds the combined list from scratch: dummies first, then additional dummies, with
		// one entry per slot. When a slot has both a SkinnedMeshRenderer and a MeshRenderer, the
		// MeshRenderer's material wins because it is read second.
		SkinnedMeshRenderer	smr	= null;
		MeshRenderer mr			= null;
		Material	mtl			= null;
		_lst_dm_mtl.Clear();
		//
		int	nSize	= _lst_dummy.Count;
		for(int i = 0; i < nSize; i++)
		{
			obj_item	p_item	= _lst_dummy[i];
			if(null == p_item)
			{
				_lst_dm_mtl.Add(null);
				continue;
			}
			if(p_item._e_change == e_item_chg_type._e_replace)
			{
				mtl		= null;
				smr		= p_item.gameObject.GetComponent<SkinnedMeshRenderer>();
				if(null != smr)
				{
					mtl	= smr.material;
				}
				mr		= p_item.gameObject.GetComponent<MeshRenderer>();
				if(null != mr)
				{
					mtl	= mr.material;
				}
				_lst_dm_mtl.Add(mtl);
			}
			else
			{
				if(null == p_item._attach)
				{
					_lst_dm_mtl.Add(null);
					continue;
				}
				mtl		= null;
				smr		= p_item._attach.GetComponent<SkinnedMeshRenderer>();
				if(null != smr)
				{
					mtl	= smr.material;
				}
				mr		= p_item._attach.GetComponent<MeshRenderer>();
				if(null != mr)
				{
					mtl	= mr.material;
				}
				_lst_dm_mtl.Add(mtl);
			}
		}
		//
		int	nAddCount = _lst_add_dm.Count;
		for(int i = 0; i < nAddCount; i++)
		{
			obj_item	p_item	= _lst_add_dm[i];
			if(null == p_item)
			{
				_lst_dm_mtl.Add(null);
				continue;
			}
			if(p_item._e_change == e_item_chg_type._e_replace)
			{
				mtl		= null;
				smr		= p_item.gameObject.GetComponent<SkinnedMeshRenderer>();
				if(null != smr)
				{
					mtl	= smr.material;
				}
				mr		= p_item.gameObject.GetComponent<MeshRenderer>();
				if(null != mr)
				{
					mtl	= mr.material;
				}
				_lst_dm_mtl.Add(mtl);
			}
			else
			{
				if(null == p_item._attach)
				{
					_lst_dm_mtl.Add(null);
					continue;
				}
				mtl		= null;
				smr		= p_item._attach.GetComponent<SkinnedMeshRenderer>();
				if(null != smr)
				{
					mtl	= smr.material;
				}
				mr		= p_item._attach.GetComponent<MeshRenderer>();
				if(null != mr)
				{
					mtl	= mr.material;
				}
				_lst_dm_mtl.Add(mtl);
			}
		}
	}
	//	머트리얼 리스트 특정 항목 변경
	public void set_dm_item_mtl(int p_idx, Material p_mtl)
	{
		SkinnedMeshRenderer	smr	= null;
		MeshRenderer mr			= null;
		Material	mtl			= null;
		//
		if(p_idx < 0)
		{
			return;
		}
		//
		obj_item	p_item		= null;
		if(p_idx < _lst_dummy.Count)
		{
			p_item		= _lst_dummy[p_idx];
		}
		else
		{
			int	nIdx		= p_idx - _lst_dummy.Count;
			if(nIdx < _lst_add_dm.Count)
			{
				p_item	= _lst_add_dm[nIdx];
			}
			else
			{
				return;
			}
		}
		if(null == p_item)
		{
			return;
		}
		if(null == p_mtl)
		{
			return;
		}
		// Sets the material on every renderer type present on the item or its attachment, matching
		// how build_dm_item_mtl read it.
		if(p_item._e_change == e_item_chg_type._e_replace)
		{
			mtl		= null;
			smr		= p_item.gameObject.GetComponent<SkinnedMeshRenderer>();
			if(null != smr)
			{
				smr.material	= p_mtl;
			}
			mr		= p_item.gameObject.GetComponent<MeshRenderer>();
			if(null != mr)
			{
				mr.material	= p_mtl;
			}
		}
		else
		{
			if(null == p_item._attach)
			{
				return;
			}
			mtl		= null;
			smr		= p_item._attach.GetComponent<SkinnedMeshRenderer>();
			if(null != smr)
			{
				smr.material	= p_mtl;
			}
			mr		= p_item._attach.GetComponent<MeshRenderer>();
			if(null != mr)
			{
				mr.material	= p_mtl;
			}
		}
	}
	//	origin add color dummy item
	public void return_orig_add_color_dm()
	{
		if(null == _matcolor)
		{
			return;
		}
		_matcolor.return_orig_add_color_dm();
	}
	//	dm 컬러 설정
	public void set_dm_item_color(string p_property, Color p_color)
	{
		// Works only on the list from the last build_dm_item_mtl and changes only materials that
		// have the named property.
		int	ncount	= _lst_dm_mtl.Count;
		for(int i = 0; i < ncount; i++)
		{
			if(_lst_dm_mtl[i] != null && _lst_dm_mtl[i].HasProperty(p_property))
			{
				_lst_dm_mtl[i].SetColor(p_property, p_color);
			}
		}
	}
	//	dm 컬러 변경
	public void set_dm_item_main_color(Color p_color)
	{
		int	ncount	= _lst_dm_mtl.Count;
		for(int i = 0; i < ncount; i++)
		{
			if(_lst_dm_mtl[i] != null)
			{
				_lst_dm_mtl[i].color	= p_color;
			}
		}
	}
	//	원상복귀
	public void request_return_mtl()
	{
		if(null == _matcolor)
		{
			return;
		}
		// Both material requests do nothing unless the object manager provides its wrap-ramp
		// material.
		if(null != mgr_obj.singleton._mtl_wrap_ramp)
		{
			_matcolor.request_return_mtl(mgr_obj.singleton._mtl_wrap_ramp);
		}
	}
	//	게임 중 머트리얼
	public void request_game_mtl()
	{
		if(null == _matcolor)
		{
			return;
		}
		if(null != mgr_obj.singleton._mtl_wrap_ramp)
		{
			_matcolor.request_game_mtl(mgr_obj.singleton._mtl_wrap_ramp);
		}
	}
	//	트레일 더미 리턴
	public GameObject get_trail_dummy(int p_idx)
	{
		// Returns null for an empty list or an index at or past the count.
		if(_lst_trail_dummy.Count == 0 || _lst_trail_dummy.Count <= p_idx)
		{
			return null;
		}
		return	_lst_trail_dummy[p_idx];
	}
	//	발을 가진 더미 리턴
	public GameObject get_foot_dummy()
	{
		return	_foot_dummy;
	}
	//	ani lock 설정
	public void build_lock_ani()
	{
		// Records the current world position, world rotation and local scale of every non-null
		// dummy. From then on Update pins them to that pose each frame, whatever the animation
		// does, until return_lock_ani empties the list.
		_lst_lock_ani.Clear();		//	가장먼저 초기화
		for(int i = 0; i < _lst_dummy.Count; i++)
		{
			if(null == _lst_dummy[i])
			{
				continue;
			}
			lock_ani_info	info	= new lock_ani_info();
			info._v_pos				= _lst_dummy[i].gameObject.transform.position;
			info._q_rot				= _lst_dummy[i].gameObject.transform.rotation;
			info._v_scale			= _lst_dummy[i].gameObject.transform.localScale;
			info._bone				= _lst_dummy[i].gameObject.transform;
			_lst_lock_ani.Add(info);
		}
	}
	//	lock ref clear
	public	void return_lock_ani()
	{
		_lst_lock_ani.Clear();		//	가장먼저 초기화
	}
	//	process lock ani
	public void process_lock_ani_dm_weapon()
	{
		// Called from Update each frame; with an empty list it does nothing.
		int	nCount	= _lst_lock_ani.Count;
		for(int i = 0; i < nCount; i++)
		{
			if(null == _lst_lock_ani[i])
			{
				continue;
			}
			lock_ani_info	info	= _lst_lock_ani[i];
			info._bone.position		= info._v_pos;
			info._bone.rotation		= info._q_rot;
			info._bone.localScale	= info._v_scale;
		}
	}
}
