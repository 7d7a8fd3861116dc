/*
 * Builds and runs the AI state machine of an avatar. make_fsm(obj_avatar) creates one instance of
 * every nested FSMState subclass, binds each to the avatar with set_owner, registers them all in a
 * fresh FSMSystem and starts it in ai_waiting. Each state then works through the controller in
 * _o_con: change_state_ai moves the AI between states, and change_state sets the avatar's
 * animation or action state. Most states follow one pattern. An _accept flag is cleared in enter,
 * set again in exit and returned by accept_next_state, and timers add Time.deltaTime on each
 * execute call and end the state once a limit passes. Inside these classes the only AI states ever
 * requested are ai_waiting, ai_targeting and ai_use_skill; no class here switches into any other
 * state, such as death, respawn or the status effects.
 */
using UnityEngine;
using ZENVOVIA;

/// <summary>
/// Keeps the AI machine in the inherited _fsm field; the nested classes are its states, each a
/// separate FSMState that reaches the avatar through _o_con.
/// </summary>
public class state_ai_tower : obj_state 
{
    public state_ai_tower()
    { }

    /// <summary>
    /// This overload builds nothing and leaves _fsm untouched; only the overload taking an
    /// obj_avatar creates the machine.
    /// </summary>
    public override void make_fsm()
    {

    }

    /// <summary>
    /// Every state gets its owner before it is added, and all nineteen are added before the first
    /// change_state, so the starting state is chosen only once the set is complete. Calling this
    /// again builds new state objects and a new FSMSystem, dropping whatever the old machine was
    /// doing. Registration order differs from creation order, since keep_dist is added before
    /// tracking.
    /// </summary>
    public override void make_fsm(obj_avatar p_avatar)
    {
        // waiting -> stand
        state_ai_waiting pWaiting = new state_ai_waiting();
        pWaiting.set_owner(p_avatar);

        // command move
        state_ai_control_moving state_ai_control_moving = new state_ai_control_moving();
        state_ai_control_moving.set_owner(p_avatar); 
        
        // targeting
        state_ai_targeting pState_ai_target = new state_ai_targeting();
        pState_ai_target.set_owner(p_avatar);

        // -> find target
        //   -> turing 
        //   -> create path
        //   -> moving
        state_ai_tracking pState_ai_track = new state_ai_tracking();
        pState_ai_track.set_owner(p_avatar);

        // targeting
        state_ai_keep_dist pState_ai_keep_dist = new state_ai_keep_dist();
        pState_ai_keep_dist.set_owner(p_avatar);

        // -> have target,arrive target,use skill
        //   -> turning 
        state_ai_use_skill pState_ai_use_skill = new state_ai_use_skill();
        pState_ai_use_skill.set_owner(p_avatar);

        // death
        state_ai_dead pState_ai_dead = new state_ai_dead();
        pState_ai_dead.set_owner(p_avatar);

        // start posture
        state_ai_posture pState_ai_posture = new state_ai_posture();
        pState_ai_posture.set_owner(p_avatar);

        // respawn 
        state_ai_respawn pState_ai_respawn = new state_ai_respawn();
        pState_ai_respawn.set_owner(p_avatar);

        
        // stone damage animation
        state_ai_beaten pState_ai_beaten = new state_ai_beaten();
        pState_ai_beaten.set_owner(p_avatar);

        // stone status state_ai_stun
        state_ai_stun pState_ai_stun = new state_ai_stun();
        pState_ai_stun.set_owner(p_avatar);

        // stone status knockdown
        state_ai_knockdown pState_ai_knockdown = new state_ai_knockdown();
        pState_ai_knockdown.set_owner(p_avatar);

        // stone status freeze
        state_ai_freeze pState_ai_freeze = new state_ai_freeze();
        pState_ai_freeze.set_owner(p_avatar);

        // stone status knockback
        state_ai_knockback pState_ai_knockback = new state_ai_knockback();
        pState_ai_knockback.set_owner(p_avatar);

        // stone status blind
        state_ai_blind pState_ai_blind = new state_ai_blind();
        pState_ai_blind.set_owner(p_avatar);

        // stone status silence
        state_ai_silence pState_ai_silence = new state_ai_silence();
        pState_ai_silence.set_owner(p_avatar);

        // stone status CANNOTMOVE
        state_ai_petrify pState_ai_petrify = new state_ai_petrify();
        pState_ai_petrify.set_owner(p_avatar);

        // stone status CANTMOVE
        state_ai_electricshock pState_ai_electricshock = new state_ai_electricshock();
        pState_ai_electricshock.set_owner(p_avatar);

        // after respawn
        state_ai_resurgent pState_ai_resurgent = new state_ai_resurgent();
        pState_ai_resurgent.set_owner(p_avatar);

        _fsm = new FSMSystem();
        _fsm.add_state(pWaiting);
        _fsm.add_state(state_ai_control_moving);
        _fsm.add_state(pState_ai_target);
        _fsm.add_state(pState_ai_keep_dist);
        _fsm.add_state(pState_ai_track);
        _fsm.add_state(pState_ai_use_skill);
        _fsm.add_state(pState_ai_dead);
		_fsm.add_state(pState_ai_posture);
        _fsm.add_state(pState_ai_respawn);
        _fsm.add_state(pState_ai_beaten);
        _fsm.add_state(pState_ai_stun);
        _fsm.add_state(pState_ai_knockdown);
        _fsm.add_state(pState_ai_freeze);
        _fsm.add_state(pState_ai_knockback);
        _fsm.add_state(pState_ai_blind);
        _fsm.add_state(pState_ai_silence);
        _fsm.add_state(pState_ai_petrify);
        _fsm.add_state(pState_ai_electricshock);
        _fsm.add_state(pState_ai_resurgent);
        // Starting in ai_waiting means the avatar begins idle rather than searching for targets.
        _fsm.change_state(StateID.ai_waiting);
    }

    /// <summary>
    /// Idle state: enter switches off targeting and avoidance, clears the skill value and puts the
    /// avatar into stand. Execute does nothing, so no code in this class ever leaves it; another
    /// state change request has to end it.
    /// </summary>
    public class state_ai_waiting : FSMState
    {
        private float _f_cur_time = 0;
        private bool _check_time = false;
        private float _f_hoding_time = 5.0f;

        /// <summary>
        /// True while the state is inactive and false from enter to exit; accept_next_state returns
        /// it, so while idle this state reports that it will not accept the next state.
        /// </summary>
        private bool _accept = true;
        
        public state_ai_waiting()   
        {
            stateID = StateID.ai_waiting;
        }

        public override bool accept_next_state(StateID id)
        {
            return _accept;
        }

        public override void enter()
        {
            if (_o_con == null)
            {
                return;
            }

            // Cleared only after the null check, so with no controller the flag stays true.
            _accept = false;
            
            _o_con.set_ai_info("state_ai_waiting:enter");
            _o_con.set_active_targeting(false);
            _o_con.active_avoid(false);

            // The mark is hidden only when is_self() is true, and exit shows it again under the
            // same test, so hide and show stay paired.
            if (_o_con.is_self())
            {
                _o_con.active_mark(false);
            }

            _o_con.clear_skill_value();
            _o_con.change_state(StateID.stand);
        }

        public override void exit()
        {
            if (null == _o_con)
            {
                return;
            }

            if (_o_con.is_self())
            {
                _o_con.active_mark(true);
            }

            _accept = true;
        }

        public override void execute()
        {
            if (_o_con == null)
            {
                return;
            }
        }
    }

    // state_ai_process_skill_initial
    public class state_ai_posture : FSMState
    {
        private float _f_cur_time = 0;
        private bool _check_time = false;
        private float _f_hoding_time = 5.0f;

        private bool _accept = true;

        public state_ai_posture()
        {
            stateID = StateID.ai_posture;
        }

        public override bool accept_next_state(StateID id)
        {
            return _accept;
        }

        public override void enter()
        {
            if (_o_con == null)
            {
                return;
            }

            _accept = false;

            if (null == _o_con)
            {
                return;
            }

            // change_state sets the avatar state, while the AI state stays ai_posture until
            // execute sees the animation finish.
            _o_con.change_state(StateID.posture);
        }

        public override void exit()
        {
            _accept = true;
        }

        public override void execute()
        {
            if (_o_con == null)
            {
                return;
            }

            // Polled on each execute; the return after the switch keeps anything later in execute
            // from running on the same call.
            if (_o_con.is_finish())
            {
                _o_con.change_state_ai(StateID.ai_waiting);
                return;
            }
        }
    }

    /// <summary>
    /// Plays the respawn: enter requests the dissolve-in, spawns the respawn effect at the avatar
    /// and starts a 2 second timer. Execute waits that long before switching to ai_waiting and
    /// firing the controller's callback.
    /// </summary>
    public class state_ai_respawn : FSMState
    {
        private float _f_cur_time = 0;
        private bool _check_time = false;
        /// <summary>
        /// Two seconds, compared strictly: at a steady 60 fps (about 0.0167 s per frame) the total
        /// first exceeds 2.0 at roughly the 121st execute call.
        /// </summary>
        private float _f_hoding_time = 2.0f;

        private bool _accept = true;

        public state_ai_respawn()
        {
            stateID = StateID.ai_respawn;
        }

        public override bool accept_next_state(StateID id)
        {
            return _accept;
        }

        public override void enter()
        {
            if (_o_con == null)
            {
                return;
            }

            _accept = false;

            // Reset on every entry, so a second respawn waits the full time again instead of
            // firing at once.
            _f_cur_time = 0f;
            _check_time = true;

            _o_con.request_dissolve_respawn();
    
            // 이펙트 생성
            GameObject pEffect = mgr_obj.singleton.create_effect(_o_con.get_idx_eff_respawn(), _o_con.get_tf().position, Quaternion.identity, _o_con.gameObject);
            // When no effect is created the scaling is skipped, and the timer still runs.
            if (null != pEffect)
            {
                Vector3 v = _o_con.transform.localScale;
                // Vector3.Scale multiplies component by component. An effect of scale (1, 1, 1) on
                // an avatar of scale (2, 2, 2) becomes (2, 2, 2) and grows with the avatar, and a
                // non-uniform avatar scale such as (1, 2, 1) stretches the effect the same way.
                pEffect.transform.localScale = Vector3.Scale(pEffect.transform.localScale, v);
            }
        }

        public override void exit()
        {
            _accept = true;
        }

        public override void execute()
        {
            // _check_time is false before the first enter and after the timer fires, so execute is
            // idle in both cases.
            if ( !_check_time )
            {
                return;
            }
 
            if (_o_con == null)
            {
                return;
            }

            _f_cur_time += Time.deltaTime;

            if (_f_cur_time > _f_hoding_time)
            {
                // Cleared before the transition, so the switch and callback run once even if
                // execute is called again before the machine moves on.
                _check_time = false;
                _o_con.change_state_ai(StateID.ai_waiting);					
                // apply_callback runs after ai_waiting has been requested, not before.
                _o_con.apply_callback();
            }
        }
    }

    /// <summary>
    /// Same 2 second hold as state_ai_respawn, but with no dissolve or effect: enter only starts
    /// the timer, and execute then returns to ai_waiting and fires the callback.
    /// </summary>
    public class state_ai_resurgent : FSMState
    {
        private float _f_cur_time = 0;
        private bool _check_time = false;
        private float _f_hoding_time = 2.0f;

        private bool _accept = true;

        public state_ai_resurgent()
        {
            stateID = StateID.ai_resurgent;
        }

        public override bool accept_next_state(StateID id)
        {
            return _accept;
        }

        public override void enter()
        {
            if (_o_con == null)
            {
                return;
            }

            _accept = false;

            _f_cur_time = 0f;
            _check_time = true;
        }

        public override void exit()
        {
            _accept = true;
        }

        public override void execute()
        {
            if ( !_check_time )
            {
                return;
            }
 
            if (_o_con == null)
            {
                return;
            }

            _f_cur_time += Time.deltaTime;

            if (_f_cur_time > _f_hoding_time)
            {
                _check_time = false;
                _o_con.change_state_ai(StateID.ai_waiting);					
                _o_con.apply_callback();
            }
        }
    }

    /// <summary>
    /// Follows a commanded move: enter starts the run toward get_move_target_pos with avoidance on.
    /// Execute hands over to ai_targeting either on arrival or when the avatar has barely moved for
    /// more than 1.5 seconds.
    /// </summary>
    public class state_ai_control_moving : FSMState
    {
        private obj_container _target;
        private float _f_cur_time;
        /// <summary>
        /// Seconds of continuous stillness allowed before giving up on the move.
        /// </summary>
        private float _f_cur_expire = 1.5f;
        
	    private bool _b_check_dist = false;

        /// <summary>
        /// Horizontal distance per frame at or below which the avatar counts as not moving.
        /// </summary>
        private float _f_check_dist = 0.01f;
        private bool _accept = true;

	    /// <summary>
	    /// Position seen on the previous execute, compared with the current one to measure
	    /// per-frame movement.
	    /// </summary>
	    private UnityEngine.Vector3 _v_old_pos = UnityEngine.Vector3.zero;
        private UnityEngine.Vector3 _v_keep_pos = UnityEngine.Vector3.zero;

        public state_ai_control_moving()
        {
            stateID = StateID.ai_control_moving;
        }

        public override bool accept_next_state(StateID id)
        {
            return _accept;
        }

        public override void enter()
        {
            if( !is_check_valid() )
            {
                return;
            }

            _accept = false;

            // The run and path request happen only when mgr_input.singleton exists. Without it the
            // state still sets up avoidance and timers, and only arrival or the stillness timer
            // ends it.
            if( null != mgr_input.singleton )
            {
                _o_con.change_state(StateID.run);
                _o_con.request_move_dt_by_path(null, null, _o_con.get_move_target_pos());
            }

            _o_con.set_active_targeting(false);
		    _o_con.active_avoid(true); 

            _f_cur_time = 0f;
	        _b_check_dist = false;
	        // Seeding with the current position makes the first execute measure movement from the
	        // entry point instead of from the zero vector.
	        _v_old_pos = _o_con.get_pos();

            mgr_blackboard.singleton.request_fov_leader(true);
        }

        public override void exit()
        {
            _accept = true;
            // Undoes the avoidance that enter switched on.
            _o_con.active_avoid(false);
        }	

	    public override void execute()
	    {
            if (!is_check_valid())
            {
                return;            
            }

            // Arrival is checked before the stillness timer, so a move that ends at the target
            // exits through this branch even if the timer would also expire.
            if(calc_pos())
            {
                _o_con.change_state_ai(StateID.ai_targeting);		
                return;
            }

		    UnityEngine.Vector3 v;

            if(_b_check_dist)
            {
                // The timer runs only while the previous frame found the avatar still.
                _f_cur_time += Time.deltaTime;

                // After strictly more than 1.5 s of uninterrupted stillness, the move is treated
                // as blocked and targeting takes over.
                if(_f_cur_time>_f_cur_expire)
                {
                    _o_con.change_state_ai(StateID.ai_targeting);		
                    return;
                }                
            }

            v = _v_old_pos-_o_con.get_pos();
            // Zeroing y measures only ground-plane movement. Going from (0, 0, 0) to (0.005, 1,
            // 0.005) is about 0.007 horizontally, which is at most 0.01, so it counts as standing
            // still despite the height change.
            v.y = 0f;
            float f_dist_absolut = v.magnitude;

            if( f_dist_absolut <=  _f_check_dist)
            {
                _b_check_dist = true;
            }
            else
            {
                // Any larger step clears the flag and the timer, so the stillness must be unbroken
                // to reach the limit.
                _b_check_dist = false;
                _f_cur_time = 0f;
            }

            _v_old_pos = _o_con.get_pos();
	    }

        /// <summary>
        /// True when the horizontal distance to get_move_target_pos is strictly below
        /// mgr_blackboard.singleton._eps_keep_dist; being exactly that far away does not count as
        /// arrival.
        /// </summary>
        private bool calc_pos()
        {
            Vector3 v = _o_con.get_pos() - _o_con.get_move_target_pos();
            v.y = 0;
            float f_dist_absolut = v.magnitude;

            if (f_dist_absolut < mgr_blackboard.singleton._eps_keep_dist)
            {
                return true;
            }
            
            return false;
        }
    }
    
    /// <summary>
    /// Target search: enter turns on targeting and movement, resets aggro data and drops a dead
    /// target. Execute lets check_skill_target act, otherwise keeps the avatar standing, and every
    /// 2 seconds requests ai_targeting again.
    /// </summary>
    public class state_ai_targeting : FSMState
    {
        private float _f_cur_time;

        // stuff object
        private char_skill _skill;

        /// <summary>
        /// No initializer, so this starts false, and accept_next_state returns false until the
        /// first exit sets it.
        /// </summary>
        private bool _accept;

        private float _f_hoding_time = 2.0f;
       
        public state_ai_targeting()
        {
            stateID = StateID.ai_targeting;
        }

        public override bool accept_next_state(StateID id)
        {
            return _accept;
        }

        public override void enter()
        {
            if (_o_con == null)
            {
                return;
            }

            _o_con.set_ai_info("state_ai_targeting:enter");
            _accept = false;

            _o_con.set_active_targeting(true);
            _o_con.set_move_active(true);

            _f_cur_time = 0;
            // Restores the 2 second hold on each entry.
            _f_hoding_time = 2.0f;

            _o_con.reset_agro_info();

            // 타겟이 죽었는지 확인해 본다
            obj_container target = _o_con.get_target();
            if (null != target && target.is_dead())
            {
                // Both the current and the manual target are cleared, so neither still points at a
                // dead unit when the search starts.
                _o_con.set_target(null);
                _o_con.set_manual_target(null);
            }
        }

        public override void exit()
        {
            if (_o_con == null)
            {
                return;
            }
            _o_con.set_active_targeting(false);
            _accept = true;
        }

        public override void execute()
        {
            if (_o_con == null)
            {
                return;
            }
            
            _f_cur_time += Time.deltaTime;

            // Uses >=, unlike the strict tests in the respawn and control-moving states, so the
            // request fires on the frame the total reaches 2.0.
            if(_f_cur_time>=_f_hoding_time)
            {
                // Reset before requesting its own ID, so the next re-request comes 2 seconds later
                // whether or not the machine runs enter again.
                _f_cur_time = 0;
                _o_con.change_state_ai(StateID.ai_targeting);

                return;
            }

            // A true result means the controller has acted on a skill target, and the stand
            // request below is skipped for this frame.
            if( _o_con.check_skill_target() )
            {
                return;
            }

            // Stand is requested only when the avatar is in another state, so an avatar already
            // standing gets no repeated request.
            if (_o_con.get_cur_state_id() != StateID.stand)
            {
                _o_con.change_state(StateID.stand);
            }
        }
    }

    /// <summary>
    /// Chases the current target: enter bails to ai_targeting if there is none. Execute either
    /// fires an AI skill or switches to ai_use_skill once the selected skill is in range and
    /// usable. Otherwise it drops the target and returns to ai_targeting when it stalls, when 1.5
    /// seconds have passed since entry, or at a 0.5 second check while out of range.
    /// </summary>
    public class state_ai_tracking : FSMState
    {
        private obj_container _target;

        private float _f_cur_time;
        /// <summary>
        /// Interval of the out-of-range check; every 0.5 s, satisfied becomes true for one frame.
        /// </summary>
        private float _f_hoding_time = 0.5f;

        private float _t_cur_expire;
        /// <summary>
        /// Limit counted from enter; the counter is reset only in enter.
        /// </summary>
        private float _t_expire = 1.5f;

        private float _f_dist_cur_time;
        /// <summary>
        /// Stall limit: how long the avatar may report is_moving while staying put.
        /// </summary>
        private float _f_dist_cur_expire = 0.5f;

	    private bool _b_check_dist = false;
        /// <summary>
        /// Per-frame horizontal step at or below which the avatar counts as stalled, ten times the
        /// 0.01 used by state_ai_control_moving.
        /// </summary>
        private float _f_check_dist = 0.1f;
   
        private bool _accept = true;

        private UnityEngine.Vector3 _v_old_pos = UnityEngine.Vector3.zero;

        public state_ai_tracking()
        {
            stateID = StateID.ai_tracking;
        }

        public override bool accept_next_state(StateID id)
        {
            return _accept;
        }

        public override void enter()
        {
            if( !is_check_valid() )
            {
                return;
            }

            _o_con.set_ai_info("state_ai_tracking:enter");
            // Cleared before the target check, so the flag is false even when enter hands straight
            // back to ai_targeting.
            _accept = false;

            _target = _o_con.get_target();
            if (null == _target)
            {
                _o_con.change_state_ai(StateID.ai_targeting);		
                return;
            }

            _f_cur_time = 0f;
            _t_cur_expire = 0f;

            float dist;
            Vector3 v = _target.get_tf().position - _o_con.get_tf().position;

            _o_con.set_active_targeting(false);

            bool blist = false;
            blist = _o_con.check_dist_selected_skill(_target);
            // Already in range of the selected skill on entry, so movement stops at once instead
            // of waiting for the first execute.
            if( blist )
            {
                _o_con.stop_move();
            }

            // Avoidance is off for the whole chase.
            _o_con.active_avoid(false);

            _f_dist_cur_time = 0f;
            _b_check_dist = false;
            _v_old_pos = _o_con.get_pos();
        }

        public override void exit()
        {
            _accept = true;
        }

        public override void execute()
        {
            if( !is_check_valid() )
            {
                return;
            }

            // 스킬을 시전해야 하는지 체크한다
            if (_o_con.check_skill_ai())
            {
                // ai 타겟팅 리셋
                _o_con.set_target(null);

                // 공격 스킬 시전
                _o_con.apply_skill_ai(true);                

                // Leaving here skips every timer below for this frame.
                return;
            }

            // A stall lasting more than 0.5 s drops the target and returns to ai_targeting; the
            // timer only runs while the previous frame flagged a stall.
            if( _b_check_dist)
            {
                _f_dist_cur_time += Time.deltaTime;

                if( _f_dist_cur_time > _f_dist_cur_expire )
                {
                    _o_con.set_target(null);
                    _o_con.change_state_ai(StateID.ai_targeting);		
                    return;
                }                
            }

		    UnityEngine.Vector3 v;

            v = _v_old_pos - _o_con.get_pos();
            v.y = 0f;
            float f_dist_absolut = v.magnitude;

            // A step of 0.1 or less flags a stall only while is_moving() is true, so standing
            // still on purpose never counts. When the avatar is still but not moving, neither
            // branch runs, and the flag and timer keep their earlier values.
            if( f_dist_absolut <= _f_check_dist )
            {
                if( _o_con.is_moving() )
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

            bool b_retargeting = false;

            // 타겟 거리가 너무 멀어지면 타게팅 상태로 변경한다
            _t_cur_expire += Time.deltaTime;
            // This counter has no distance test and is reset only in enter, so it ends tracking
            // 1.5 s after entry unless a skill branch leaves first. Because it comes before the
            // range check, the selected skill is not tried on that frame.
            if (_t_cur_expire >= _t_expire)
            {
                _o_con.set_target(null);
                _o_con.change_state_ai(StateID.ai_targeting);
                return;
            }

            bool satisfied = false;
            _f_cur_time += Time.deltaTime;

            // Uses >=, so with steady frames satisfied first turns true once 0.5 s has
            // accumulated, and again every 0.5 s after each reset.
            if (_f_cur_time >= _f_hoding_time)
            {
                _f_cur_time = 0;
                satisfied = true;
            }

            float dist;
            v = _target.get_tf().position - _o_con.get_tf().position;
            bool blist = false;

            // Range to the target for the selected skill, rechecked on every frame.
            blist = _o_con.check_dist_selected_skill(_target);
            
            // 스킬 시전
            if (blist && _o_con.is_enable_seleced_skill())
            {
                // Applying the skill and stopping happen before the switch to ai_use_skill, whose
                // enter reads the applied skill info.
                _o_con.apply_sel_skill();
                _o_con.stop_move();
                _o_con.change_state_ai(StateID.ai_use_skill);
                return;
            }

            // A rooted avatar is held in stand and skips the re-target check below, so it keeps
            // its target until the 1.5 s limit.
            if (_o_con.dont_move())
            {
                if( _o_con.get_cur_state_id() != StateID.stand )
			    {
				    _o_con.change_state(StateID.stand);
			    }				

                return;
            }

            // 타겟을 다시 찾는다
            if (satisfied && !blist)
            {                
                // Out of range at a 0.5 s check, the target is dropped and targeting starts over.
                // In range but with the skill not yet usable, the chase continues until the 1.5 s
                // limit.
                _o_con.set_target(null);
                _o_con.change_state_ai(StateID.ai_targeting);
            }
        }
    }

    /// <summary>
    /// Enter never clears _accept, so accept_next_state returns true for this state at every point;
    /// enter and execute only call is_check_valid and change nothing.
    /// </summary>
    public class state_ai_keep_dist : FSMState
    {
        private obj_container _target;

        private float _f_cur_time;
        private float _f_hoding_time = 0.5f;

        private float _t_cur_expire;
        private float _t_expire = 1.5f;

        private float _f_dist_cur_time;
        private float _f_dist_cur_expire = 0.5f;

        private bool _b_check_dist = false;
        private float _f_check_dist = 0.1f;

        private bool _accept = true;

        private UnityEngine.Vector3 _v_old_pos = UnityEngine.Vector3.zero;

        public state_ai_keep_dist()
        {
            stateID = StateID.ai_keep_dist;
        }

        public override bool accept_next_state(StateID id)
        {
            return _accept;
        }

        public override void enter()
        {
            if (!is_check_valid())
            {
                return;
            }
        }

        public override void exit()
        {
            _accept = true;
        }

        public override void execute()
        {
            if (!is_check_valid())
            {
                return;
            }
        }
    }
    
    /// <summary>
    /// Runs one skill: enter sets stand, turns avoidance off and sets the use-skill flag. It then
    /// checks that the skill info exists and that any needed target is alive, and calls finish_rot
    /// to start the action. Execute waits for is_finish, runs after_process once and picks the next
    /// AI state. This class does not override accept_next_state.
    /// </summary>
    public class state_ai_use_skill : FSMState
    {
        private obj_container _target;
        private float _t_cur;

        /// <summary>
        /// While true, execute stops before the finish check; enter and finish_rot both set it
        /// false.
        /// </summary>
        private bool _b_rot;

        private bool _b_check_expire;
        private bool _b_finish;
        /// <summary>
        /// Whether the applied skill counts as active by is_active_skill; finish_rot requests the
        /// camera skill production only when it is true.
        /// </summary>
        private bool _b_prod_skill;

        public state_ai_use_skill()
        {
            stateID = StateID.ai_use_skill;
        }

        public override void enter()
        {
            if (_o_con == null)
            {
                return;
            }

            _o_con.set_ai_info("state_ai_use_skill:enter");

            _b_rot = false;
            _b_check_expire = false;
            _b_finish = false;
            _b_prod_skill = false;

            _o_con.change_state(StateID.stand);
            _o_con.active_avoid(false);
            _o_con.set_use_skill(true);            

            _t_cur = 0f;

            _target = _o_con.get_target();

            storage_skill command = _o_con.get_apply_skill_info();
            if (command == null)
            {
                // No skill info means nothing to run, so the AI goes back to ai_targeting before
                // any further setup.
                _o_con.change_state_ai(StateID.ai_targeting);
                return;
            }

            bool check_target = true;
            // Skills aimed at nothing or at the caster need no target, so the null and death
            // checks are skipped for them.
            if (command.get_interface_target() == e_interface_target.NONE || command.get_interface_target() == e_interface_target.SELF)
            {
                check_target = false;
            }

            // Read before the target checks, so it is set even on the paths that leave for
            // ai_targeting.
            _b_prod_skill = _o_con.is_active_skill(_o_con.get_apply_skill());

            if (check_target)
            {
                // A skill that needs a target goes back to ai_targeting when the target is missing
                // or dead, without calling finish_rot.
                if (null == _target)
                {
                    _o_con.change_state_ai(StateID.ai_targeting);
                    return;
                }
                if (_target.is_dead())
                {
                    _o_con.change_state_ai(StateID.ai_targeting);
                    return;
                }

                finish_rot();
            }
            else
            {
                finish_rot();
            }
        }

        /// <summary>
        /// _b_finish ends true after exit whatever it was before, and the use-skill flag set in
        /// enter is cleared again.
        /// </summary>
        public override void exit()
        {
            if( !_b_finish )
            {
                _b_finish = true;
            }
            
            _o_con.set_use_skill(false);
        }

        public override void execute()
        {
            if (_b_check_expire)
            {
                _t_cur += UnityEngine.Time.deltaTime;
                if (_t_cur > _o_con.get_time_expire_rot_skill())
                {
                    _o_con.stop_move();
                    finish_rot();
                    _b_check_expire = false;
                }
            }

            if (_b_rot)
            {
                return;
            }

            if (_o_con == null)
            {
                return;
            }

            // On completion the avatar is put back in stand before the follow-up logic runs.
            if (_o_con.is_finish())
            {
                _o_con.change_state(StateID.stand);

                // 실행후 처리한다
                after_process();

                // Set after after_process, whose guard returns at once when _b_finish is true.
                // This order lets it run exactly once per skill and blocks it on later frames if
                // the AI stays here.
                _b_finish = true;

                // A true result means process_next_ai_state chose what comes next, so the default
                // choice below is skipped.
                if( _o_con.process_next_ai_state() )
                {
                    return;
                }

                // With no further AI skill, the AI goes back to ai_targeting. Otherwise the target
                // is cleared and apply_skill_ai is called with false, where state_ai_tracking
                // passes true.
                if (false == _o_con.check_skill_ai())
                {                    
                    _o_con.change_state_ai(StateID.ai_targeting);                    
                }
                else
                {
                    // ai 타겟팅 리셋
                    _o_con.set_target(null);

                    // 공격 스킬 시전
                   _o_con.apply_skill_ai(false);
                }

                return;   
            }
        }

        /// <summary>
        /// Puts the avatar into the action state and clears _b_rot on every path. Before that, when
        /// _b_prod_skill is true and saved panel info exists, it asks mgr_blackboard for the camera
        /// skill production if the panel type is _collection, or if is_skill_prod_by_probability is
        /// true and the avatar is _e_friend.
        /// </summary>
        private void finish_rot()
        {
            if( null != _o_con && _b_prod_skill)
            {
                ui_panel_info pl_info = mgr_blackboard.singleton._save_pl_info;
                // Without saved panel info, the action starts with no production request.
                if( null == pl_info )
                {
                    _o_con.change_state(StateID.action);
                    _b_rot = false;
                    return;
                }
                                
                bool b_apply = false;

                if (pl_info._e_type == ui_panel_info.e_type._collection)
                {
                    b_apply = true;
                }
                else if (pl_info._e_type == ui_panel_info.e_type._collection)
                {
                    b_apply = true;
                }
                else if (_o_con.is_skill_prod_by_probability() && _o_con.get_friend_ship() == e_friendship._e_friend )
                {
                    b_apply = true;
                }

                if (b_apply)
                {
                    mgr_blackboard.singleton.request_cam_skill_prod(_o_con, _o_con.get_apply_skill());
                }                                
            }

            _o_con.change_state(StateID.action);
            _b_rot = false;            
        }

        /// <summary>
        /// Runs once per skill after the animation ends: clears the use-skill flag and rereads the
        /// target. For TARGET_ENEMY and TARGET_PARTY skills it calls return_pre_target when the
        /// target's friendship differs from the caster's; NONE, SELF and TARGET_ANY skills change
        /// nothing.
        /// </summary>
        private void after_process()
        {
            if( _b_finish )
            {
                return;
            }

            _o_con.set_use_skill(false);
            _target = _o_con.get_target();

            char_skill c = _o_con.get_apply_skill();
            if (null != c)
            {
                if (c.get_interface_target() == e_interface_target.NONE)
                {

                }
                else if (c.get_interface_target() == e_interface_target.SELF)
                {

                }
                else if (c.get_interface_target() == e_interface_target.TARGET_ANY)
                {

                }
                else if (c.get_interface_target() == e_interface_target.TARGET_ENEMY)
                {
                    // For example, a _e_friend caster whose enemy-targeted skill hit a target of
                    // another friendship gets return_pre_target; a target of the same friendship,
                    // or no target, leaves things as they are.
                    if (null != _target && _target.get_friend_ship() != _o_con.get_friend_ship())
                    {
                        _o_con.return_pre_target();
                    }
                }
                else if (c.get_interface_target() == e_interface_target.TARGET_PARTY)
                {
                    if (null != _target && _target.get_friend_ship() != _o_con.get_friend_ship())
                    {
                        _o_con.return_pre_target();
                    }
                }
            }
        }
    }    
    
    /// <summary>
    /// Death sequence: enter marks the avatar dead, moves it to layer_movable, releases its skill
    /// and attack locks on the blackboard and plays the dead animation if one exists. Execute
    /// requests the dissolve once, after the animation or at once without one. The dissolve
    /// callback starts a countdown of get_expire_dead seconds that ends by deactivating the avatar.
    /// </summary>
    public class state_ai_dead : FSMState
    {
        private obj_container _caster;

        private bool _b_dissolve = false;
        private float _f_cur_time;
        private float _f_cur_expire;
	    private bool _b_animation;
        private bool _b_expire;

        public state_ai_dead()
        {
            stateID = StateID.ai_dead;
        }

        public override void enter()
        {
	        if(_o_con == null)
	        {
		        return;
	        }

            _f_cur_time = 0;
            // Read once on entry, so later changes to the value do not affect this death.
            _f_cur_expire = _o_con.get_expire_dead();

            _b_animation = false;
            _b_expire = false;
            _b_dissolve = false;

            _o_con.set_dead(true);
            // NameToLayer returns -1 when no layer has that name.
            _o_con.set_change_layer( LayerMask.NameToLayer("layer_movable") );            
            mgr_blackboard.singleton.reset_skill_by_con(_o_con);
            mgr_blackboard.singleton.release_atk_lock(_o_con);

            // Without a dead animation the avatar state is left unchanged, and execute dissolves
            // on its first call.
            if( _o_con.is_exist_ani(e_anim._e_dead, 0) )
            {
                _b_animation = true;
                _o_con.change_state(StateID.dead);
            }
        }

        public override void exit()
        {
        }

	    public override void execute()
	    {
            // Checked first, so the countdown keeps running on frames where the dissolve block
            // below has nothing left to do.
            if( _b_expire )
            {
                _f_cur_time += UnityEngine.Time.deltaTime;

                // For example, with get_expire_dead at 3.0 the avatar is deactivated on the first
                // frame where the time since the callback reaches 3.0; clearing _b_expire then
                // stops any repeat.
                if( _f_cur_time >= _f_cur_expire )
                {
                    _f_cur_time = 0f;

                    if (_o_con != null)
                    {
                        _o_con.set_active(false);
                    }

                    _b_expire = false;
                    return;
                }                
            }

            if (!_b_dissolve)
            {
                if (_b_animation)
                {
                    if (_o_con.is_finish())
                    {
                        _o_con.request_dissolve(new query_empty(_query_dissolve));
                        // _b_dissolve makes sure the dissolve is requested only once per death.
                        _b_dissolve = true;
                        return;
                    }
                }
                else
                {
                    // There is no animation to wait for, so the dissolve is requested on the first
                    // execute.
                    _o_con.request_dissolve(new query_empty(_query_dissolve));
                    _b_dissolve = true;
                    return;
                }               
            }
        }

        /// <summary>
        /// Passed to request_dissolve as a query_empty; when invoked it starts the countdown, so
        /// the expire time counts from the callback, not from death.
        /// </summary>
        private void _query_dissolve()
        {
            _b_expire = true;
        }
    }

    /// <summary>
    /// Hit reaction: with no beaten animation, enter leaves at once; otherwise execute waits for
    /// the animation to finish. Either way the AI goes to ai_targeting, or to ai_waiting while the
    /// avatar is invincible.
    /// </summary>
    public class state_ai_beaten : FSMState
    {
        private bool _f_finish;

        private obj_container _target;

        public state_ai_beaten()
        {
            stateID = StateID.ai_beaten;
        }

        public override void enter()
        {
            if (_o_con == null)
            {
                return;
            }

            _f_finish = false;

            float fElapsedTime = 2f;

            // When there is no beaten animation, the avatar state is not changed at all before the
            // AI moves on.
            if (!_o_con.is_exist_ani(e_anim._e_beaten, 0))
            {
                if (_o_con.is_invincibility() == false)
                {
                    _o_con.change_state_ai(StateID.ai_targeting);		
                }
                else
                {
                    _o_con.change_state_ai(StateID.ai_waiting);
                }

                return;
            }

            _o_con.change_state(StateID.beaten);
        }

        public override void exit()
        {
        }

        public override void execute()
        {
            if (_o_con.is_finish())
            {
                if (_o_con.is_invincibility() == false)
                {
                    _o_con.change_state_ai(StateID.ai_targeting);
                }
                else
                {
                    _o_con.change_state_ai(StateID.ai_waiting);
                }

                return;
            }

	    }
    }

    /// <summary>
    /// Stun: the flag is set in enter and cleared in exit, and execute does nothing, so the stun
    /// lasts until another request changes the AI state.
    /// </summary>
    public class state_ai_stun : FSMState
    {
        private bool _f_finish;

        public state_ai_stun()
        {
            stateID = StateID.ai_stun;
        }

        public override void enter()
        {
            if (_o_con == null)
            {
                return;
            }

            // The flag is set before the animation check, so the stun applies even when no stun
            // animation exists.
            _o_con.set_stun(true);

            if (!_o_con.is_exist_ani(e_anim._e_stun, 0))
            {
                return;
            }
            
            _o_con.change_state(StateID.stun);
        }

        public override void exit()
        {
            if (_o_con == null)
            {
                return;
            }

            _o_con.set_stun(false);
        }

        public override void execute()
        {
	    }
    }

    /// <summary>
    /// Knockdown uses the stun pattern: set_knockdown(true) in enter and false in exit, the
    /// knockdown animation only if it exists, and nothing in execute.
    /// </summary>
    public class state_ai_knockdown : FSMState
    {
        private bool _f_finish;

        public state_ai_knockdown()
        {
            stateID = StateID.ai_knockdown;
        }

        public override void enter()
        {
            if (_o_con == null)
            {
                return;
            }

            _o_con.set_knockdown(true);

            if (!_o_con.is_exist_ani(e_anim._e_knockdown, 0))
            {
                return;
            }

            _o_con.change_state(StateID.knockdown);

        }

        public override void exit()
        {
            if (_o_con == null)
            {
                return;
            }

            _o_con.set_knockdown(false);
        }

        public override void execute()
        {
        }
    }

    /// <summary>
    /// Freeze has no animation of its own: it sets the freeze flag and halts the current animation
    /// with speed 0.
    /// </summary>
    public class state_ai_freeze : FSMState
    {
        private bool _f_finish;

        public state_ai_freeze()
        {
            stateID = StateID.ai_freeze;
        }

        public override void enter()
        {
            if (_o_con == null)
            {
                return;
            }

            _o_con.set_freeze(true);

            // frozen
            _o_con.set_current_ani_speed(0f);

        }

        public override void exit()
        {
            if (_o_con == null)
            {
                return;
            }

            _o_con.set_freeze(false);
            // Speed is set to 1, not to whatever speed was in use before enter.
            _o_con.set_current_ani_speed(1f);

        }

        public override void execute()
        {
        }
    }

    /// <summary>
    /// Knockback follows the stun pattern, with set_knockback and the knockback animation.
    /// </summary>
    public class state_ai_knockback : FSMState
    {
        private bool _f_finish;

        public state_ai_knockback()
        {
            stateID = StateID.ai_knockback;
        }

        public override void enter()
        {
            if (_o_con == null)
            {
                return;
            }

            _o_con.set_knockback(true);

            if (!_o_con.is_exist_ani(e_anim._e_knockback, 0))
            {
                return;
            }

            _o_con.change_state(StateID.knockback);

        }

        public override void exit()
        {
            if (_o_con == null)
            {
                return;
            }

            _o_con.set_knockback(false);
        }

        public override void execute()
        {
        }
    }

    /// <summary>
    /// Blind follows the stun pattern: set_blind is paired across enter and exit, and the blind
    /// animation plays only if present.
    /// </summary>
    public class state_ai_blind : FSMState
    {
        private bool _f_finish;

        public state_ai_blind()
        {
            stateID = StateID.ai_blind;
        }

        public override void enter()
        {
            if (_o_con == null)
            {
                return;
            }

            _o_con.set_blind(true);

            if (!_o_con.is_exist_ani(e_anim._e_blind, 0))
            {
                return;
            }

            _o_con.change_state(StateID.blind);

        }

        public override void exit()
        {
            if (_o_con == null)
            {
                return;
            }

            _o_con.set_blind(false);
        }

        public override void execute()
        {
        }
    }

    /// <summary>
    /// Silence follows the stun pattern, with set_silence and the silence animation.
    /// </summary>
    public class state_ai_silence : FSMState
    {
        private bool _f_finish;

        public state_ai_silence()
        {
            stateID = StateID.ai_silence;
        }

        public override void enter()
        {
            if (_o_con == null)
            {
                return;
            }

            _o_con.set_silence(true);

            if (!_o_con.is_exist_ani(e_anim._e_silence, 0))
            {
                return;
            }

            _o_con.change_state(StateID.silence);

        }

        public override void exit()
        {
            if (_o_con == null)
            {
                return;
            }

            _o_con.set_silence(false);
        }

        public override void execute()
        {
        }
    }

    /// <summary>
    /// Petrify works like freeze: enter sets the petrify flag and animation speed 0, and exit
    /// clears the flag and sets speed to 1.
    /// </summary>
    public class state_ai_petrify : FSMState
    {
        private bool _f_finish;

        public state_ai_petrify()
        {
            stateID = StateID.ai_petrify;
        }

        public override void enter()
        {
            if (_o_con == null)
            {
                return;
            }

            _o_con.set_petrify(true);
            _o_con.set_current_ani_speed(0f);

        }

        public override void exit()
        {
            if (_o_con == null)
            {
                return;
            }

            _o_con.set_petrify(false);
            _o_con.set_current_ani_speed(1f);
        }

        public override void execute()
        {
        }
    }

    /// <summary>
    /// Electric shock follows the stun pattern, with set_electricshock and the electricshock
    /// animation.
    /// </summary>
    public class state_ai_electricshock : FSMState
    {
        private bool _f_finish;

        public state_ai_electricshock()
        {
            stateID = StateID.ai_electricshock;
        }

        public override void enter()
        {
            if (_o_con == null)
            {
                return;
            }

            _o_con.set_electricshock(true);

            if (!_o_con.is_exist_ani(e_anim._e_electricshock, 0))
            {
                return;
            }

            _o_con.change_state(StateID.electricshock);

        }

        public override void exit()
        {
            if (_o_con == null)
            {
                return;
            }

            _o_con.set_electricshock(false);
        }

        public override void execute()
        {
        }
    }
}
