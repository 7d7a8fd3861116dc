// class name start with state_xxx, in this case the prefix is ai.

using UnityEngine;
using System.Collections;

/// <summary>
/// Holds one AI state machine per character. make_fsm(obj_avatar) creates one instance of every AI
/// state nested below, binds each to the avatar, registers them all in a new FSMSystem kept in
/// _fsm, and starts in ai_waiting. Each nested state reaches its character through the inherited
/// _o_con. It uses change_state for animation states and change_state_ai for AI states.
/// </summary>
public class state_ai_base : obj_state 
{

	public state_ai_base () 
	{
	}

	// need override.
	public override void make_fsm()
	{
	}

	/// <summary>
	/// Every call builds fresh state objects, so per-state timers and flags start from their field
	/// defaults. The FSMSystem is also new, so it replaces whatever _fsm held before. Each state
	/// gets its owner through set_owner before any of them is registered.
	/// </summary>
	public override void make_fsm ( obj_avatar p_avatar )
	{
		// create ai states.
		state_ai_waiting state_ai_waiting_ = new state_ai_waiting();
		state_ai_waiting_.set_owner ( p_avatar );

		state_ai_control_moving state_ai_control_moving_ = new state_ai_control_moving();
		state_ai_control_moving_.set_owner ( p_avatar );

		state_ai_targeting state_ai_targeting_ = new state_ai_targeting();
		state_ai_targeting_.set_owner ( p_avatar );

		state_ai_tracking state_ai_tracking_ = new state_ai_tracking();
		state_ai_tracking_.set_owner ( p_avatar );

		state_ai_keep_dist state_ai_keep_dist_ = new state_ai_keep_dist();
		state_ai_keep_dist_.set_owner ( p_avatar );

		state_ai_use_skill state_ai_use_skill_ = new state_ai_use_skill();
		state_ai_use_skill_.set_owner ( p_avatar );

		state_ai_dead state_ai_dead_ = new state_ai_dead();
		state_ai_dead_.set_owner ( p_avatar );

		state_ai_posture state_ai_posture_ = new state_ai_posture();
		state_ai_posture_.set_owner ( p_avatar );

		state_ai_respawn state_ai_respawn_ = new state_ai_respawn();
		state_ai_respawn_.set_owner ( p_avatar );

		state_ai_beaten state_ai_beaten_ = new state_ai_beaten();
		state_ai_beaten_.set_owner ( p_avatar );

		state_ai_stun state_ai_stun_ = new state_ai_stun();
		state_ai_stun_.set_owner ( p_avatar );

		state_ai_knockdown state_ai_knockdown_ = new state_ai_knockdown();
		state_ai_knockdown_.set_owner ( p_avatar );

		state_ai_freeze state_ai_freeze_ = new state_ai_freeze();
		state_ai_freeze_.set_owner ( p_avatar );

		state_ai_knockback state_ai_knockback_ = new state_ai_knockback();
		state_ai_knockback_.set_owner ( p_avatar );

		state_ai_blind state_ai_blind_ = new state_ai_blind();
		state_ai_blind_.set_owner ( p_avatar );

		state_ai_silence state_ai_silence_ = new state_ai_silence();
		state_ai_silence_.set_owner ( p_avatar );

		state_ai_petrify state_ai_petrify_ = new state_ai_petrify();
		state_ai_petrify_.set_owner ( p_avatar );

		state_ai_electricshock state_ai_electricshock_ = new state_ai_electricshock();
		state_ai_electricshock_.set_owner ( p_avatar );

		state_ai_sleep state_ai_sleep_ = new state_ai_sleep();
		state_ai_sleep_.set_owner ( p_avatar );

		state_ai_resurgent state_ai_resurgent_ = new state_ai_resurgent();
		state_ai_resurgent_.set_owner ( p_avatar );

		state_ai_lock_target state_ai_lock_target_ = new state_ai_lock_target();
		state_ai_lock_target_.set_owner ( p_avatar );

		state_ai_wait_end_scene_skill_effect state_ai_wait_end_scene_skill_effect_ = new state_ai_wait_end_scene_skill_effect();
		state_ai_wait_end_scene_skill_effect_.set_owner ( p_avatar );

		state_ai_appearance state_ai_appearance_ = new state_ai_appearance();
		state_ai_appearance_.set_owner ( p_avatar );

		// All 23 states are added before the first change_state call, so any AI state can be
		// requested from the start. The add order differs from the creation order above only in
		// placing keep_dist before tracking.
		_fsm = new FSMSystem();
		_fsm.add_state ( state_ai_waiting_ );
		_fsm.add_state ( state_ai_control_moving_ );
		_fsm.add_state ( state_ai_targeting_ );
		_fsm.add_state ( state_ai_keep_dist_ );
		_fsm.add_state ( state_ai_tracking_ );
		_fsm.add_state ( state_ai_use_skill_ );
		_fsm.add_state ( state_ai_dead_ );
		_fsm.add_state ( state_ai_posture_ );
		_fsm.add_state ( state_ai_respawn_ );
		_fsm.add_state ( state_ai_beaten_ );
		_fsm.add_state ( state_ai_stun_ );
		_fsm.add_state ( state_ai_knockdown_ );
		_fsm.add_state ( state_ai_freeze_ );
		_fsm.add_state ( state_ai_knockback_ );
		_fsm.add_state ( state_ai_blind_ );
		_fsm.add_state ( state_ai_silence_ );
		_fsm.add_state ( state_ai_petrify_ );
		_fsm.add_state ( state_ai_electricshock_ );
		_fsm.add_state ( state_ai_sleep_ );
		_fsm.add_state ( state_ai_resurgent_ );
		_fsm.add_state ( state_ai_lock_target_ );
		_fsm.add_state ( state_ai_wait_end_scene_skill_effect_ );
		_fsm.add_state ( state_ai_appearance_ );
		// ai_waiting is the starting state, so a freshly built character first has its movement
		// stopped, its buffs deactivated and its skills held by request_skill_wait.
		_fsm.change_state( StateID.ai_waiting );
	}

	/// <summary>
	/// Idle AI state that parks the character. It stops every kind of movement and targeting, puts
	/// a living character in the stand animation and holds skills until the state is left. execute
	/// does nothing beyond its null check, so another system has to request the next AI state.
	/// </summary>
	public class state_ai_waiting: FSMState
	{
		private float 	_f_cur_time;
		private bool 	_check_time;
		private float	_f_hoding_time = 5f;
		private bool 	_accept = true;

		public state_ai_waiting () 
		{ 
			stateID = StateID.ai_waiting;
		}

		/// <summary>
		/// Answers false from enter until exit and true otherwise; the requested id is ignored. The
		/// pattern repeats in every state here that has an _accept field.
		/// </summary>
		public override bool accept_next_state ( StateID id )
		{
			return _accept;
		}

		/// <summary>
		/// With no container, enter returns before _accept is cleared, so the state keeps answering
		/// true.
		/// </summary>
		public override void enter () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_accept = false;

			// stop action.
			_o_con.set_ai_info ( "state_ai_waiting:enter" );
			// Targeting, obstacle avoidance, current movement and queued move requests are each
			// switched off, so nothing carried over from a previous AI state keeps steering the
			// character.
			_o_con.set_active_targeting ( false );
			_o_con.active_avoid ( false );
			_o_con.stop_move ();
			_o_con.reset_move_query ();
			_o_con.request_alpha_reest ( 0.1f );
			// check selected.
			if ( _o_con.is_self () && mgr_input.singleton._con_seleted == _o_con )
			{
			}
			// Skill values are cleared for dead and living characters alike. Only the stand
			// animation below depends on is_dead.
			_o_con.clear_skill_value ();
			// The dead check keeps a corpse from being put back into the stand animation by the
			// idle state.
			if ( false == _o_con.is_dead() )
			{
				_o_con.change_state( StateID.stand );
			}
			// Abnormal buffs are removed first, then all remaining buffs are deactivated. exit
			// reactivates them with set_active_buff_all(true), so buffs only tick outside this
			// state.
			_o_con.remove_abnormal_buff ();
			_o_con.set_active_buff_all ( false );
			// default camera.
			if ( _o_con.is_dm_camera () )
			{
				// When the character is using the dm camera, the skill camera callback is turned
				// off so the view returns to its default.
				_o_con.callback_change_skill_cam ( false );
			}
			// Paired with request_skill_wait(false) in exit, so skills are held exactly while the
			// character is idle here.
			_o_con.request_skill_wait ( true );
		}

		/// <summary>
		/// Undoes the two holds placed by enter: skills are released and buffs reactivated. A null
		/// container skips even the _accept reset.
		/// </summary>
		public override void exit () 
		{
			if ( null == _o_con )
			{
				return;
			}
			if ( _o_con.is_self () )
			{
			}
			_accept = true;
			_o_con.request_skill_wait ( false );
			_o_con.set_active_buff_all ( true );
		}

		public override void execute () 
		{
			if ( null == _o_con )
			{
				return;
			}
		}
	}

	/// <summary>
	/// Plays the posture animation and returns to ai_waiting once the container reports the
	/// animation finished.
	/// </summary>
	public class state_ai_posture : FSMState
	{
		private float 	_f_cur_time;
		private bool 	_check_time;
		private float	_f_hoding_time = 5f;
		private bool 	_accept = true;

		public state_ai_posture () 
		{ 
			stateID = StateID.ai_posture;
		}

		public override bool accept_next_state ( StateID id )
		{
			return _accept;
		}

		/// <summary>
		/// The second null check in enter can never trigger after the first one; the only effective
		/// work is clearing _accept and starting the posture animation.
		/// </summary>
		public override void enter () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_accept = false;
			if ( null == _o_con )
			{
				return;
			}
			_o_con.change_state( StateID.posture );
		}

		public override void exit () 
		{
			_accept = true;
		}

		public override void execute () 
		{
			if ( null == _o_con )
			{
				return;
			}
			// is_finish is polled every frame. The state has no timeout, so an animation that
			// never finishes keeps the character here.
			if ( _o_con.is_finish () )
			{
				_o_con.change_state_ai ( StateID.ai_waiting );
				return;
			}		
		}
	}

	/// <summary>
	/// Respawn sequence. enter starts the dissolve-in and spawns a respawn effect scaled to the
	/// character. execute counts 2 seconds, then returns to ai_waiting and fires the container
	/// callback once.
	/// </summary>
	public class state_ai_respawn : FSMState
	{
		private float 	_f_cur_time;
		private bool 	_check_time;
		private float	_f_hoding_time = 2f;
		private bool 	_accept = true;

		public state_ai_respawn () 
		{ 
			stateID = StateID.ai_respawn;
		}

		public override bool accept_next_state ( StateID id )
		{
			return _accept;
		}

		/// <summary>
		/// _f_cur_time and _check_time are reset only after the null check, so a missing container
		/// leaves the timer untouched and execute returns early anyway.
		/// </summary>
		public override void enter () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_accept = false;
			_f_cur_time = 0f;
			_check_time = true;
			// active.
			_o_con.request_dissolve_respawn ();
			// The effect index comes from the container, and the effect is created at the
			// character's transform position with no rotation. The gameObject argument ties the
			// effect to this character.
			GameObject eff = mgr_obj.singleton.create_effect ( 
				_o_con.get_idx_eff_respawn(), 
				_o_con.get_tf().position, 
				Quaternion.identity, 
				_o_con.gameObject);
			if ( null != eff )
			{
				// The effect's own scale is multiplied by the character's local scale so bigger
				// characters get a bigger effect. For example, a character at (2,2,2) and an
				// effect at (1,0.5,1) give (2,1,2).
				Vector3 v_scale = _o_con.transform.localScale;
				Vector3 v_eff_scale = eff.transform.localScale;
				// Vector3.Scale multiplies component by component and writes the result back into
				// v_eff_scale, which is then assigned to the effect.
				v_eff_scale.Scale ( v_scale );
				eff.transform.localScale = v_eff_scale;
			}
		}

		public override void exit () 
		{
			_accept = true;
		}

		public override void execute () 
		{
			if ( false == _check_time )
			{
				return;
			}
			if ( null == _o_con )
			{
				return;
			}
			_f_cur_time += Time.deltaTime;
			// The comparison is strictly greater than 2 seconds. At 60 frames per second that is
			// about 121 frames, counted from the first execute after enter.
			if ( _f_cur_time > _f_hoding_time )
			{
				// _check_time is cleared before the transitions, so apply_callback runs once per
				// respawn even if execute is called again before the state changes.
				_check_time = false;
				_o_con.change_state_ai ( StateID.ai_waiting );
				_o_con.apply_callback ();

			}
		}
	}

	/// <summary>
	/// Revives a character. enter makes its GameObject active again if it was turned off. After
	/// more than 2 seconds, execute loads an effect resource at the character's position and scale,
	/// returns to ai_waiting and fires the container callback once.
	/// </summary>
	public class state_ai_resurgent : FSMState
	{
		private float 	_f_cur_time;
		private bool 	_check_time;
		private float	_f_hoding_time = 2f;
		private bool 	_accept = true;

		public state_ai_resurgent () 
		{ 
			stateID = StateID.ai_resurgent;
		}

		public override bool accept_next_state ( StateID id )
		{
			return _accept;
		}

		public override void enter () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_accept = false;
			_f_cur_time = 0f;
			_check_time = true;
			// active.
			if ( null == _o_con )
			{
				return;
			}
			// A character can arrive here with its GameObject disabled, for example after death
			// handling. It is switched back on so it renders and receives updates again.
			if ( false == _o_con.gameObject.activeSelf )
			{
				_o_con.gameObject.SetActive ( true );
			}
		}

		public override void exit () 
		{
			_accept = true;
		}

		public override void execute () 
		{
			if ( false == _check_time )
			{
				return;
			}
			if ( null == _o_con )
			{
				return;
			}
			_f_cur_time += Time.deltaTime;
			// The effect load uses the character's local scale and current position, with no
			// rotation. It starts in the same frame the state hands off to ai_waiting.
			if ( _f_cur_time > _f_hoding_time )
			{
				mgr_obj.singleton.load_async_res ( e_res_type._effect,
					1314923020,
					_o_con.transform.localScale,
					_o_con.get_pos(),
					Quaternion.identity );
				// Clearing _check_time first keeps the effect load and apply_callback from
				// repeating on later frames.
				_check_time = false;
				_o_con.change_state_ai ( StateID.ai_waiting );
				_o_con.apply_callback ();
			}
		}
	}

	/// <summary>
	/// Moves the character along a path to the container's move target. It hands off to
	/// ai_targeting either on arrival or when it has barely moved for more than 1.5 seconds in a
	/// row, which counts as stuck.
	/// </summary>
	public class state_ai_control_moving: FSMState
	{
		private obj_container	_target;
		private float 			_f_cur_time;
		private Vector3 		_v_keep_pos = Vector3.zero;
		/// <summary>
		/// Seconds of continuous stalling allowed before giving up on the move.
		/// </summary>
		private float 			_f_cur_expire = 1.5f;
		private bool 			_b_check_dist;
		/// <summary>
		/// Horizontal distance per frame at or below which the character counts as not moving.
		/// </summary>
		private float 			_f_check_dist = 0.01f;
		private Vector3	 		_v_old_pos = Vector3.zero;
		private bool 			_accept = true;

		public state_ai_control_moving () 
		{ 
			stateID = StateID.ai_control_moving;
		}

		public override bool accept_next_state ( StateID id )
		{
			return _accept;
		}

		/// <summary>
		/// is_check_valid is the inherited guard; when it fails, enter leaves every field,
		/// including _accept, unchanged.
		/// </summary>
		public override void enter () 
		{
			if ( false == is_check_valid () )
			{
				return;
			}
			_accept = false;
			// The run animation and the path request are issued only while mgr_input.singleton
			// exists. Avoidance is enabled and targeting disabled either way.
			if ( null != mgr_input.singleton )
			{
				_o_con.change_state( StateID.run );
				_o_con.request_move_dt_by_path ( null, null, _o_con.get_move_target_pos() );
			}
			_o_con.set_active_targeting( false );
			_o_con.active_avoid ( true );
			// Resets stall detection and records the starting position as the baseline for the
			// first per-frame distance.
			_f_cur_time = 0f;
			_b_check_dist = false;
			_v_old_pos = _o_con.get_pos();
		}

		public override void exit () 
		{
			_accept = true;
			_o_con.active_avoid ( false );
			if ( mgr_input.singleton._con_seleted == _o_con )
			{
			}
		}

		/// <summary>
		/// Checks run in this order each frame: arrival first, then the stall timeout, then the
		/// stall measurement for the next frame.
		/// </summary>
		public override void execute () 
		{
			if ( false == is_check_valid () )
			{
				return;
			}
			if ( mgr_input.singleton._con_seleted != _o_con )
			{
			}
			// On arrival the character switches to ai_targeting, and the prologue manager is asked
			// to check drag and click selection.
			if ( calc_pos () ) 
			{
				_o_con.change_state_ai ( StateID.ai_targeting );
				mgr_prologue.singleton.checkSelectDragChar ();
				mgr_prologue.singleton.checkSelectClickChar ();

				return;
			}
			// The stall timer only advances once the previous frame armed _b_check_dist. So the
			// first stalled frame arms it, and the time builds from the next frame on.
			if ( true == _b_check_dist )
			{
				_f_cur_time += Time.deltaTime;
				if ( _f_cur_time > _f_cur_expire )
				{
					_o_con.change_state_ai ( StateID.ai_targeting);
					return;
				}
			}
			// The y component is zeroed so that only ground-plane movement counts. Slopes or jumps
			// do not reset the stall timer.
			Vector3 v_dist = _v_old_pos - _o_con.get_pos ();
			v_dist.y = 0;
			float f_dist = v_dist.magnitude;
			// A single frame with more than 0.01 units of horizontal movement clears the flag and
			// the timer. Stalling must therefore be continuous to reach 1.5 seconds.
			if ( f_dist <= _f_check_dist )
			{
				_b_check_dist = true;
			}
			else
			{
				_b_check_dist = false;
				_f_cur_time = 0f;
			}
			// The baseline is updated every frame, so the check measures movement per frame and
			// not total progress.
			_v_old_pos = _o_con.get_pos();
		}
	
		/// <summary>
		/// Arrival test on the horizontal distance between the character and its move target. It
		/// uses strict less-than against the blackboard's _eps_keep_dist, so being exactly at
		/// epsilon does not count.
		/// </summary>
		private bool calc_pos ()
		{
			Vector3 v_dist = _o_con.get_pos() - _o_con.get_move_target_pos();
			v_dist.y = 0;
			float f_dist = v_dist.magnitude;
			// For example, with _eps_keep_dist at 0.2, a gap of (0.1, 3, 0.1) flattens to about
			// 0.141 and counts as arrived, whatever the height difference.
			if ( f_dist < mgr_blackboard.singleton._eps_keep_dist )
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Target-search state. enter clears dead targets, picks a collision layer by friendship and
	/// may send invincible enemies to ai_waiting on info screens. execute keeps the character
	/// standing and re-requests ai_targeting every 0.1 seconds until check_skill_target reports
	/// true.
	/// </summary>
	public class state_ai_targeting: FSMState
	{
		private float 	_f_cur_time;
		private float	_f_hoding_time = 0.1f;
		/// <summary>
		/// _accept has no initializer here, so it starts false. This state answers false until its
		/// first exit sets it true.
		/// </summary>
		private bool 	_accept;
		private char_skill	_skill;

		public state_ai_targeting () 
		{ 
			stateID = StateID.ai_targeting;
		}

		public override bool accept_next_state ( StateID id )
		{
			return _accept;
		}

		/// <summary>
		/// A dead character returns before _accept is cleared and before the timer reset, so
		/// entering this state does nothing for corpses.
		/// </summary>
		public override void enter () 
		{
			if ( null == _o_con )
			{
				return;
			}
			if ( _o_con.is_dead() )
			{
				return;
			}
			_o_con.set_ai_info ( "state_ai_targeting:enter" );
			_accept = false;
			_o_con.set_active_targeting( true );
			_o_con.set_move_active ( true );
			_f_cur_time = 0f;
			// Aggro data is reset on every entry, so each search starts without earlier aggro.
			_o_con.reset_agro_info ();
			// A target that is already dead is dropped from both the normal and the manual target
			// slot.
			obj_container target = _o_con.get_target ();
			if ( null != target )
			{
				if ( true == target.is_dead () )
				{
					_o_con.set_target ( null );
					_o_con.set_manual_target ( null );
				}
			}
			// The local target variable still holds the dead reference after the clear above.
			// clear_base_skill therefore runs only when get_target returned null in the first
			// place.
			if ( null == target )
			{
				_o_con.clear_base_skill ();
			}
			// check selected.
			if ( _o_con.is_self () )
			{
			}
			// find target.
			bool b_invincibility = false;
			// On the collection or avatar-information panels the scene runs in invincibility mode,
			// and that mode decides below whether an enemy may start fighting.
			ui_panel_info pl = mgr_blackboard.singleton._save_pl_info;
			if ( null != pl )
			{
				if ( ui_panel_info.e_type._collection == pl._e_type ||
					ui_panel_info.e_type._avatar_information == pl._e_type )
				{
					b_invincibility = true;
				}
			}
			// Enemies are moved to layer_enemy and friends to layer_char. Any other friendship
			// value keeps its current layer.
			if ( _o_con.get_friend_ship() == e_friendship._e_enemy )
			{
				_o_con.set_change_layer ( LayerMask.NameToLayer("layer_enemy") );
				// Only an enemy that is itself invincible, and only on those panels, is sent
				// straight to ai_waiting instead of searching.
				if ( true == b_invincibility )
				{
					if ( _o_con.is_invincibility () )
					{
						_o_con.change_state_ai ( StateID.ai_waiting );
						return;
					}
				}
			}
			else if ( _o_con.get_friend_ship() == e_friendship._e_friend )
			{
				_o_con.set_change_layer ( LayerMask.NameToLayer("layer_char") );
			}
		}

		public override void exit () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_o_con.set_active_targeting ( false );
			_accept = true;
		}

		/// <summary>
		/// Dead characters skip the whole frame, matching the early return in enter.
		/// </summary>
		public override void execute () 
		{
			if ( null == _o_con )
			{
				return;
			}
			if ( _o_con.is_dead() )
			{
				return;
			}
			// When check_skill_target reports true, the rest of the frame is skipped, so the stand
			// animation is not forced.
			if ( _o_con.check_skill_target () )
			{
				return;
			}
			// stand.
			if ( _o_con.get_cur_state_id () != StateID.stand )
			{
				// Stand is set only when a different animation state is active, so an ongoing
				// stand is not restarted every frame.
				_o_con.change_state ( StateID.stand );
			}
			// The timer restarts at 0 after each 0.1-second period, so ai_targeting is requested
			// again about every 6 frames at 60 frames per second.
			_f_cur_time += Time.deltaTime;
			if ( _f_cur_time >= _f_hoding_time )
			{
				_f_cur_time = 0f;
				_o_con.change_state_ai ( StateID.ai_targeting );
			}
		}
	}

	/// <summary>
	/// Chases the current target until a skill can be used. On each frame it may start an AI skill,
	/// step back when overlapping the target, fire a selected skill when in range, or path toward
	/// the target every 0.5 seconds. After 5 seconds without finishing, it gives up and returns to
	/// ai_targeting.
	/// </summary>
	public class state_ai_tracking: FSMState
	{
		private obj_container	_target;
		private float 			_f_cur_time;
		private float 			_f_hoding_time = 0.5f;
		/// <summary>
		/// Total seconds of tracking before the target is dropped; time spent in fallback does not
		/// count because it resets this timer.
		/// </summary>
		private float 			_t_expire = 5f;
		private float 			_t_cur_expire;
		private float 			_f_limit_dist = 1f;
		/// <summary>
		/// Minimum allowed centre distance, recomputed in enter as the sum of both radii.
		/// </summary>
		private float 			_f_check_radius = 0.5f;
		private float 			_f_dist_cur_time;
		private float 			_f_dist_cur_expire = 0.5f;
		private float 			_f_check_dist = 0.1f;
		private bool 			_b_check_dist;
		private bool 			_b_fall_back;
		private Vector3	 		_v_old_pos = Vector3.zero;
		private atk_lock		_atk_lock = null;
		private bool 			_accept = true;

		public state_ai_tracking () 
		{ 
			stateID = StateID.ai_tracking;
		}

		public override bool accept_next_state ( StateID id )
		{
			return _accept;
		}

		/// <summary>
		/// A missing target sends the character back to ai_targeting right away, after _accept was
		/// already cleared.
		/// </summary>
		public override void enter () 
		{
			if ( false == is_check_valid () )
			{
				return;
			}
			_o_con.set_ai_info ( "state_ai_tracking:enter" );
			_accept = false;
			_target = _o_con.get_target ();
			if ( null == _target )
			{
				_o_con.change_state_ai ( StateID.ai_targeting );
				return;
			}
			// The attack lock is looked up by the character's cid. _atk_lock stays as it was when
			// there is no lock or the lock has no container.
			atk_lock a_lock = mgr_blackboard.singleton.get_atk_lock ( _o_con.get_cid() );
			if ( null != a_lock )
			{
				if ( null != a_lock._con )
				{
					_atk_lock = a_lock._con.get_lock_by_con ( _o_con );
				}
			}
			_f_cur_time = 0f;
			_t_cur_expire = 0f;
			Vector3 v_dist = _target.get_tf().position - _o_con.get_tf().position;
			float f_dist = v_dist.magnitude;
			_o_con.set_active_targeting( false );
			// apply skill.
			bool b_dist_select = false;
			// If a selected skill can already reach the target on entry, the character stops into
			// stand instead of keeping a run animation.
			b_dist_select = _o_con.check_dist_selected_skill ( _target );
			if ( true == b_dist_select )
			{
				if ( _o_con.get_cur_state_id () != StateID.stand )
					_o_con.change_state ( StateID.stand );
			}
			if ( false == Mathf.Approximately ( v_dist.magnitude, 0f ) )
			{
			}
			// The overlap threshold is the sum of both radii; for example 0.5 and 0.7 give 1.2
			// units.
			_o_con.active_avoid ( true );
			// dist.
			_f_check_radius = ( _o_con.get_radius() + _target.get_radius() );
			// stop.
			_f_dist_cur_time = 0f;
			_b_check_dist = false;
			// Baseline for distance checks, taken at entry.
			_v_old_pos = _o_con.get_pos();
		}

		public override void exit () 
		{
			_accept = true;
			if ( null == _o_con )
			{
				return;
			}
			_o_con.active_avoid ( false );
		}

		/// <summary>
		/// Priority order each frame: AI skill, lost target, self-target, fallback pause, 5-second
		/// expiry, 0.5-second move tick, overlap fallback, skill range, immobile rotation, then
		/// movement.
		/// </summary>
		public override void execute () 
		{
			if ( false == is_check_valid () )
			{
				return;
			}
			bool b_move = false;
			bool b_dist_select = false;
			// An available AI skill wins over tracking. The target is cleared and the skill is
			// applied before anything else this frame.
			if ( _o_con.check_skill_ai () )
			{
				_o_con.set_target ( null );
				_o_con.apply_skill_ai ( true );
				return;
			}
			// _target is read only in enter, so this triggers when enter found no target or the
			// container was missing.
			if ( null == _target )
			{
				_o_con.set_target ( null );
				_o_con.change_state_ai ( StateID.ai_targeting );
				return;
			}
			// When targeting itself, the character only casts a selected skill if one is enabled,
			// and otherwise waits in this state.
			if ( _target == _o_con )
			{
				if ( _o_con.is_enable_seleced_skill () )
				{
					_o_con.apply_sel_skill ();
					_o_con.stop_move ();
					_o_con.change_state_ai ( StateID.ai_use_skill );
				}
				// targeting.
				return;
			}
			// While a fallback move runs, both timers are reset each frame. Tracking therefore
			// cannot expire and no move is issued until the fallback ends.
			if ( true == _o_con.is_fallback() )
			{
				_f_cur_time = 0f;
				_t_cur_expire = 0f;
				b_move = false;
				return;
			}
			// Uses >= 5 seconds, so expiry lands on the first frame at or past the limit. The
			// target is cleared so ai_targeting searches again.
			_t_cur_expire += Time.deltaTime;
			if ( _t_cur_expire >= _t_expire )
			{
				_o_con.set_target ( null );
				_o_con.change_state_ai ( StateID.ai_targeting );
				return;
			}
			// hold.
			_f_cur_time += Time.deltaTime;
			// b_move is true on exactly one frame per 0.5-second period. The movement requests
			// below use it to throttle path queries.
			if ( _f_cur_time >= _f_hoding_time )
			{
				_f_cur_time = 0f;
				b_move = true;
			}

			// Unlike the other distance checks in this file, this one uses the full 3D distance,
			// height included.
			Vector3 v_dir = _target.get_tf().position - _o_con.get_tf().position;
			float f_dist = v_dir.magnitude;
			// dist.
			if ( f_dist < _f_check_radius )
			{
				// The step-back direction is the flattened vector from target to self, and the
				// destination is the current position plus the radius sum along it. For example,
				// self at the origin, target at (1,0,0) and radii summing to 1.2 give f_dist 1 <
				// 1.2, so the destination is (-1.2,0,0), with 0.1 passed to request_fallback.
				Vector3 v_fallback = -v_dir;
				v_fallback.y = 0f;
				v_fallback.Normalize ();
				// Mathf.Abs keeps the step length non-negative even if the radii sum to a negative
				// value.
				float f_radius = Mathf.Abs ( _o_con.get_radius() + _target.get_radius() );
				v_dir = _o_con.get_tf().position + v_fallback * f_radius;
				// v_dir now holds the fallback destination and not a direction. The return keeps
				// the later code from using it.
				_o_con.request_fallback ( v_dir, 0.1f );
				return;
			}
			// The skill-range check is redone every frame because both the character and the
			// target move.
			b_dist_select = _o_con.check_dist_selected_skill ( _target );
			if ( true == b_dist_select )
			{
				// In range with an enabled skill, the character casts, stops and switches to
				// ai_use_skill.
				if ( _o_con.is_enable_seleced_skill () )
				{
					_o_con.apply_sel_skill ();
					_o_con.stop_move ();
					_o_con.change_state_ai ( StateID.ai_use_skill );
					return;
				}
				else if ( false == b_move )
				{
					// In range without a usable skill and outside a move tick, the character just
					// stands and waits.
					if ( _o_con.get_cur_state_id () != StateID.stand )
						_o_con.change_state ( StateID.stand );
					return;
				}
			}
			if ( false == b_move )
			{
				// Characters that cannot move only turn toward the target and stand, except on
				// move ticks.
				if ( _o_con.dont_move() ) 
				{
					_o_con.request_rotate ( v_dir );
					if ( _o_con.get_cur_state_id () != StateID.stand )
						_o_con.change_state ( StateID.stand );
					return;
				}
			}
			if ( true == b_move )
			{
				if ( false == b_dist_select )
				{
					// Characters for which is_act_boss is true never path toward the target; on
					// move ticks they only rotate to face it.
					if ( false == _o_con.is_act_boss () )
					{
						_o_con.request_move_dt_by_path( null, null, _target.get_pos () );
					}
					else
					{
						_o_con.request_rotate ( v_dir );
					}
				}
				else
				{
					// In skill range on a move tick, the character faces the target and stands
					// instead of walking closer.
					_o_con.request_rotate ( v_dir );
					if ( _o_con.get_cur_state_id () != StateID.stand )
					_o_con.change_state ( StateID.stand );
				}
			}
		}

		private void request_fall_back ()
		{
		}

		private void compl_fall_back ()
		{
		}
	}

	/// <summary>
	/// Walks to a lock point taken from the attack-lock table. Once within the blackboard's
	/// _lock_eps horizontally, it hands over to ai_tracking. It gives up and returns to
	/// ai_targeting on a 5-second limit, on a missing lock point, or when it stays stuck for more
	/// than 4 seconds while is_moving is true.
	/// </summary>
	public class state_ai_lock_target: FSMState
	{
		private obj_container	_target;
		private float 			_f_cur_time;
		private float 			_f_hoding_time = 0.5f;
		private float 			_t_expire = 5f;
		private float 			_t_cur_expire;
		private atk_lock		_atk_lock;
		private float 			_f_dist_cur_time;
		/// <summary>
		/// Stuck time allowed while the character reports moving but stays in place.
		/// </summary>
		private float 			_f_dist_cur_expire = 4f;
		private float 			_f_check_dist = 0.01f;
		private bool 			_b_check_dist;
		private Vector3	 		_v_old_pos = Vector3.zero;
		private bool 			_accept = true;

		public state_ai_lock_target () 
		{ 
			stateID = StateID.ai_lock_target;
		}

		public override bool accept_next_state ( StateID id )
		{
			return _accept;
		}

		/// <summary>
		/// The lock is resolved once on entry. A missing table entry sends the character to
		/// ai_targeting, while a lock with no container leaves _atk_lock null, which execute
		/// handles on its first frame.
		/// </summary>
		public override void enter () 
		{
			if ( false == is_check_valid () )
			{
				return;
			}
			_o_con.set_ai_info ( "state_ai_lock_target:enter" );
			_accept = false;
			_atk_lock = null;
			atk_lock a_lock = mgr_blackboard.singleton.get_atk_lock ( _o_con.get_cid() );
			if ( null != a_lock )
			{
				if ( null != a_lock._con )
				{
					_atk_lock = a_lock._con.get_lock_by_con ( _o_con );
				}
			}
			else
			{
				_o_con.change_state_ai ( StateID.ai_targeting );
				return;
			}
			// Timers and the stall baseline are reset only when a lock entry exists; the early
			// return above skips them.
			_f_cur_time = 0f;
			_t_cur_expire = 0f;
			_o_con.set_active_targeting( false );
			_o_con.active_avoid ( true );
			// stop.
			_f_dist_cur_time = 0f;
			_b_check_dist = false;
			_v_old_pos = _o_con.get_pos();
		}

		public override void exit () 
		{
			Debug.Log ( string.Format ( "state_ai_lock_target:exit {0}", _o_con.get_cid() ) );
			_accept = true;
			if ( null == _o_con )
			{
				return;
			}
			_o_con.active_avoid ( false );
		}

		/// <summary>
		/// Order each frame: AI skill, stall timeout, stall measurement, 5-second expiry,
		/// 0.5-second move tick, lock-point check, arrival, then movement.
		/// </summary>
		public override void execute () 
		{
			if ( false == is_check_valid () )
			{
				return;
			}
			// A ready AI skill takes priority over reaching the lock point, as in tracking.
			if ( _o_con.check_skill_ai () )
			{
				_o_con.set_target ( null );
				_o_con.apply_skill_ai ( true );
				return;
			}
			// stop.
			if ( true == _b_check_dist )
			{
				// The stall timeout compares with strict greater-than, so it needs more than 4
				// seconds of armed stall.
				_f_dist_cur_time += Time.deltaTime;
				if ( _f_dist_cur_time > _f_dist_cur_expire )
				{
					Debug.Log ( string.Format ( "------------> state_ai_lock_target : _f_dist_cur_expire" ) );
					_o_con.set_target ( null );
					_o_con.change_state_ai ( StateID.ai_targeting);
					return;
				}
			}
			Vector3 v_dist = _v_old_pos - _o_con.get_pos ();
			v_dist.y = 0;
			float f_dist = v_dist.magnitude;
			if ( f_dist <= _f_check_dist )
			{
				// Stall is only armed while is_moving reports true. Standing still on purpose
				// never counts as stuck, but a blocked walk does.
				if ( _o_con.is_moving () )
				{
					_b_check_dist = true;
				}
			}
			else
			{
				_b_check_dist = false;
				_f_dist_cur_time = 0f;
			}
			_v_old_pos = _o_con.get_pos();

			bool b_move = false;
			_t_cur_expire += Time.deltaTime;
			// The 5-second limit counts from entry and is never reset by progress, so even a
			// moving character gives up after 5 seconds.
			if ( _t_cur_expire >= _t_expire )
			{
				_o_con.set_target ( null );
				_o_con.change_state_ai ( StateID.ai_targeting );
				return;
			}
			// hold.
			_f_cur_time += Time.deltaTime;
			if ( _f_cur_time >= _f_hoding_time )
			{
				_f_cur_time = 0f;
				b_move = true;
			}
			// If the lock or its transform disappears, the target is dropped and the character
			// searches again.
			Transform _tm = ( null != _atk_lock ) ? _atk_lock._tm : null;
			if ( null == _tm )
			{
				_o_con.set_target ( null );
				_o_con.change_state_ai ( StateID.ai_targeting );
				return;
			}
			// Arrival is checked before movement, so a character already at the lock point
			// switches to ai_tracking without another path request.
			if ( true == check_lock_target () )
			{
				Debug.Log ( string.Format ( "------------> state_ai_lock_target : check_lock_target ---> true" ) );
				_o_con.change_state_ai ( StateID.ai_tracking );
				return;
			}
			// Path requests to the lock point are throttled to once per 0.5 seconds.
			if ( true == b_move )
			{
				_o_con.request_move_dt_by_path( null, null, _tm.position );
			}
		}

		/// <summary>
		/// True when the horizontal distance to the lock transform is at or below mgr_blackboard's
		/// _lock_eps. For example, with _lock_eps 0.3 and an offset of (0.2, 5, 0.2), the flattened
		/// distance is about 0.283, which counts as arrived.
		/// </summary>
		private bool check_lock_target ()
		{
			if ( null != _atk_lock ) 
			{
				Transform _tm = _atk_lock._tm;
				if ( null != _tm ) 
				{
					Vector3 v_dist = _tm.position - _o_con.get_tf().position;
					v_dist.y = 0;
					float f_dist = v_dist.magnitude;
					if ( f_dist <= mgr_blackboard.singleton._lock_eps )
					{
						Debug.Log ( string.Format ( "------------> state_ai_lock_target : check_lock_target" ) );
						return true;
					}
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Follows the currently selected character and hands over to ai_targeting once within the
	/// blackboard's _keep_dist. It also hands over after 5 seconds, or after more than 0.5 seconds
	/// stuck while is_moving is true. Characters that cannot move only turn toward the selected
	/// one.
	/// </summary>
	public class state_ai_keep_dist: FSMState
	{
		private obj_container	_target;
		private float 			_f_cur_time;
		private float 			_f_hoding_time = 0.5f;
		private float 			_t_expire = 5f;
		private float 			_t_cur_expire;
		private float 			_f_dist_cur_time;
		private float 			_f_dist_cur_expire = 0.5f;
		private float 			_f_check_dist = 0.1f;
		private bool 			_b_check_dist;
		private Vector3	 		_v_old_pos = Vector3.zero;
		private bool 			_accept = true;

		public state_ai_keep_dist () 
		{ 
			stateID = StateID.ai_keep_dist;
		}

		public override bool accept_next_state ( StateID id )
		{
			return _accept;
		}

		public override void enter () 
		{
			if ( false == is_check_valid () )
			{
				return;
			}
			_o_con.set_ai_info ( "state_ai_keep_dist:enter" );
			_accept = false;
			// get selected character.
			_target = mgr_input.singleton._con_seleted;
			// The follow target is mgr_input's selected character and not the character's own
			// target. With nothing selected, it goes straight back to ai_targeting.
			if ( null == _target )
			{
				_o_con.change_state_ai ( StateID.ai_targeting );
				return;
			}
			_f_cur_time = 0f;
			_t_cur_expire = 0f;
			Vector3 v_dir = _target.get_tf().position - _o_con.get_tf().position;
			_o_con.set_active_targeting( false );
			// The character only turns on entry when the two are not at the same spot, because a
			// zero vector has no direction.
			if ( false == Mathf.Approximately ( v_dir.magnitude, 0f ) )
			{
				_o_con.request_rotate ( v_dir );
			}
			_o_con.active_avoid ( true );
			// The own combat target is cleared, so after leaving keep_dist the targeting state
			// starts from nothing.
			_o_con.clear_target ();
			// stop.
			_f_dist_cur_time = 0f;
			_b_check_dist = false;
			_v_old_pos = _o_con.get_pos();
		}

		public override void exit () 
		{
			_accept = true;
			if ( null == _o_con )
			{
				return;
			}
			_o_con.active_avoid ( false );
		}

		/// <summary>
		/// Checks run in this order each frame: the stall timeout, the stall measurement, the
		/// 5-second expiry, the 0.5-second move tick, the keep distance, and only then rotation or
		/// movement.
		/// </summary>
		public override void execute () 
		{
			if ( false == is_check_valid () )
			{
				return;
			}
			// stop.
			if ( true == _b_check_dist )
			{
				_f_dist_cur_time += Time.deltaTime;
				if ( _f_dist_cur_time > _f_dist_cur_expire )
				{
					_o_con.change_state_ai ( StateID.ai_targeting);
					return;
				}
			}
			Vector3 v_dist = _v_old_pos - _o_con.get_pos ();
			v_dist.y = 0;
			float f_dist = v_dist.magnitude;
			// As in lock_target, stall is armed only while the character reports moving, so an
			// idle character is not treated as stuck.
			if ( f_dist <= _f_check_dist )
			{
				if ( _o_con.is_moving () )
				{
					_b_check_dist = true;
				}
			}
			else
			{
				_b_check_dist = false;
				_f_dist_cur_time = 0f;
			}
			_v_old_pos = _o_con.get_pos();

			// The 5-second limit counts from entry and is never reset, so following ends at the
			// latest then.
			bool b_move = false;
			_t_cur_expire += Time.deltaTime;
			if ( _t_cur_expire >= _t_expire )
			{
				_o_con.change_state_ai ( StateID.ai_targeting );
				return;
			}
			// hold.
			_f_cur_time += Time.deltaTime;
			if ( _f_cur_time >= _f_hoding_time )
			{
				_f_cur_time = 0f;
				b_move = true;
			}
			// _target is the selection captured in enter. Changing the selection later does not
			// retarget this state.
			Vector3 v_dir = _target.get_tf().position - _o_con.get_tf().position;
			v_dir.y = 0;
			float f_dist_target = v_dir.magnitude;
			// Strictly inside _keep_dist means close enough. For example, with _keep_dist 3, a
			// flattened gap of 2.9 ends the follow while 3.0 keeps it going.
			if ( f_dist_target < mgr_blackboard.singleton._keep_dist )
			{
				_o_con.change_state_ai ( StateID.ai_targeting );
				return;
			}
			// Immobile characters rotate and stand every frame instead of waiting for the move
			// tick.
			if ( _o_con.dont_move() ) 
			{
				_o_con.request_rotate ( v_dir );
				if ( _o_con.get_cur_state_id () != StateID.stand )
					_o_con.change_state ( StateID.stand );
				return;
			}
			// Path requests toward the followed character go out once per 0.5 seconds.
			if ( true == b_move )
			{
				_o_con.request_move_dt_by_path ( null, null, _target.get_pos () );
			}
		}
	}

	/// <summary>
	/// Runs one skill use. enter picks the skill and, for targeted skills, turns toward the target.
	/// finish_rot starts the skill animation once the turn completes or times out. execute handles
	/// the dash for cast skills, waits for the captured clip to finish, then chooses the next AI
	/// state. exit undoes the skill camera, scene effect, weapon and input holds.
	/// </summary>
	public class state_ai_use_skill: FSMState
	{
		private obj_container _target;
		private bool _b_rot;
		private float _t_cur;
		private bool _b_check_expire;
		private UnityEngine.AnimationClip _clip;
		private bool _b_finish;
		private Vector3	 _v_start = Vector3.zero;
		private Vector3	 _v_end = Vector3.zero;
		private Vector3	 _v_hit = Vector3.zero;
		private bool _b_prod_skill;
		private bool _b_active_skill;
		private bool _b_base_skill;
		private bool _b_finish_rot;
		private bool _b_use_skill_scene_effect;
		private bool _b_cast;
		private bool _b_col_wall;
		private char_skill	_apl_skill;


		public state_ai_use_skill () 
		{ 
			stateID = StateID.ai_use_skill;
		}
		
		/// <summary>
		/// All per-use flags are reset before any early return, so a skill use never sees flags
		/// left from an earlier one.
		/// </summary>
		public override void enter () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_o_con.set_ai_info ( "state_ai_use_skill:enter" );
			_b_rot = false;
			_b_check_expire = false;
			_b_finish = false;
			_b_prod_skill = false;
			_b_use_skill_scene_effect = false;
			_b_active_skill = false;
			_b_base_skill = false;
			_o_con.change_state ( StateID.stand );
			_o_con.active_avoid ( false );
			// set_use_skill(true) is undone by set_use_skill(false) both when the clip finishes
			// and in exit.
			_o_con.set_use_skill ( true );
			_t_cur = 0f;
			_b_finish_rot = false;
			_b_cast = false;
			_b_col_wall = false;
			_target = _o_con.get_target ();
			// Without stored skill info, there is nothing to cast and the character returns to
			// ai_targeting.
			storage_skill skill = _o_con.get_apply_skill_info ();
			if ( null == skill )
			{
				_o_con.change_state_ai ( StateID.ai_targeting );
				return;
			}
			_o_con.stop_move ();
			// Skills aimed at ANY or SELF need no target and skip the turn.
			bool is_target = true;
			if ( skill.get_interface_target () == ZENVOVIA.e_interface_target.ANY
			   || skill.get_interface_target () == ZENVOVIA.e_interface_target.SELF )
			{
				is_target = false;
			}
			// The applied skill is cached in _apl_skill; execute and finish_rot read it later
			// without a null check.
			char_skill cs = _o_con.get_apply_skill ();
			_apl_skill = cs;
			// Marks skills that count as production skills; finish_rot uses this flag to decide on
			// the skill camera and scene effect.
			_b_prod_skill = _o_con.is_active_skill_except_assistant ( cs );
			if ( true == _b_prod_skill )
			{
			}
			// Only BASE-equipped skills can switch to the critical animation later.
			if ( null != cs ) 
			{
				if ( cs.get_skill_equip () == ZENVOVIA.e_skill_equip.BASE ) 
				{
					_b_base_skill = true;
				}
				_b_active_skill = _o_con.is_active_skill ( cs );
				// heal.
				if ( true == _b_active_skill )
				{
					// Active heal skills also skip the target requirement, so they can be cast
					// without facing an enemy.
					if ( true == cs.is_heal_skill () )
					{
						is_target = false;
					}
				}
			}
			// _clip is null until finish_rot captures it, and execute waits on that.
			_clip = null;
			if ( true == is_target )
			{
				if ( null == _target ) 
				{
					_o_con.change_state_ai ( StateID.ai_targeting );
					return;
				}
				if ( _target.is_dead () )
				{
					_o_con.change_state_ai ( StateID.ai_targeting );
					return;
				}
				// Wall-check endpoints are built from the skill's maximum range along the
				// direction to the target, both 1 unit above the caster's feet. For example,
				// caster at (0,0,0), target at (3,0,4) and max 10 give a direction of (0.6,0,0.8),
				// _v_start (0,1,0) and _v_end (6,1,8).
				Vector3 v_dist = _target.get_tf().position - _o_con.get_tf().position;
				Vector3 v_dir = v_dist;
				v_dir.Normalize ();
				float f_max_dist = _apl_skill.get_max ();
				_v_end = _o_con.get_tf().position + v_dir * f_max_dist;
				_v_start = _o_con.get_tf().position;
				_v_start.y = _v_start.y + 1f;
				_v_end.y = _v_start.y;
				// Above 0.01 units the character turns with finish_rot as the completion callback
				// and starts the turn timeout; closer than that, it casts right away.
				if ( v_dist.magnitude > 0.01f )
				{
					_b_check_expire = true;
					_b_rot = true;
					_o_con.request_rotate ( v_dist,
						new query_empty ( finish_rot ) );
				} 
				else 
				{
					// finish_rot guards itself with _b_finish_rot, so a late rotation callback
					// after a timeout or a direct call does nothing.
					finish_rot ();
				}
			} 
			else 
			{
				finish_rot ();
			}
		}

		/// <summary>
		/// Cleanup runs on every exit, whether the skill finished or was interrupted.
		/// </summary>
		public override void exit () 
		{
			if ( false == _b_finish ) 
			{
				_b_finish = true;
			}
			// effect skill---->
			if ( true == _b_use_skill_scene_effect )
			{
				if ( null != mgr_skill_scene_effect.singleton )
				{
					mgr_skill_scene_effect.singleton.remove_skill_scene_effect_element_by_caster ( _o_con );
				}
			}
			// The finish-skill-cam request goes to db_scene for this caster, so a production
			// camera started in finish_rot is ended even on interruption.
			if ( null != mgr_loader.singleton )
			{
				db_scene db = mgr_loader.singleton._db_scene;
				if ( null != db )
				{
					db.request_finish_skill_cam ( _o_con );
				}
			}
			// The hidden weapon, the forward dash and the button lock set in finish_rot are all
			// restored here.
			_o_con.return_hide_weapon ();
			_o_con.set_use_skill ( false );
			_o_con.stop_forward ();
			_o_con._b_ignore_btn = false;
		}

		/// <summary>
		/// The rotation timeout runs before the _b_rot gate. A turn that never reports completion
		/// is cut off after get_time_expire_rot_skill seconds, and the skill is forced to start.
		/// </summary>
		public override void execute () 
		{
			// expire.
			if ( _b_check_expire ) 
			{
				_t_cur += Time.deltaTime;
				if ( _t_cur > _o_con.get_time_expire_rot_skill () ) 
				{
					_o_con.stop_move ();
					finish_rot ();
					_b_check_expire = false;
				}
			}
			// Nothing else runs until the turn is over; finish_rot clears _b_rot.
			if ( _b_rot ) 
			{
				return;
			}
			if ( null == _o_con )
			{
				return;
			}
			// For NOLOOP_MOVE_DISTANCE skills, a wall between the caster and the full-range
			// endpoint is looked for each frame until one is found. Once found, _b_col_wall stays
			// set for this skill use.
			if ( false == _b_col_wall && _apl_skill.get_cast_type () == ZENVOVIA.e_cast_type.NOLOOP_MOVE_DISTANCE ) 
			{
				bool b_collision = check_raycast ( _v_start, _v_end, 0f );
				if ( true == b_collision )
				{
					_b_col_wall = true;
				}
			}
			// move.
			if ( _o_con.is_skill_cast () && false == _b_cast ) 
			{
				// The dash is issued once per skill use, on the first frame is_skill_cast reports
				// true.
				_b_cast = true;
				// dist.
				Vector3 v_dist = _target.get_tf().position - _o_con.get_tf().position;
				Vector3 v_dir = v_dist;
				v_dir.Normalize ();
				float f_dist = 0f;
				// NOLOOP_MOVE_DISTANCE.
				if ( _apl_skill.get_cast_type() == ZENVOVIA.e_cast_type.NOLOOP_MOVE_DISTANCE ) 
				{
					// NOLOOP_MOVE_DISTANCE dashes the skill's full range unless a wall was hit. In
					// that case, and for every other cast type, the dash stops at the target's
					// edge.
					f_dist = _apl_skill.get_max();
					if ( true == _b_col_wall )
					{
						f_dist = v_dist.magnitude - _target.get_radius ();
					}
				} 
				else 
				{
					// For example, a target 5 units away with radius 1 gives a 4-unit dash, ending
					// at the target's edge.
					f_dist = v_dist.magnitude - _target.get_radius ();
				}
				// The dash destination uses the 3D direction to the target; request_forward gets
				// it along with the skill's cast time.
				v_dist = _o_con.get_tf().position + v_dir * f_dist;
				_o_con.request_forward ( v_dist, _apl_skill.get_cast_time () );
				return;
			}
			// Without a captured clip, the state cannot detect the end of the skill and waits
			// here.
			if ( null == _clip ) 
			{
				return;
			}
			if ( _o_con.is_finish ( _clip ) ) 
			{
				_o_con.set_use_skill ( false );
				// idle.
				_o_con.change_state( StateID.stand );
				// after_process runs before _b_finish is set, so its body still executes on this
				// path.
				after_process ();
				// end.
				_b_finish = true;
				// A queued next AI state takes over first.
				if (_o_con.process_next_ai_state()){
					Debug.Log("state_ai_use_skill --> process_next_ai_state");
					return;
				}
				// An enemy target that is itself in ai_control_moving is dropped, and the next AI
				// skill is applied with false.
				if ( null != _target && _target.get_friend_ship () != _o_con.get_friend_ship () && _target.get_cur_ai_state_id() == StateID.ai_control_moving )
				{
					_o_con.set_target ( null );
					_o_con.apply_skill_ai ( false );
					return;
				}
				// Otherwise another ready AI skill is chained right away; if none is ready, the
				// character searches for targets.
				if ( false == _o_con.check_skill_ai () )
				{
					_o_con.change_state_ai ( StateID.ai_targeting );
				}
				else
				{
				 	_o_con.set_target ( null );
					_o_con.apply_skill_ai ( false );
				}
				return;
			}
		}

		/// <summary>
		/// Starts the skill proper, once per skill use. It resolves the trigger damage type and may
		/// start the production camera and scene effect. It then picks the critical or action
		/// animation, applies the skill and captures the playing clip for execute.
		/// </summary>
		private void finish_rot ()
		{
			if ( true == _b_finish_rot ) 
			{
				return;
			}
			_b_finish_rot = true;
			// skill cam switching.
			ZENVOVIA.e_damage damage_type = ZENVOVIA.e_damage.NORMAL;
			// With a saved trigger skill, it is first copied from the applied skill and then
			// checked by mgr_check_target. Its damage type then decides the animation.
			trigger_skill trigger = _o_con.get_save_trigger_skill();
			if ( null != trigger )
			{
				_o_con.copy_trigger_skill_by_apply_skill ();
				mgr_check_target.singleton.check_target ( trigger );
				damage_type = trigger._damage_type;
			}
			// The saved panel info is read once here and used by both the camera choice and the
			// preview override below.
			ui_panel_info pl = mgr_blackboard.singleton._save_pl_info;
			// collection.
			if ( null != _o_con && true == _b_prod_skill ) 
			{
				// check production camera enabled.
				if ( false == Constant.Feature._off_skill_camera && null != pl )
				{
					// Without saved panel info the skill camera step is skipped, and the animation
					// change and apply_skill below still run.
					if ( null == pl )
					{
						return;
					}
					// On the collection and avatar-information panels, the skill camera always
					// runs. Elsewhere it runs only for friends that pass
					// is_skill_prod_by_probability.
					bool b_check_skill_eye = false;
					if ( ui_panel_info.e_type._collection == pl._e_type ||
						ui_panel_info.e_type._avatar_information == pl._e_type )
					{
						b_check_skill_eye = true;
					}
					else if ( true == _o_con.is_skill_prod_by_probability () &&
						e_friendship._e_friend == _o_con.get_friend_ship () )
					{
						b_check_skill_eye = true;
					}
					if ( true == b_check_skill_eye )
					{
						mgr_blackboard.singleton.request_cam_skill_prod ( 
							_o_con, 
							_o_con.get_apply_skill () );
					}
				}


				// When the blackboard's _b_act_skill_pd is set and camera slot 0 exists, the orbit
				// camera is blocked and its shake reset. The scene is marked as owning a skill
				// camera for this caster, and the camera switches to the slot placed at the
				// caster's beaten transform.
				if ( mgr_blackboard.singleton._b_act_skill_pd ) 
				{
					db_scene db = mgr_loader.singleton._db_scene;
					if ( null != db )
					{
						pd_look_game_point pd = db.get_skill_cam_info ( 0 );
						if ( null != pd )
						{
							mgr_loader.singleton._dh_cam._orbit_cam._b_block = true;
							mgr_loader.singleton._dh_cam._orbit_cam.reset_shake ();
							db._b_skill_cam = true;
							db._con_req_skill_cam = _o_con;
							// The camera rig is moved to the caster before the switch starts, so
							// the shot frames this character.
							pd.gameObject.transform.position = _o_con.get_beaten().position;
							mgr_loader.singleton._dh_cam.request_switch_ex ( pd._tf_target.transform, 
								pd.gameObject.transform,
								mgr_blackboard.singleton._t_skill_pd_in, null );
						}
					}
				}

				// effect skill---->
				if ( true == Constant.OnWorking._scene_skill_effect )
				{
					// _b_use_skill_scene_effect makes exit remove this caster's scene effect
					// element.
					mgr_skill_scene_effect.singleton.add_skill_scene_effect_element ( _o_con, null );
					_b_use_skill_scene_effect = true;
				}
			}
			// On the info panels, a preview flag on the skill forces its stored critical or normal
			// result over the trigger's damage type.
			bool b_skill_chn = false;
			if ( null != pl )
			{
				if ( ui_panel_info.e_type._collection == pl._e_type ||
					ui_panel_info.e_type._avatar_information == pl._e_type )
				{
					if ( true == _apl_skill._b_prev )
					{
						if ( true == _apl_skill._prev_critical )
						{
							damage_type = ZENVOVIA.e_damage.CRITICAL;
						}
						else
						{
							damage_type = ZENVOVIA.e_damage.NORMAL;
						}
					}
				}
			}
			// critical animation.
			if ( true == _b_base_skill && damage_type == ZENVOVIA.e_damage.CRITICAL ) 
			{
				// A critical base skill uses the critical animation when the character has one and
				// falls back to the action animation otherwise.
				if ( false == _o_con.is_exist_ani ( e_anim._e_critical, 0 ) )
				{
					_o_con.change_state ( StateID.action );
				}
				else
				{
					_o_con.change_state ( StateID.critical );
				}
			} 
			else 
			{
				_o_con.change_state ( StateID.action );
			}
			// apply_skill comes after the animation change, so the clip read next is the skill
			// animation.
			_o_con.apply_skill ();
			// _clip stays null when the avatar or its animation component is missing, and execute
			// then never reaches the finish check.
			if ( null != _o_con._avatar && 
				null != _o_con._avatar._anim )
			{
				_clip = _o_con._avatar._anim._current;
			}
			// Button input is ignored during the skill; exit clears this.
			_o_con._b_ignore_btn = true;
			// Clearing _b_rot lets execute proceed from the next frame on.
			_b_rot = false;
		}

		// response critical animation.
		private void after_process ()
		{
			// Does nothing once the skill use is marked finished.
			if ( _b_finish ) 
			{
				return;
			}
			// When the next queued AI state is ai_control_moving, the target is not refreshed.
			if ( _o_con._next_ai_state == StateID.ai_control_moving ) 
			{
				return;
			}
			// Refreshes _target from the container, so the hand-off check in execute uses the
			// current target.
			_target = _o_con.get_target ();
			char_skill skill = _o_con.get_apply_skill ();
			if ( null != skill ) 
			{
				if (    skill.get_interface_target () != ZENVOVIA.e_interface_target.ANY
				     && skill.get_interface_target () != ZENVOVIA.e_interface_target.SELF
				     && skill.get_interface_target () != ZENVOVIA.e_interface_target.TARGET_ANY
				     && skill.get_interface_target () == ZENVOVIA.e_interface_target.TARGET_ENEMY){
						if ( null != _target && _target.get_friend_ship () != _o_con.get_friend_ship () ) 
						{
						}
				} 
				else if ( skill.get_interface_target () == ZENVOVIA.e_interface_target.TARGET_PARTY ) 
				{
					if ( null != _target && _target.get_friend_ship () != _o_con.get_friend_ship () ) 
					{
					}
				}
			} 
		}

		/// <summary>
		/// Linecast runs from p_ori to p_dir, which is an end point and not a direction. It returns
		/// true only when the hit collider's layer is in the wall mask.
		/// </summary>
		private bool check_raycast ( Vector3 p_ori, Vector3 p_dir, float p_dist )
		{
			Debug.DrawRay ( p_ori, p_dir, Color.blue );
			RaycastHit hit;
			if ( Physics.Linecast ( p_ori, p_dir, out hit, mgr_input.singleton.mask_for_wall () ) ) 
			{
				Debug.Log ( string.Format ( "Physics.Raycast  --------> {0}", hit.collider.gameObject.name ) );
				// The hit layer becomes a single bit; for example, layer 9 gives 1 << 9 = 512,
				// which is then tested against the wall mask.
				int layer_mask = 1 << hit.collider.gameObject.layer;
				int mask_for_wall = mgr_input.singleton.mask_for_wall ();
				if ( ( layer_mask & mask_for_wall ) != 0 )
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Death handling. enter marks the character dead, moves it to layer_movable, releases its
	/// skill and attack-lock bookkeeping and slides it back with iTween. It then plays the death
	/// animation if one exists. execute stops the slide after the knock-back time, then dissolves
	/// the body over 2 seconds and resets its material.
	/// </summary>
	public class state_ai_dead: FSMState
	{
		private obj_container _caster;
		private bool _b_dissolve;
		private float _f_cur_time;
		private float _f_cur_expire;
		private bool _b_animation;
		private bool _b_expire;
		private Vector3	 _v_dir_beaten = Vector3.zero;
		private bool _b_return_mtl;
		/// <summary>
		/// _b_beaten starts true and nothing here assigns it, so the knock-back branch runs on
		/// every death.
		/// </summary>
		private bool _b_beaten = true;
		private bool _b_beaten_process;
		private float _t_cur_btn;
		private float _t_hold_btn = 0.1f;
		private Vector3	 _v_temp = Vector3.zero;
		private bool _resurgent;


		public state_ai_dead () 
		{ 
			stateID = StateID.ai_dead;
		}

		/// <summary>
		/// A reserved resurgent buff marks this death as temporary. execute then skips the
		/// dissolve, and exit skips the cleanup.
		/// </summary>
		public override void enter () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_resurgent = false;
			obj_buff item = _o_con.find_buff ( ZENVOVIA.e_buff.AF_RESURGENT_RESERVED );
			if ( null != item )
			{
				_resurgent = true;
			}
			// The 2 seconds serve both as the dissolve duration passed to request_dissolve and as
			// the wait before the material reset.
			_f_cur_time = 0f;
			_f_cur_expire = 2f;
			_b_animation = false;
			_b_expire = false;
			_b_return_mtl = false;
			// disapply die.
			_o_con.set_dead ( true );
			_o_con.set_move ( false );
			_o_con.remove_abnormal_buff ();

			// change layer effect.
			_o_con.set_change_layer ( LayerMask.NameToLayer("layer_movable") );
			// Skill reservations and attack locks that involve this character are released on the
			// blackboard as it dies.
			mgr_blackboard.singleton.reset_skill_by_con ( _o_con );
			mgr_blackboard.singleton.release_atk_lock ( _o_con );
			// special camera.
			if ( mgr_blackboard.singleton._pd_lock_alpha.is_lock ( _o_con ) )
			{
				_o_con.set_dm_camera ( false );
				mgr_blackboard.singleton._pd_lock_alpha.reset ();
			}
			_b_beaten_process = false;
			// The slide direction defaults to straight behind the character and points away from
			// the caster when there is one, on the ground plane. The slide length is the
			// blackboard's _f_dist_knock_back.
			if ( _b_beaten ) 
			{
				_v_temp = -1f * _o_con.get_tf().forward;
				_v_temp.y = 0f;
				_v_temp.Normalize ();
				_v_dir_beaten = _v_temp;
				obj_container caster = _o_con.get_caster ();
				if ( null != caster )
				{
					_v_dir_beaten = _o_con.get_pos () - caster.get_pos ();
				}
				_v_dir_beaten.y = 0f;
				_v_dir_beaten.Normalize ();
				// For example, caster at the origin, character at (2,0,0) and a knock-back
				// distance of 1.5 give a slide destination of (3.5,0,0).
				_v_dir_beaten = _o_con.get_pos () + _v_dir_beaten * mgr_blackboard.singleton._f_dist_knock_back;
				// The hold time equals the tween time, so execute stops the iTween move once the
				// knock-back duration has passed.
				_t_hold_btn = mgr_blackboard.singleton._t_knock_back;
				_t_cur_btn = 0f;
				// The slide eases in and out with a cubic curve over the blackboard's
				// _t_knock_back.
				System.Collections.Hashtable hash = iTween.Hash();
				hash.Add ( "position", _v_dir_beaten );
				hash.Add ( "time", mgr_blackboard.singleton._t_knock_back );
				hash.Add ( "easetype", iTween.EaseType.easeInOutCubic );
				iTween.MoveTo ( _o_con.gameObject, hash );
				// _b_animation records whether a death clip exists, which decides whether execute
				// waits for the clip before dissolving.
				if ( _o_con.is_exist_ani ( e_anim._e_dead, 0 ) )
				{
					_b_animation = true;
					_o_con.change_state ( StateID.dead );
				}
			} 
			else
			{
				if ( _o_con.is_exist_ani ( e_anim._e_dead, 0 ) )
				{
					_b_animation = true;
					_o_con.change_state ( StateID.dead );
				}
			}
		}

		/// <summary>
		/// Nothing is cleaned up on exit for a temporary death or after revival. For a character
		/// still dead, finishing is turned off and the alpha reset runs unless execute already did
		/// it.
		/// </summary>
		public override void exit () 
		{
			if ( null == _o_con )
			{
				return;
			}
			if ( _resurgent )
			{
				return;
			}
			if ( _o_con.is_dead() )
			{
				_o_con.set_active_finish ( false );
				// reset material.
				if ( false == _b_return_mtl )
				{
					_o_con.request_alpha_reset ();
				}
			}
		}

		public override void execute () 
		{
			// beaten.
			if ( _b_beaten && false == _b_beaten_process )
			{
				// Strictly greater than the hold time; iTween.Stop with "move" ends only the slide
				// tween.
				_t_cur_btn += Time.deltaTime;
				if ( _t_hold_btn < _t_cur_btn )
				{
					_b_beaten_process = true;
					iTween.Stop ( _o_con.gameObject, "move" );
				}
			}
			// Once the dissolve is running, each frame only advances the 2-second countdown, and
			// the reset happens once when it ends.
			if ( _b_expire )
			{
				_f_cur_time += Time.deltaTime;
				if ( _f_cur_time >= _f_cur_expire )
				{
					_f_cur_time = 0f;
					if ( null != _o_con )
					{
						_o_con.set_active_finish ( false );
						_o_con.request_alpha_reset ();
						_b_return_mtl = true;
					}
					_b_expire = false;
					return;
				}
				return;
			}
			// A temporary death waits here without dissolving; _b_expire stays false because the
			// branches below never run.
			if ( _resurgent )
			{
				return;
			}
			// reserve.
			if ( true == _b_animation )
			{
				// The dissolve starts only after the death clip finishes, and without a clip it
				// starts on the first frame.
				if ( _o_con.is_finish () )
				{
					_o_con.request_dissolve ( _f_cur_expire );
					_b_expire = true;
					return;
				}
			}
			else
			{
				_b_expire = true;
				return;
			}
		}

		/// <summary>
		/// Setting _b_expire starts the 2-second countdown in execute without requesting a
		/// dissolve.
		/// </summary>
		private void _query_dissolve ()
		{
			_b_expire = true;
		}
	}

	/// <summary>
	/// Entrance sequence. It plays an optional looping start animation and moves the camera to the
	/// avatar's dm camera. After the camera arrives, it plays the appearance animation. When that
	/// finishes, it hands the camera back, fires the one-shot state callback and returns to
	/// ai_waiting.
	/// </summary>
	public class state_ai_appearance: FSMState
	{
		private float 	_f_cur_time;
		private bool 	_check_time;
		private float	_f_hoding_time = 5f;
		private bool 	_accept = true;
		private bool 	_b_arrive;

		public state_ai_appearance () 
		{ 
			stateID = StateID.ai_appearance;
		}

		public override bool accept_next_state ( StateID id )
		{
			return _accept;
		}

		public override void enter () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_accept = false;
			if ( null == _o_con )
			{
				return;
			}
			// _b_arrive gates execute. It turns true only in complete_move, so without a dm camera
			// this state waits.
			_b_arrive = false;
			if ( _o_con._b_start_anim )
			{
				_o_con.play_ani_imm ( _o_con._e_start_anim, 
					_o_con._start_anim_idx, WrapMode.Loop, 1f );
			}
			// camera.
			if ( null != _o_con._avatar._dm_camera )
			{
				// The camera target and look point both come from the pd_look_game_point on the dm
				// camera object.
				pd_look_game_point pd = _o_con._avatar._dm_camera.GetComponent<pd_look_game_point>();
				if ( null != pd )
				{
					mgr_loader.singleton._dh_cam.set_orbit_block ( true );
					// The orbit camera is blocked, and the switch takes 0.01 seconds, then calls
					// complete_move.
					mgr_loader.singleton._dh_cam.swich_cam ( pd.gameObject.transform, 
						pd._tf_target.transform,
						0.01f,
						new query_empty(complete_move));
				}
			}
		}

		public override void exit () 
		{
			_accept = true;
		}

		public override void execute () 
		{
			if ( null == _o_con )
			{
				return;
			}
			// Nothing is checked until the camera has arrived.
			if ( false == _b_arrive )
			{
				return;
			}
			// is_finish is checked against the appearance animation started in complete_move.
			if ( _o_con.is_finish () )
			{
				// idle.
				_o_con.change_state ( StateID.stand );
				// camera.
				if ( null != mgr_loader.singleton )
				{
					db_scene db = mgr_loader.singleton._db_scene;
					if ( null != db )
					{
						// The camera goes back to the camera info at the scene's current switch
						// index over 1 second, then calls complete_finish.
						int idx = mgr_loader.singleton._dh_cam.get_idx_switch_cam ();
						pd_look_game_point pd = db.get_camera_info ( idx );
						if ( null != pd )
						{
							mgr_loader.singleton._dh_cam.swich_cam ( pd.gameObject.transform, 
								pd._tf_target.transform,
								1f,
								new query_empty(complete_finish));
						}
						// Clearing _b_arrive makes this branch run once even before
						// complete_finish fires.
						_b_arrive = false;
					}
				}
				return;
			}	
		}

		/// <summary>
		/// Camera arrival callback: unlocks execute and starts the appearance animation.
		/// </summary>
		public void complete_move ()
		{
			_b_arrive = true;
			_o_con.change_state( StateID.appearance );
		}

		/// <summary>
		/// _cb_state is cleared after it runs, so it fires at most once. The skip panel is hidden
		/// before returning to ai_waiting.
		/// </summary>
		public void complete_finish ()
		{
			if ( null != _o_con._cb_state )
			{
				_o_con._cb_state();
				_o_con._cb_state = null;
			}
			mgr_gui.singleton.disappear_pl_skip ();
			_o_con.change_state_ai ( StateID.ai_waiting );
		}
	}

	/// <summary>
	/// Hit reaction. With a beaten clip, the character plays it and finishes when the clip ends or
	/// its length has passed. Without one, it decides at once. Either way it goes to ai_stun if a
	/// stun buff is on and it is not invincible, and otherwise to ai_targeting, or to ai_waiting
	/// when invincible.
	/// </summary>
	public class state_ai_beaten: FSMState
	{
		private obj_container _target;
		private bool _b_knockback;

		private bool _f_finish;
		private float _t_cur;
		private float _t_hold = 1f;
		private UnityEngine.AnimationClip _clip;


		public state_ai_beaten () 
		{ 
			stateID = StateID.ai_beaten;
		}
		
		public override void enter () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_f_finish = false;
			_t_cur = 0f;
			// _t_hold is reset to 1 second each entry and then replaced by the clip length when a
			// beaten clip exists.
			_t_hold = 1f;
			_o_con.set_beaten ( true );
			// Without a beaten clip, no animation is played and the next AI state is chosen during
			// enter itself.
			if ( false == _o_con.is_exist_ani ( e_anim._e_beaten, 0 ) )
			{
				if ( false == _o_con.is_invincibility() && 
					true == _o_con.is_exist_buff_key ( ZENVOVIA.e_buff.PT_STUN ) )
				{
					_o_con.change_state_ai ( StateID.ai_stun );
					return;
				}
				// Here a queued next AI state is honoured before the default choice; apply_finish
				// does not check it.
				if ( _o_con.process_next_ai_state () ) 
				{
					return;
				}
				if ( false == _o_con.is_invincibility () )
				{
					_o_con.change_state_ai ( StateID.ai_targeting );
				}
				else
				{
					_o_con.change_state_ai ( StateID.ai_waiting );
				}
				return;
			}
			// For example, a 0.8-second beaten clip makes the timeout 0.8 seconds, a backup to
			// is_finish(_clip).
			_t_hold = _o_con.get_ani_length ( e_anim._e_beaten, 0 );
			_clip = _o_con.get_ani_clip ( e_anim._e_beaten, 0 );
			_o_con.change_state( StateID.beaten );
		}

		public override void exit () 
		{
			_o_con.set_beaten ( false );
		}

		public override void execute () 
		{
			// While the container reports a state pause, neither the clip nor the timer advances
			// the state.
			if ( _o_con.is_in_state_pause() )
			{
				return;
			}
			if ( _o_con.is_finish ( _clip ) ) 
			{
				apply_finish ();
				return;
			}
			// The timer catches a clip that never reports finished; _t_cur is reset so
			// apply_finish runs once per period.
			_t_cur += Time.deltaTime;
			if ( _t_cur > _t_hold ) 
			{
				_t_cur = 0f;
				apply_finish ();
			}
		}

		/// <summary>
		/// Resets the animation to stand before any non-stun hand-off, so the next AI state starts
		/// from a neutral pose.
		/// </summary>
		private void apply_finish ()
		{
			if ( false == _o_con.is_invincibility() && 
				true == _o_con.is_exist_buff_key ( ZENVOVIA.e_buff.PT_STUN ) )
			{
				_o_con.change_state_ai ( StateID.ai_stun );
				return;
			}
			if ( false == _o_con.is_invincibility () )
			{
				_o_con.change_state( StateID.stand );
				_o_con.change_state_ai ( StateID.ai_targeting );
			}
			else
			{
				_o_con.change_state( StateID.stand );
				_o_con.change_state_ai ( StateID.ai_waiting );
			}
		}
	}

	/// <summary>
	/// Holds the character while stunned. Every second, it checks whether the PT_STUN buff is still
	/// on, and when it is gone, it returns to ai_targeting. The same polling pattern is used by
	/// knockdown, knockback, blind, silence and electric shock with their own buffs, and by freeze
	/// and petrify, which also pause the animation.
	/// </summary>
	public class state_ai_stun: FSMState
	{
		private float _t_hold = 1f;
		private bool _f_finish;
		private float _t_cur;


		public state_ai_stun () 
		{ 
			stateID = StateID.ai_stun;
		}
		
		public override void enter () 
		{
			if ( null == _o_con )
			{
				return;
			}
			// Movement is turned off on entry, and exit does not turn it back on.
			_o_con.set_stun ( true );
			_o_con.set_move ( false );
			// animation.
			if ( _o_con.is_exist_ani ( e_anim._e_stun, 0 ) )
			{
				_o_con.change_state ( StateID.stun );
			}
		}

		public override void exit () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_o_con.set_stun ( false );
		}

		public override void execute () 
		{
			// _t_cur is not reset in enter, so after re-entry the first buff check can come sooner
			// than 1 second.
			_t_cur += Time.deltaTime;
			if ( _t_cur > _t_hold )
			{
				_t_cur = 0f;
				// remove.
				obj_buff item = _o_con.find_buff ( ZENVOVIA.e_buff.PT_STUN );
				// The state lasts as long as the buff; removing the buff elsewhere ends it at the
				// next check.
				if ( null == item )
				{
					// idle.
					_o_con.change_state_ai ( StateID.ai_targeting );
				}
			}
		}
	}

	/// <summary>
	/// Same pattern as stun with the PT_KNOCKDOWN buff and the knockdown animation.
	/// </summary>
	public class state_ai_knockdown: FSMState
	{
		private float _t_hold = 1f;
		private bool _f_finish;
		private float _t_cur;


		public state_ai_knockdown () 
		{ 
			stateID = StateID.ai_knockdown;
		}
		
		/// <summary>
		/// The knockdown animation plays only when the character has one; the knockdown flag is set
		/// either way.
		/// </summary>
		public override void enter () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_o_con.set_move ( false );
			_o_con.set_knockdown ( true );
			// animation.
			if ( _o_con.is_exist_ani ( e_anim._e_knockdown, 0 ) )
			{
				_o_con.change_state ( StateID.knockdown );
			}
		}

		public override void exit () 
		{
			if ( null == _o_con )
			{
				return;
			}
			if ( null == _o_con )
			{
				return;
			}
			_o_con.set_knockdown ( false );
		}

		/// <summary>
		/// The buff is polled every second; once it is gone, the character searches for targets
		/// again.
		/// </summary>
		public override void execute () 
		{
			_t_cur += Time.deltaTime;
			if ( _t_cur > _t_hold )
			{
				_t_cur = 0f;
				// remove.
				obj_buff item = _o_con.find_buff ( ZENVOVIA.e_buff.PT_KNOCKDOWN );
				if ( null == item )
				{
					// idle.
					_o_con.change_state_ai ( StateID.ai_targeting );
				}
			}
		}
	}

	/// <summary>
	/// Freeze stops the current animation and keeps it stopped every frame, then resumes it on
	/// exit. It ends when the PT_FREEZING buff is gone at a one-second check.
	/// </summary>
	public class state_ai_freeze: FSMState
	{
		private float _t_hold = 1f;
		private bool _f_finish;
		private float _t_cur;


		public state_ai_freeze () 
		{ 
			stateID = StateID.ai_freeze;
		}
		
		/// <summary>
		/// Movement is turned off and the frozen flag set before the animation is stopped.
		/// </summary>
		public override void enter () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_o_con.set_move ( false );
			_o_con.set_freeze ( true );
			// Pausing in place keeps the frozen pose where the character was hit, instead of
			// playing a dedicated animation.
			_o_con.stop_current_ani ();
		}

		public override void exit () 
		{
			if ( null == _o_con )
			{
				return;
			}
			// play_current_ani resumes the animation that was paused.
			_o_con.set_freeze ( false );
			_o_con.play_current_ani ();
		}

		public override void execute () 
		{
			if ( null == _o_con )
			{
				return;
			}
			// Anything that restarts the animation while frozen is stopped again on the next
			// frame.
			if ( _o_con.is_playing_current_ani () )
			{
				_o_con.stop_current_ani ();
			}
			_t_cur += Time.deltaTime;
			if ( _t_cur > _t_hold )
			{
				_t_cur = 0f;
				// remove.
				obj_buff item = _o_con.find_buff ( ZENVOVIA.e_buff.PT_FREEZING );
				if ( null == item )
				{
					// idle.
					_o_con.change_state_ai ( StateID.ai_targeting );
				}
			}
		}
	}

	/// <summary>
	/// Knockback plays its animation unconditionally and ends once the PT_KNOCKBACK buff is gone at
	/// a one-second check.
	/// </summary>
	public class state_ai_knockback: FSMState
	{
		private float _t_hold = 1f;
		private bool _f_finish;
		private float _t_cur;


		public state_ai_knockback () 
		{ 
			stateID = StateID.ai_knockback;
		}
		
		/// <summary>
		/// Unlike the other status states, no clip check guards the animation change, and movement
		/// is left as it was.
		/// </summary>
		public override void enter () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_o_con.set_knockback ( true );
			// The knockback animation state is entered without a clip check.
			_o_con.change_state ( StateID.knockback );
		}

		public override void exit () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_o_con.set_knockback ( false );
		}

		/// <summary>
		/// As with stun, the one-second poll timer carries over between entries.
		/// </summary>
		public override void execute () 
		{
			_t_cur += Time.deltaTime;
			if ( _t_cur > _t_hold )
			{
				_t_cur = 0f;
				// remove.
				obj_buff item = _o_con.find_buff ( ZENVOVIA.e_buff.PT_KNOCKBACK );
				if ( null == item )
				{
					// idle.
					_o_con.change_state_ai ( StateID.ai_targeting );
				}
			}
		}
	}

	/// <summary>
	/// Blind sets the blind flag, plays its animation if one exists, and ends when PT_BLIND is gone
	/// at a one-second check.
	/// </summary>
	public class state_ai_blind: FSMState
	{
		private float _t_hold = 1f;
		private bool _f_finish;
		private float _t_cur;


		public state_ai_blind () 
		{ 
			stateID = StateID.ai_blind;
		}
		
		/// <summary>
		/// Movement is not turned off here, unlike stun or knockdown.
		/// </summary>
		public override void enter () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_o_con.set_blind ( true );
			// animation.
			if ( _o_con.is_exist_ani ( e_anim._e_blind, 0 ) )
			{
				_o_con.change_state ( StateID.blind );
			}
		}

		public override void exit () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_o_con.set_blind ( false );
		}

		/// <summary>
		/// The buff is polled every second; once it is gone, the character searches for targets
		/// again.
		/// </summary>
		public override void execute () 
		{
			_t_cur += Time.deltaTime;
			if ( _t_cur > _t_hold )
			{
				_t_cur = 0f;
				// remove.
				obj_buff item = _o_con.find_buff ( ZENVOVIA.e_buff.PT_BLIND );
				if ( null == item )
				{
					// idle.
					_o_con.change_state_ai ( StateID.ai_targeting );
				}
			}
		}
	}

	/// <summary>
	/// Silence follows the blind pattern with the PT_SILENCE buff and the silence animation.
	/// </summary>
	public class state_ai_silence: FSMState
	{
		private float _t_hold = 1f;
		private bool _f_finish;
		private float _t_cur;


		public state_ai_silence () 
		{ 
			stateID = StateID.ai_silence;
		}
		
		/// <summary>
		/// The silence flag is set on entry and cleared on exit; movement is not touched.
		/// </summary>
		public override void enter () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_o_con.set_silence ( true );
			// animation.
			if ( _o_con.is_exist_ani ( e_anim._e_silence, 0 ) )
			{
				_o_con.change_state ( StateID.silence );
			}
		}

		public override void exit () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_o_con.set_silence ( false );
		}

		/// <summary>
		/// The buff is polled every second; once it is gone, the character searches for targets
		/// again.
		/// </summary>
		public override void execute () 
		{
			_t_cur += Time.deltaTime;
			if ( _t_cur > _t_hold )
			{
				_t_cur = 0f;
				// remove.
				obj_buff item = _o_con.find_buff ( ZENVOVIA.e_buff.PT_SILENCE );
				if ( null == item )
				{
					// idle.
					_o_con.change_state_ai ( StateID.ai_targeting );
				}
			}
		}
	}

	/// <summary>
	/// Petrify follows the freeze pattern: movement off, the animation held stopped every frame,
	/// resumed on exit, and the state ends when PT_PETRIFY is gone.
	/// </summary>
	public class state_ai_petrify: FSMState
	{
		private float _t_hold = 1f;
		private bool _f_finish;
		private float _t_cur;


		public state_ai_petrify () 
		{ 
			stateID = StateID.ai_petrify;
		}
		
		public override void enter () 
		{
			if ( null == _o_con )
			{
				return;
			}
			// The petrify flag is set and movement turned off before the current animation is
			// stopped.
			_o_con.set_petrify ( true );
			_o_con.set_move ( false );
			_o_con.stop_current_ani ();
		}

		public override void exit () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_o_con.set_petrify ( false );
			_o_con.play_current_ani ();
		}

		public override void execute () 
		{
			if ( null == _o_con )
			{
				return;
			}
			// Anything that restarts the animation while petrified is stopped again on the next
			// frame.
			if ( _o_con.is_playing_current_ani () )
			{
				_o_con.stop_current_ani ();
			}
			_t_cur += Time.deltaTime;
			if ( _t_cur > _t_hold )
			{
				_t_cur = 0f;
				// remove.
				obj_buff item = _o_con.find_buff ( ZENVOVIA.e_buff.PT_PETRIFY );
				if ( null == item )
				{
					// idle.
					_o_con.change_state_ai ( StateID.ai_targeting );
				}
			}
		}
	}

	/// <summary>
	/// Electric shock follows the stun pattern with the PT_ELECTRICSHOCK buff and its own
	/// animation.
	/// </summary>
	public class state_ai_electricshock: FSMState
	{
		private float _t_hold = 1f;
		private bool _f_finish;
		private float _t_cur;


		public state_ai_electricshock() 
		{ 
			stateID = StateID.ai_electricshock;
		}
		
		public override void enter () 
		{
			if ( null == _o_con )
			{
				return;
			}
			// The shock flag is set and movement turned off on entry; exit clears only the flag.
			_o_con.set_electricshock ( true );
			_o_con.set_move ( false );
			// animation.
			if ( _o_con.is_exist_ani ( e_anim._e_electricshock, 0 ) )
			{
				_o_con.change_state ( StateID.electricshock );
			}
		}

		public override void exit () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_o_con.set_electricshock ( false );
		}

		/// <summary>
		/// The buff is polled every second; once it is gone, the character searches for targets
		/// again.
		/// </summary>
		public override void execute () 
		{
			_t_cur += Time.deltaTime;
			if ( _t_cur > _t_hold )
			{
				_t_cur = 0f;
				// remove.
				obj_buff item = _o_con.find_buff ( ZENVOVIA.e_buff.PT_ELECTRICSHOCK );
				if ( null == item )
				{
					// idle.
					_o_con.change_state_ai ( StateID.ai_targeting );
				}
			}
		}
	}

	/// <summary>
	/// Sleep reuses the stun flag. Damage taken is accumulated from entry, and once it exceeds the
	/// sleep buff's _value_a the buff is removed. When the buff is gone, or after it was broken,
	/// the character returns to ai_targeting after more than 1 second on the timer.
	/// </summary>
	public class state_ai_sleep: FSMState
	{
		private bool _f_finish;
		private float _t_hold = 1f;
		private float _t_cur;
		private obj_buff _buff;
		private bool _b_check;


		public state_ai_sleep () 
		{ 
			stateID = StateID.ai_sleep;
		}
		
		public override void enter () 
		{
			if ( null == _o_con )
			{
				return;
			}
			// The sleep state reuses set_stun and the stun clip check, but plays the sleep
			// animation.
			_o_con.set_stun ( true );
			_o_con.set_move ( false );
			// animation.
			if ( _o_con.is_exist_ani ( e_anim._e_stun, 0 ) )
			{
				_o_con.change_state ( StateID.sleep );
			}
			// The buff found here is replaced every frame in execute.
			_buff = _o_con.find_buff ( ZENVOVIA.e_buff.PT_SLEEP );
			_b_check = true;
			// Saved damage is cleared on entry and on exit, so only damage taken during this sleep
			// can break it.
			_o_con.clear_save_damage ();
		}

		public override void exit () 
		{
			if ( null == _o_con )
			{
				return;
			}
			_o_con.set_stun ( false );
			_o_con.clear_save_damage ();
		}

		/// <summary>
		/// While the buff is on and not yet broken, the timer branch is skipped. After it is
		/// broken, the timer branch runs even if the buff still shows.
		/// </summary>
		public override void execute () 
		{
			_t_cur += Time.deltaTime;
			_buff = _o_con.find_buff ( ZENVOVIA.e_buff.PT_SLEEP );
			if ( null != _buff && _b_check )
			{
				// Strictly greater: with _value_a 100, 100 damage keeps the character asleep and
				// 120 wakes it. The removal is requested once because _b_check is cleared.
				if ( _o_con.get_save_damage () > _buff._value_a )
				{
					_b_check = false;
					_o_con.remove_buff ( ZENVOVIA.e_buff.PT_SLEEP, ZENVOVIA.e_buff_durable.DURABLE );
				}
			}
			else if ( _t_cur > _t_hold )
			{
				// _t_cur keeps counting from earlier frames and earlier entries, so the hand-off
				// can follow within a frame of the buff disappearing.
				_t_cur = 0f;
				// idle.
				_o_con.change_state_ai ( StateID.ai_targeting );
			}
		}
	}

	/// <summary>
	/// Pass-through state: entering it immediately requests ai_targeting.
	/// </summary>
	public class state_ai_wait_end_scene_skill_effect : FSMState
	{
		private bool 	_f_finish;

		public state_ai_wait_end_scene_skill_effect () 
		{ 
			stateID = StateID.ai_wait_end_scene_skill_effect;
		}

		public override void enter () 
		{
			if ( null == _o_con )
			{
				return;
			}
			// Nothing is waited on here; the request is made in enter, so execute and exit have no
			// work.
			_o_con.change_state_ai ( StateID.ai_targeting );
		}

		public override void exit () 
		{
		}

		public override void execute () 
		{
		}
	}
}
