/*
 * Builds and runs an AI state machine for one avatar. make_fsm creates one instance of each nested
 * FSMState, binds each to the avatar with set_owner, registers them all in a new FSMSystem and
 * starts it in ai_waiting. Each state acts through the owner container _o_con on enter, execute
 * and exit: change_state switches the animation state and change_state_ai switches the AI state.
 * The shown transitions run from targeting through tracking or lock_target into use_skill and back
 * to targeting, with control moving and keep dist as movement detours. The remaining states handle
 * hit reactions, death, respawn and status effects, and most timers accumulate Time.deltaTime per
 * execute call.
 */
using UnityEngine;

/// <summary>
/// Keeps the state machine in the inherited _fsm field; the nested classes below are the states
/// that make_fsm registers into it.
/// </summary>
public class state_ai_boss : obj_state 
{
    public state_ai_boss() : 
            base() 
    {
    }

    /// <summary>
    /// Leaves _fsm untouched; only the overload that receives an avatar builds a machine.
    /// </summary>
    public override void make_fsm()
    {
    }


    /// <summary>
    /// Every state is newly created and bound to p_avatar before it is registered, so calling this
    /// again replaces _fsm with a new machine and a fresh set of state instances, all with reset
    /// timers and flags.
    /// </summary>
    public override void make_fsm(obj_avatar p_avatar)
    {
        state_ai_waiting state_ai_wait = new state_ai_waiting();
        state_ai_wait.set_owner(p_avatar);

        // Each state is given the owner before registration, because every enter, execute and exit
        // below works through _o_con and most of them return early while it is null.
        state_ai_control_moving state_ai_cm = new state_ai_control_moving();
        state_ai_cm.set_owner(p_avatar);

        state_ai_targeting state_ai_tar = new state_ai_targeting();
        state_ai_tar.set_owner(p_avatar);

        state_ai_tracking state_ai_tra = new state_ai_tracking();
        state_ai_tra.set_owner(p_avatar);

        state_ai_keep_dist state_ai_kd = new state_ai_keep_dist();
        state_ai_kd.set_owner(p_avatar);

        state_ai_use_skill state_ai_us = new state_ai_use_skill();
        state_ai_us.set_owner(p_avatar);

        state_ai_dead state_ai_de = new state_ai_dead();
        state_ai_de.set_owner(p_avatar);

        state_ai_posture state_ai_pos = new state_ai_posture();
        state_ai_pos.set_owner(p_avatar);

        state_ai_respawn state_ai_es = new state_ai_respawn();
        state_ai_es.set_owner(p_avatar);

        state_ai_beaten beaten = new state_ai_beaten();
        beaten.set_owner(p_avatar);

        state_ai_stun st = new state_ai_stun();
        st.set_owner(p_avatar);

        state_ai_knockdown knockdown = new state_ai_knockdown();
        knockdown.set_owner(p_avatar);

        state_ai_freeze freeze = new state_ai_freeze();
        freeze.set_owner(p_avatar);

        state_ai_knockback knockback = new state_ai_knockback();
        knockback.set_owner(p_avatar);

        state_ai_blind blind = new state_ai_blind();
        blind.set_owner(p_avatar);

        state_ai_silence silence = new state_ai_silence();
        silence.set_owner(p_avatar);

        state_ai_petrify petrify = new state_ai_petrify();
        petrify.set_owner(p_avatar);

        state_ai_electricshock electricshock = new state_ai_electricshock();
        electricshock.set_owner(p_avatar);

        state_ai_resurgent resurgent = new state_ai_resurgent();
        resurgent.set_owner(p_avatar);

        state_ai_lock_target lock_target = new state_ai_lock_target();
        lock_target.set_owner(p_avatar);

        // The last state created is the one that holds the unit idle while a scene skill effect
        // runs.
        state_ai_wait_end_scene_skill_effect ai_wesse = new state_ai_wait_end_scene_skill_effect();
        ai_wesse.set_owner(p_avatar);

        // add state.
        _fsm = new FSMSystem();
        _fsm.add_state(state_ai_wait);
        _fsm.add_state(state_ai_cm);
        _fsm.add_state(state_ai_tar);
        _fsm.add_state(state_ai_kd);
        _fsm.add_state(state_ai_tra);
        _fsm.add_state(state_ai_us);
        _fsm.add_state(state_ai_de);
        _fsm.add_state(state_ai_pos);
        _fsm.add_state(state_ai_es);
        _fsm.add_state(beaten);
        _fsm.add_state(st);
        _fsm.add_state(knockdown);
        _fsm.add_state(freeze);
        _fsm.add_state(knockback);
        _fsm.add_state(blind);
        _fsm.add_state(silence);
        _fsm.add_state(petrify);
        _fsm.add_state(electricshock);
        _fsm.add_state(resurgent);
        _fsm.add_state(lock_target);
        _fsm.add_state(ai_wesse);
        // The machine starts in the state whose enter stops movement, clears skill values, removes
        // abnormal buffs and raises skill wait, so a newly built unit is held still until another
        // caller changes its AI state.
        _fsm.change_state(StateID.ai_waiting);
    }

    //------------------------ waiting. 
    public class state_ai_waiting : FSMState
    {
        private float _f_cur_time = 0.0f;
        private bool _check_time = false;
        private float _f_hoding_time = (5);


        /// <summary>
        /// Set to false in enter and back to true in exit, so accept_next_state reports false for
        /// the whole stay in waiting.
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


		/// <summary>
		/// Puts the unit into a passive hold: targeting, avoidance and movement are switched off,
		/// pending move queries are dropped and skill values are cleared before buffs are
		/// suspended.
		/// </summary>
		public override void enter() 
        {
            if (null == _o_con) {
                return;
            }

            _accept = false;

            _o_con.set_ai_info("state_ai_waiting:enter");
            _o_con.set_active_targeting(false);
            _o_con.active_avoid(false);
            // Both the current move and the queued move query are cleared, so no earlier path
            // resumes while waiting.
            _o_con.stop_move();
            _o_con.reset_move_query();
            _o_con.request_alpha_reest(0.1f);

            _o_con.clear_skill_value();
            // A dead unit keeps its current animation state; only a living unit is set to stand.
            if (!_o_con.is_dead()) {
                _o_con.change_state(StateID.stand);
            }
            // Abnormal buffs are removed for good, while the remaining buffs are only deactivated;
            // exit switches them back on with set_active_buff_all(true).
            _o_con.remove_abnormal_buff();
            _o_con.set_active_buff_all(false);


            // When the unit holds the dm camera, the skill camera callback is switched off before
            // entering the hold.
            if (_o_con.is_dm_camera()) {
                _o_con.callback_change_skill_cam(false);
            }
            // Skill wait is raised here and lowered in exit, so it covers the whole stay in this
            // state.
            _o_con.request_skill_wait(true);
        }


        /// <summary>
        /// Reverses only the buff suspension and the skill wait from enter; targeting and avoidance
        /// stay off until the next state sets them.
        /// </summary>
        public override void exit()
        {
            if (null == _o_con) {
                return;
            }

            _accept = true;
            _o_con.request_skill_wait(false);
            _o_con.set_active_buff_all(true);
        }

        /// <summary>
        /// Nothing runs per frame, so leaving waiting depends on a change_state_ai call made from
        /// outside this state.
        /// </summary>
        public override void execute()
        {
            if (null == _o_con) {
                return;
            }
        }
    }

    //------------------------ posture. 
    public class state_ai_posture : FSMState
    {
        private float _f_cur_time = 0.0f;
        private bool _check_time = false;
        private float _f_hoding_time = (5);


        /// <summary>
        /// False from enter until exit, and reported as is by accept_next_state.
        /// </summary>
        private bool _accept = true;


        public state_ai_posture()
        {
            stateID = StateID.ai_posture;

        }

        public override bool accept_next_state(StateID id)
        {
            return _accept;
        }


        /// <summary>
        /// Switches the animation state to posture and blocks further requests through _accept
        /// until exit.
        /// </summary>
        public override void enter()
        {
            if (null == _o_con) {
                return;
            }
            _accept = false;

            if (null == _o_con) {
                return;
            }
            _o_con.change_state(StateID.posture);
        }


        public override void exit()
        {
            _accept = true;
        }

        /// <summary>
        /// Polls the animation each frame; once is_finish reports true the AI goes back to waiting.
        /// </summary>
        public override void execute()
        {
            if (null == _o_con) {
                return;
            }

            if (_o_con.is_finish()) {
                _o_con.change_state_ai(StateID.ai_waiting);
                return;
            }
        }
    }

    //------------------------ respawn. 
    public class state_ai_respawn : FSMState
    {
        private float _f_cur_time = 0.0f;
        private bool _check_time = false;
        /// <summary>
        /// Seconds held in respawn before returning to waiting; the test is strictly greater, so at
        /// about 60 frames per second it fires after roughly 120 frames.
        /// </summary>
        private float _f_hoding_time = (2);


        /// <summary>
        /// False while respawn is active, true again after exit.
        /// </summary>
        private bool _accept = true;


        public state_ai_respawn()
        {
            stateID = StateID.ai_respawn;

        }

        public override bool accept_next_state(StateID id)
        {
            return _accept;
        }


        /// <summary>
        /// Arms the countdown, asks for the respawn dissolve and spawns the respawn effect; the
        /// timer is reset here so each entry waits the full 2 seconds.
        /// </summary>
        public override void enter()
        {
            if (null == _o_con) {
                return;
            }
            _accept = false;

            _f_cur_time = 0.0f;
            _check_time = true;

            _o_con.request_dissolve_respawn();

            // The effect index comes from the owner, the effect is placed at its position with no
            // rotation and is attached to the owner's GameObject; a null result only skips the
            // scaling step.
            GameObject go = mgr_obj.singleton.create_effect(_o_con.get_idx_eff_respawn(), _o_con.get_tf().position, Quaternion.identity, _o_con.gameObject);
            if (null != go) {
                Vector3 v_scale = _o_con.transform.localScale;
                go.transform.localScale.Scale(v_scale);
            }
        }

        public override void exit()
        {
            _accept = true;
        }

        /// <summary>
        /// _check_time is the gate, so once the countdown has fired later frames do nothing even
        /// before the AI state change takes effect.
        /// </summary>
        public override void execute()
        {
            if (!_check_time) {
                return;
            }
            if (null == _o_con) {
                return;
            }

            _f_cur_time += Time.deltaTime;
            if (_f_cur_time > _f_hoding_time) {
                _check_time = false;
                // The AI state is switched to waiting before apply_callback runs, so the callback
                // sees the unit already sent back to waiting.
                _o_con.change_state_ai(StateID.ai_waiting);
                _o_con.apply_callback();
            }
        }
    }

    //------------------------ resurgent. 
    public class state_ai_resurgent : FSMState
    {
        private float _f_cur_time = 0.0f;
        private bool _check_time = false;
        /// <summary>
        /// Same 2 second hold as respawn, counted with the same strictly greater test.
        /// </summary>
        private float _f_hoding_time = (2);


        private bool _accept = true;


        public state_ai_resurgent()
        {
            stateID = StateID.ai_resurgent;

        }

        public override bool accept_next_state(StateID id)
        {
            return _accept;
        }


        /// <summary>
        /// Unlike respawn, entering only arms the timer; no dissolve or effect is requested.
        /// </summary>
        public override void enter()
        {
            if (null == _o_con) {
                return;
            }
            _accept = false;

            _f_cur_time = 0.0f;
            _check_time = true;
        }

        public override void exit()
        {
            _accept = true;
        }

        /// <summary>
        /// Counts deltaTime up to the hold time, then sends the AI to waiting and runs
        /// apply_callback once, clearing _check_time so it cannot repeat.
        /// </summary>
        public override void execute()
        {
            if (!_check_time) {
                return;
            }
            if (null == _o_con) {
                return;
            }

            _f_cur_time += Time.deltaTime;
            if (_f_cur_time > _f_hoding_time) {
                _check_time = false;
                _o_con.change_state_ai(StateID.ai_waiting);
                _o_con.apply_callback();
            }
        }
    }

    //------------------------ controll moving. 
    public class state_ai_control_moving : FSMState
    {
        private obj_container _target = null;

        /// <summary>
        /// Seconds the unit may stay stalled before it gives up on the ordered move and returns to
        /// targeting.
        /// </summary>
        private float _f_cur_expire = 1.5f;
        private float _f_cur_time = 0.0f;
        private bool _b_check_dist = false;
        /// <summary>
        /// Largest horizontal movement per frame that still counts as stalled.
        /// </summary>
        private float _f_check_dist = 0.01f;
        private Vector3 _v_old_pos = Vector3.zero;

        private Vector3 _v_keep_pos = Vector3.zero;
        private bool _accept = true;


        public state_ai_control_moving()
            : base()
        {
            stateID = StateID.ai_control_moving;
        }

        public override bool accept_next_state(StateID id)
        {
            return _accept;
        }

        /// <summary>
        /// When is_check_valid fails nothing is set up and _accept keeps its previous value.
        /// </summary>
        public override void enter()
        {
            if (false == is_check_valid()) {
                return;
            }
            _accept = false;
            // The run animation and the path are ordered only while the input manager exists;
            // without it the unit does not move, the stall test soon arms, and after 1.5 seconds
            // it falls back to targeting.
            if (null != mgr_input.singleton) {
                _o_con.change_state(StateID.run);
                // The path goes to get_move_target_pos, the same point calc_pos measures arrival
                // against.
                _o_con.request_move_dt_by_path(null, null, _o_con.get_move_target_pos());
            }

            // Targeting is switched off for the move and avoidance switched on; exit turns
            // avoidance off again.
            _o_con.set_active_targeting(false);
            _o_con.active_avoid(true);


            _f_cur_time = 0.0f;
            _b_check_dist = false;
            // Baseline for the per-frame movement test, so the first execute measures movement
            // since entering.
            _v_old_pos = _o_con.get_pos();
        }

        /// <summary>
        /// Reopens _accept and turns avoidance off; unlike enter there is no owner check, so _o_con
        /// must already be set.
        /// </summary>
        public override void exit()
        {
            _accept = true;
            _o_con.active_avoid(false);
        }


        /// <summary>
        /// Checks run in a fixed order each frame: arrival first, then the stall timer, then the
        /// stall flag is updated for the next frame.
        /// </summary>
        public override void execute()
        {
            if (false == is_check_valid()) {
                return;
            }

            // Arrival wins over the stall timer; on arrival the AI moves to targeting and the
            // prologue manager rechecks drag and click selection.
            if (calc_pos()) {
                _o_con.change_state_ai(StateID.ai_targeting);
                mgr_prologue.singleton.checkSelectDragChar();
                mgr_prologue.singleton.checkSelectClickChar();
                return;
            }
            // The timer only advances while the previous frame was flagged as stalled, because the
            // flag is updated further down, after this test.
            if (_b_check_dist) {
                _f_cur_time += Time.deltaTime;
                if (_f_cur_time > _f_cur_expire) {
                    _o_con.change_state_ai(StateID.ai_targeting);
                    return;
                }
            }
            // Horizontal movement since the last frame, with y dropped so height changes are
            // ignored. Example: 0.005 units of movement is at most 0.01, so the frame counts as
            // stalled; any frame moving more clears the flag and resets the timer to 0.
            Vector3 v_dist = _v_old_pos - _o_con.get_pos();
            v_dist.y = 0.0f;
            float result = v_dist.magnitude;
            if (result <= _f_check_dist) {
                _b_check_dist = true;
            } else {
                _b_check_dist = false;
                _f_cur_time = 0.0f;
            }
            _v_old_pos = _o_con.get_pos();
        }

        /// <summary>
        /// Arrival means the horizontal gap to the move target is strictly below the blackboard's
        /// _eps_keep_dist; height difference is ignored.
        /// </summary>
        private bool calc_pos()
        {
            Vector3 v_dist = _o_con.get_pos() - _o_con.get_move_target_pos();
            v_dist.y = 0.0f;
            float result = v_dist.magnitude;
            if (result < mgr_blackboard.singleton._eps_keep_dist) {
                return true;
            }
            return false;
        }
    }

    //------------------------ targeting. 
    public class state_ai_targeting : FSMState
    {
        private float _f_cur_time = 0.0f;
        private float _f_hoding_time = 0.1f;
        /// <summary>
        /// Starts false, unlike the other states, so accept_next_state reports false from
        /// construction until the first exit.
        /// </summary>
        private bool _accept = false;
        private char_skill _skill;

        public state_ai_targeting()
            : base()
        {
            stateID = StateID.ai_targeting;
        }

        public override bool accept_next_state(StateID id)
        {
            return _accept;
        }

        /// <summary>
        /// A dead unit skips the whole setup, including the _accept reset and the layer change.
        /// </summary>
        public override void enter()
        {
            if (null == _o_con) {
                return;
            }
            if (_o_con.is_dead()) {
                return;
            }
            _o_con.set_ai_info("state_ai_targeting:enter");
            _accept = false;
            _o_con.set_active_targeting(true);
            _o_con.set_move_active(true);

            _f_cur_time = 0.0f;

            // Aggro info is reset on every entry, and execute re-requests this state every 0.1
            // seconds.
            _o_con.reset_agro_info();

            // tg keeps the reference read before the clearing, so clear_base_skill below runs only
            // when there was no target at all, not when a dead one has just been dropped.
            obj_container tg = _o_con.get_target();
            if (null != tg && tg.is_dead()) {
                _o_con.set_target(null);
                _o_con.set_manual_target(null);
            }

            if (null == tg) {
                _o_con.clear_base_skill();
            }


            // The layer follows friendship: enemies go to layer_enemy and friends to layer_char;
            // any other friendship value leaves the layer unchanged.
            if (_o_con.get_friend_ship() == e_friendship._e_enemy) {
                _o_con.set_change_layer(LayerMask.NameToLayer("layer_enemy"));
            } else if (_o_con.get_friend_ship() == e_friendship._e_friend) {
                _o_con.set_change_layer(LayerMask.NameToLayer("layer_char"));
            }
        }

        /// <summary>
        /// Turns targeting off and opens _accept, so the next state starts without active
        /// targeting.
        /// </summary>
        public override void exit()
        {
            if (null == _o_con) {
                return;
            }

            _o_con.set_active_targeting(false);
            _accept = true;
        }

        /// <summary>
        /// Each frame check_skill_target is tried first; when it returns true the frame ends there,
        /// otherwise the unit is made to stand while the 0.1 second timer runs.
        /// </summary>
        public override void execute()
        {
            if (null == _o_con) {
                return;
            }
            if (_o_con.is_dead()) {
                return;
            }

            if (_o_con.check_skill_target()) {
                return;
            }

            if (_o_con.get_cur_state_id() != StateID.stand) {
                _o_con.change_state(StateID.stand);
            }

            // Every 0.1 seconds without a result the state requests ai_targeting again;
            // _f_cur_time is zeroed first, so the period restarts either way.
            _f_cur_time += Time.deltaTime;
            if (_f_cur_time >= _f_hoding_time) {
                _f_cur_time = 0.0f;
                _o_con.change_state_ai(StateID.ai_targeting);
                return;
            }
        }
    }

    //------------------------ tracking. 
    public class state_ai_tracking : FSMState
    {
        /// <summary>
        /// Copy of the owner's target taken in enter; execute keeps chasing this reference even if
        /// the owner's target changes later.
        /// </summary>
        private obj_container _target = null;
        private float _f_cur_time = 0.0f;
        private float _t_cur_expire = 0.0f;
        private float _f_dist_cur_time = 0.0f;
        private bool _b_check_dist = false;
        private atk_lock _atk_lock = null;

        private bool _accept = true;
        /// <summary>
        /// Interval between path requests; b_check turns true once per interval.
        /// </summary>
        private float _f_hoding_time = (0.5f);
        /// <summary>
        /// Hard cap in seconds on one tracking attempt, counted from enter whatever progress is
        /// made.
        /// </summary>
        private float _t_expire = (5);
        /// <summary>
        /// Full 3D distance under which the unit stops and only turns toward the target.
        /// </summary>
        private float _f_limit_dist = (1);


        private float _f_dist_cur_expire = (0.5f);
        private float _f_check_dist = (0.1f);
        private Vector3 _v_old_pos = Vector3.zero;




        public state_ai_tracking()
        {
            stateID = StateID.ai_tracking;

        }

        public override bool accept_next_state(StateID id)
        {
            return _accept;
        }

        /// <summary>
        /// Without a target the state hands over to targeting at once; otherwise the timers reset,
        /// the unit faces the target and avoidance is switched on.
        /// </summary>
        public override void enter()
        {
            if (false == is_check_valid()) {
                return;
            }
            _o_con.set_ai_info("state_ai_tracking:enter");

            _accept = false;

            _target = _o_con.get_target();
            if (null == _target) {
                _o_con.change_state_ai(StateID.ai_targeting);
                return;
            }

            atk_lock lk = mgr_blackboard.singleton.get_atk_lock(_o_con.get_cid());
            if (null != lk && null != lk._con) {
                _atk_lock = lk._con.get_lock_by_con(_o_con);
            }


            _f_cur_time = 0.0f;
            _t_cur_expire = 0.0f;
            // Measured in full 3D, unlike the horizontal checks in the movement states, so height
            // difference counts toward _f_limit_dist.
            Vector3 v_dist = _target.get_tf().position - _o_con.get_tf().position;
            float result = v_dist.magnitude;
            _o_con.set_active_targeting(false);

            bool chk_skill = false;
            chk_skill = _o_con.check_dist_selected_skill(_target);
            // The unit stops running when the selected skill already reaches the target or the
            // target is closer than 1 unit, so it does not keep running from the previous state.
            if (chk_skill || result < _f_limit_dist) {
                if (_o_con.get_cur_state_id() != StateID.stand) {
                    _o_con.change_state(StateID.stand);
                }
            }
            // force_lookat is skipped for a zero vector, which has no direction to face.
            if (!Mathf.Approximately(v_dist.magnitude, 0.0f)) {
                _o_con.force_lookat(v_dist);
            }

            _o_con.active_avoid(true);

            _f_dist_cur_time = 0.0f;
            _b_check_dist = false;
            _v_old_pos = _o_con.get_pos();
        }

        public override void exit()
        {
            _accept = true;

            if (null == _o_con) {
                return;
            }
            _o_con.active_avoid(false);
        }

        /// <summary>
        /// Order each frame: pending skill AI, the 5 second cap, the repath tick, the null-target
        /// check, skill range, the close or immobile case, then the throttled path request.
        /// </summary>
        public override void execute()
        {
            if (false == is_check_valid()) {
                return;
            }

            // A pending skill AI takes over tracking: the target is cleared and
            // apply_skill_ai(true) takes over for this frame.
            if (_o_con.check_skill_ai()) {
                _o_con.set_target(null);
                _o_con.apply_skill_ai(true);
                return;
            }
            bool b_check = false;


            // After 5 seconds the target is dropped and the AI returns to targeting; at 60 frames
            // per second that is about 300 frames.
            _t_cur_expire += Time.deltaTime;
            if (_t_cur_expire >= _t_expire) {
                _o_con.set_target(null);
                _o_con.change_state_ai(StateID.ai_targeting);
                return;
            }


            _f_cur_time += Time.deltaTime;
            if (_f_cur_time >= _f_hoding_time) {
                _f_cur_time = 0.0f;
                b_check = true;
            }
            // A null _target clears the owner's target too before returning to targeting.
            if (null == _target) {
                _o_con.set_target(null);
                _o_con.change_state_ai(StateID.ai_targeting);
                return;
            }

            Vector3 v_dist = _target.get_tf().position - _o_con.get_tf().position;
            float result = v_dist.magnitude;


            bool check_dist_skill = false;
            check_dist_skill = _o_con.check_dist_selected_skill(_target);
            // In range with a usable selected skill, the skill is applied, movement stopped and
            // the AI moved to use_skill; in range but not usable falls through to the stand and
            // face branch below.
            if (check_dist_skill) {
                if (_o_con.is_enable_seleced_skill()) {
                    _o_con.apply_sel_skill();
                    _o_con.stop_move();
                    _o_con.change_state_ai(StateID.ai_use_skill);
                    return;
                }
            }

            // An immobile unit, or one within 1 unit, only rotates toward the target and stands;
            // this runs every frame, not only on the 0.5 second tick.
            if (_o_con.dont_move() || result < _f_limit_dist) {
                _o_con.request_rotate(v_dist);
                if (_o_con.get_cur_state_id() != StateID.stand) {
                    _o_con.change_state(StateID.stand);
                }
                return;
            }
            // On the tick, a target out of skill range gets a new path to its current position;
            // one in range is faced and the unit stands while the skill is not yet usable.
            if (b_check) {
                if (!check_dist_skill) {
                    _o_con.request_move_dt_by_path(null, null, _target.get_pos());
                } else {
                    _o_con.force_lookat(v_dist);
                    if (_o_con.get_cur_state_id() != StateID.stand) {
                        _o_con.change_state(StateID.stand);
                    }
                }
            }
        }

        private void check_lock_target()
        {
            if (null != _atk_lock) {
                Transform tr = _atk_lock._tm;
                if (null != tr) {
                    if ((tr.position - _o_con.get_tf().position).magnitude > mgr_blackboard.singleton._lock_dist) {
                        _o_con.change_state_ai(StateID.ai_lock_target);
                        return;
                    }
                }
            }
        }
    }


    //------------------------ lock_target. 
    public class state_ai_lock_target : FSMState
    {
        private obj_container _target = null;
        private float _f_cur_time = 0.0f;
        private float _t_cur_expire = 0.0f;
        private atk_lock _atk_lock = null;
        private float _f_dist_cur_time = 0.0f;
        private bool _b_check_dist = false;

        private bool _accept = true;
        /// <summary>
        /// Interval between path requests toward the lock point.
        /// </summary>
        private float _f_hoding_time = (0.5f);
        /// <summary>
        /// Hard cap in seconds on the whole lock attempt, counted from enter.
        /// </summary>
        private float _t_expire = (5);
        /// <summary>
        /// Seconds the unit may stall while is_moving still reports true before the attempt is
        /// dropped.
        /// </summary>
        private float _f_dist_cur_expire = (4);
        /// <summary>
        /// Largest horizontal movement per frame that counts as stalled.
        /// </summary>
        private float _f_check_dist = (0.01f);
        private Vector3 _v_old_pos = Vector3.zero;




        public state_ai_lock_target()
        {
            stateID = StateID.ai_lock_target;

        }

        public override bool accept_next_state(StateID id)
        {
            return _accept;
        }

        /// <summary>
        /// Looks up this unit's lock by its cid on the blackboard and resolves the lock entry for
        /// this container before starting the timers and avoidance.
        /// </summary>
        public override void enter()
        {
            if (false == is_check_valid()) {
                return;
            }
            _o_con.set_ai_info("state_ai_lock_target:enter");

            _accept = false;
            // Cleared on each entry so a lock from an earlier stay cannot carry over.
            _atk_lock = null;

            atk_lock lk = mgr_blackboard.singleton.get_atk_lock(_o_con.get_cid());
            // With no lock on the blackboard the state ends at once; a lock with no holder leaves
            // _atk_lock null, and execute returns to targeting.
            if (null != lk) {
                if (null != lk._con) {
                    _atk_lock = lk._con.get_lock_by_con(_o_con);
                }
            } else {
                _o_con.change_state_ai(StateID.ai_targeting);
                return;
            }

            _f_cur_time = 0.0f;
            _t_cur_expire = 0.0f;
            _o_con.set_active_targeting(false);
            _o_con.active_avoid(true);

            _f_dist_cur_time = 0.0f;
            _b_check_dist = false;
            _v_old_pos = _o_con.get_pos();
        }

        public override void exit()
        {
            UnityEngine.Debug.Log(string.Format("state_ai_lock_target:exit {0}", _o_con.get_cid()));
            _accept = true;
            if (null == _o_con) {
                return;
            }
            _o_con.active_avoid(false);
        }

        /// <summary>
        /// Order each frame: pending skill AI, the stall timer, the 5 second cap, the repath tick,
        /// the lock point check, arrival, then the path request.
        /// </summary>
        public override void execute()
        {
            if (false == is_check_valid()) {
                return;
            }
            if (_o_con.check_skill_ai()) {
                _o_con.set_target(null);
                _o_con.apply_skill_ai(true);
                return;
            }

            #region check_dist
            // Once stalled for more than 4 seconds the target is dropped and the AI returns to
            // targeting.
            if (_b_check_dist) {
                _f_dist_cur_time += Time.deltaTime;
                if (_f_dist_cur_time > _f_dist_cur_expire) {
                    UnityEngine.Debug.Log("------------> state_ai_lock_target : _f_dist_cur_expire");
                    _o_con.set_target(null);
                    _o_con.change_state_ai(StateID.ai_targeting);
                    return;
                }
            }
            Vector3 v_dist = _v_old_pos - _o_con.get_pos();
            v_dist.y = 0.0f;
            float result = v_dist.magnitude;
            // A barely moving frame arms the stall flag only while is_moving reports true; a
            // stopped unit neither arms it nor resets it. Example: 0.005 units moved while moving
            // arms it, and 0.2 units clears it and resets the timer.
            if (result <= _f_check_dist) {
                if (_o_con.is_moving()) {
                    _b_check_dist = true;
                }
            } else {
                _b_check_dist = false;
                _f_dist_cur_time = 0.0f;
            }
            _v_old_pos = _o_con.get_pos();
            #endregion

            // The 5 second cap runs alongside the 4 second stall limit, so a stalled unit usually
            // leaves through the stall check first.
            _t_cur_expire += Time.deltaTime;
            if (_t_cur_expire >= _t_expire) {
                _o_con.set_target(null);
                _o_con.change_state_ai(StateID.ai_targeting);
                return;
            }

            #region lock
            bool b_check = false;
            _f_cur_time += Time.deltaTime;
            if (_f_cur_time >= _f_hoding_time) {
                _f_cur_time = 0.0f;
                b_check = true;
            }

            // A missing lock or lock point returns the boss to targeting.
            Transform tr = (null != _atk_lock) ? _atk_lock._tm : null;
            if (null == tr) {
                _o_con.set_target(null);
                _o_con.change_state_ai(StateID.ai_targeting);
                return;
            }

            // Reached means the ground distance is within the blackboard _lock_eps.
            if (check_lock_target()) {
                UnityEngine.Debug.Log("------------> state_ai_lock_target : check_lock_target ---> true");
                _o_con.change_state_ai(StateID.ai_tracking);
                return;
            }

            // Every 0.5 seconds a new path goes to the lock point's current position, so the path
            // follows a moving lock point.
            if (b_check) {
                _o_con.request_move_dt_by_path(null, null, tr.position);
            }
            #endregion
        }

        /// <summary>
        /// Arrival test on the horizontal plane only. Example: with _lock_eps 0.5, a lock point at
        /// (3, 5, 4) and the unit at (3, 0, 3.6) give a gap of 0.4, which counts as reached despite
        /// the 5 units of height.
        /// </summary>
        private bool check_lock_target()
        {
            if (null != _atk_lock) {
                Transform tr = _atk_lock._tm;
                if (null != tr) {
                    Vector3 v = tr.position - _o_con.get_tf().position;
                    v.y = 0.0f;
                    float result = v.magnitude;
                    if (result <= mgr_blackboard.singleton._lock_eps) {
                        UnityEngine.Debug.Log("------------> state_ai_lock_target : check_lock_target");
                        return true;
                    }
                }
            }
            return false;
        }
    }


    //------------------------ keep dist. 
    public class state_ai_keep_dist : FSMState
    {
        private obj_container _target = null;
        private float _f_cur_time = 0.0f;
        private float _t_cur_expire = 0.0f;
        private float _f_dist_cur_time = 0.0f;
        private bool _b_check_dist = false;

        private bool _accept = true;
        /// <summary>
        /// Interval between path requests toward the selected unit.
        /// </summary>
        private float _f_hoding_time = (0.5f);
        /// <summary>
        /// Hard cap in seconds on the keep dist move.
        /// </summary>
        private float _t_expire = (5);


        /// <summary>
        /// Seconds of stalling while is_moving still reports true before returning to targeting.
        /// </summary>
        private float _f_dist_cur_expire = (0.5f);
        /// <summary>
        /// Largest horizontal movement per frame that counts as stalled.
        /// </summary>
        private float _f_check_dist = (0.1f);
        private Vector3 _v_old_pos = Vector3.zero;




        public state_ai_keep_dist()
        {
            stateID = StateID.ai_keep_dist;

        }

        public override bool accept_next_state(StateID id)
        {
            return _accept;
        }

        /// <summary>
        /// The unit heads for the input manager's selected container rather than its own target,
        /// and that target is cleared below.
        /// </summary>
        public override void enter()
        {
            if (false == is_check_valid()) {
                return;
            }
            _o_con.set_ai_info("state_ai_keep_dist:enter");

            _accept = false;

            // With nothing selected the state hands over to targeting before any timer or
            // avoidance is set.
            _target = mgr_input.singleton._con_seleted;
            if (null == _target) {
                _o_con.change_state_ai(StateID.ai_targeting);
                return;
            }


            _f_cur_time = 0.0f;
            _t_cur_expire = 0.0f;
            Vector3 v_dist = _target.get_tf().position - _o_con.get_tf().position;
            _o_con.set_active_targeting(false);
            if (!Mathf.Approximately(v_dist.magnitude, 0.0f)) {
                // Turning uses request_rotate here, where tracking uses force_lookat on entry; a
                // zero vector is skipped because it has no direction.
                _o_con.request_rotate(v_dist);
            }

            _o_con.active_avoid(true);
            // The owner's own target is cleared, so targeting starts from scratch when this state
            // ends.
            _o_con.clear_target();

            _f_dist_cur_time = 0.0f;
            _b_check_dist = false;
            _v_old_pos = _o_con.get_pos();
        }

        public override void exit()
        {
            _accept = true;
            if (null == _o_con) {
                return;
            }
            _o_con.active_avoid(false);
        }

        /// <summary>
        /// Order each frame: stall check, the 5 second cap, the repath tick, then the distance to
        /// the selected unit decides whether to stop, turn or move.
        /// </summary>
        public override void execute()
        {
            if (false == is_check_valid()) {
                return;
            }

            #region check_dist
            if (_b_check_dist) {
                _f_dist_cur_time += Time.deltaTime;
                if (_f_dist_cur_time > _f_dist_cur_expire) {
                    _o_con.change_state_ai(StateID.ai_targeting);
                    return;
                }
            }
            Vector3 v_dist = _v_old_pos - _o_con.get_pos();
            v_dist.y = 0.0f;
            float result = v_dist.magnitude;
            // As in lock_target, stalling counts only while is_moving reports true; a 0.5 second
            // stall returns to targeting.
            if (result <= _f_check_dist) {
                if (_o_con.is_moving()) {
                    _b_check_dist = true;
                }
            } else {
                _b_check_dist = false;
                _f_dist_cur_time = 0.0f;
            }
            _v_old_pos = _o_con.get_pos();
            #endregion

            bool b_check = false;
            _t_cur_expire += Time.deltaTime;
            if (_t_cur_expire >= _t_expire) {
                _o_con.change_state_ai(StateID.ai_targeting);
                return;
            }

            _f_cur_time += Time.deltaTime;
            if (_f_cur_time >= _f_hoding_time) {
                _f_cur_time = 0.0f;
                b_check = true;
            }

            // Leaves once the unit is horizontally closer to the selected one than the blackboard
            // _keep_dist. Example: with _keep_dist 3, a gap of 2.5 returns to targeting, while a
            // gap of 4 keeps moving toward it.
            Vector3 v_dist_auto = _target.get_tf().position - _o_con.get_tf().position;
            v_dist_auto.y = 0.0f;
            result = v_dist_auto.magnitude;
            if (result < mgr_blackboard.singleton._keep_dist) {
                _o_con.change_state_ai(StateID.ai_targeting);
                return;
            }

            // An immobile unit only turns toward the selected unit and stands; this is checked
            // every frame.
            if (_o_con.dont_move()) {
                _o_con.request_rotate(v_dist_auto);
                if (_o_con.get_cur_state_id() != StateID.stand) {
                    _o_con.change_state(StateID.stand);
                }
                return;
            }

            // Paths are requested at most once per 0.5 seconds, toward the selected unit's current
            // position.
            if (b_check) {
                _o_con.request_move_dt_by_path(null, null, _target.get_pos());
            }
        }
    }

    //------------------------ use skill. 
    public class state_ai_use_skill : FSMState
    {
        private obj_container _target;
        private float _t_cur = 0.0f;
        /// <summary>
        /// True while waiting for the rotation callback; execute does nothing else until finish_rot
        /// clears it.
        /// </summary>
        private bool _b_rot = false;
        /// <summary>
        /// Arms the rotation timeout in execute; only set when a real rotation was requested.
        /// </summary>
        private bool _b_check_expire = false;
        private bool _b_finish = false;

        /// <summary>
        /// Set when the applied skill counts as active apart from assistant skills; it gates the
        /// skill camera and the scene effect in finish_rot.
        /// </summary>
        private bool _b_prod_skill = false;
        private bool _b_active_skill = false;
        /// <summary>
        /// Makes finish_rot run once per entry, whether the rotation callback or the timeout calls
        /// it first.
        /// </summary>
        private bool _b_finish_rot = false;

        /// <summary>
        /// Records that this stay added a scene effect, so exit removes it only in that case.
        /// </summary>
        private bool _b_use_skill_scene_effect = false;

        public state_ai_use_skill()
        {
            stateID = StateID.ai_use_skill;
        }

        /// <summary>
        /// Resets every flag, stands the unit, turns avoidance off and marks it as using a skill,
        /// then either rotates toward the target or starts the skill at once.
        /// </summary>
        public override void enter()
        {
            if (null == _o_con) {
                return;
            }
            _o_con.set_ai_info("state_ai_use_skill:enter");

            _b_rot = false;
            _b_check_expire = false;
            _b_finish = false;
            _b_prod_skill = false;
            _b_use_skill_scene_effect = false;
            _b_active_skill = false;

            _o_con.change_state(StateID.stand);
            _o_con.active_avoid(false);
            _o_con.set_use_skill(true);
            _t_cur = 0.0f;
            _b_finish_rot = false;

            _target = _o_con.get_target();

            // Without stored skill info there is nothing to cast and the AI returns to targeting.
            storage_skill ss = _o_con.get_apply_skill_info();
            if (null == ss) {
                _o_con.change_state_ai(StateID.ai_targeting);
                return;
            }


            // No facing is needed for skills whose interface target is NONE or SELF, nor for
            // active heal skills.
            bool rot_action = true;
            if (ss.get_interface_target() == ZENVOVIA.e_interface_target.NONE || 
                ss.get_interface_target() == ZENVOVIA.e_interface_target.SELF) {
                rot_action = false;
            }

            char_skill cs = _o_con.get_apply_skill();
            _b_prod_skill = _o_con.is_active_skill_except_assistant(cs);

            if (null != cs) {
                _b_active_skill = _o_con.is_active_skill(cs);
                if (_b_active_skill) {
                    if (_b_active_skill && cs.is_heal_skill()) {
                        rot_action = false;
                    }
                }
            }

            // A skill that needs facing but has no living target is abandoned for targeting.
            if (rot_action) {
                if (null == _target) {
                    _o_con.change_state_ai(StateID.ai_targeting);
                    return;
                }
                if (_target.is_dead()) {
                    _o_con.change_state_ai(StateID.ai_targeting);
                    return;
                }
                Vector3 v_dist = _target.get_tf().position - _o_con.get_tf().position;
                // For a non-zero offset the rotation is requested with finish_rot as its
                // completion callback and the timeout is armed; a zero offset starts the skill at
                // once.
                if (!Mathf.Approximately(v_dist.magnitude, 0.0f)) {
                    _b_check_expire = true;
                    _b_rot = true;
                    _o_con.request_rotate(v_dist, new query_empty(finish_rot));
                } else {
                    finish_rot();
                }
            } else {
                finish_rot();
            }
        }

        /// <summary>
        /// Removes the scene effect only if this stay added one, then returns any hidden weapon and
        /// clears the use-skill mark.
        /// </summary>
        public override void exit()
        {
            if (!_b_finish) {
                _b_finish = true;
            }
            if (_b_use_skill_scene_effect) {
                if (null != mgr_skill_scene_effect.singleton) {
                    mgr_skill_scene_effect.singleton.remove_skill_scene_effect_element_by_caster(_o_con);
                }
            }

            _o_con.return_hide_weapon();
            _o_con.set_use_skill(false);
        }

        /// <summary>
        /// The rotation timeout is checked before the _b_rot gate, so it still runs while the
        /// rotation is pending.
        /// </summary>
        public override void execute()
        {
            if (_b_check_expire) {
                _t_cur += Time.deltaTime;
                // If the rotation callback has not arrived within get_time_expire_rot_skill
                // seconds, movement stops and the skill starts anyway; a late callback then
                // returns early inside finish_rot.
                if (_t_cur > _o_con.get_time_expire_rot_skill()) {
                    _o_con.stop_move();
                    finish_rot();
                    _b_check_expire = false;
                }
            }
            if (_b_rot) {
                return;
            }

            if (null == _o_con) {
                return;
            }
            // When the skill animation finishes the unit stands, and the next AI state is chosen
            // in order: queued next state, the control-moving case, another skill, or targeting.
            if (_o_con.is_finish()) {
                _o_con.set_use_skill(false);
                _o_con.change_state(StateID.stand);
                // after_process must run before _b_finish is set, because it returns at once when
                // _b_finish is true.
                after_process();
                _b_finish = true;

                // process next ai state. 
                if (_o_con.process_next_ai_state()) {
                    UnityEngine.Debug.Log("state_ai_use_skill --> process_next_ai_state");
                    return;
                }

                // Against an opposing target that is itself in ai_control_moving, the target is
                // cleared and the skill AI is applied again instead of retargeting.
                if (null != _target) {
                    if (_target.get_friend_ship() != _o_con.get_friend_ship()) {
                        if (_target.get_cur_ai_state_id() == StateID.ai_control_moving) {
                            _o_con.set_target(null);
                            _o_con.apply_skill_ai(false);
                            return;
                        }
                    }
                }


                // check_skill_ai decides whether another skill is applied with the target cleared
                // or the AI goes back to targeting.
                bool skill_ai_result = _o_con.check_skill_ai();
                if (!skill_ai_result) {
                    _o_con.change_state_ai(StateID.ai_targeting);
                } else {
                    _o_con.set_target(null);
                    _o_con.apply_skill_ai(false);
                }
                return;
            }
        }

        /// <summary>
        /// Runs once per entry: it resolves the saved trigger skill's targets, decides the camera
        /// and scene effect, picks the animation, then applies the skill.
        /// </summary>
        private void finish_rot()
        {
            if (_b_finish_rot) {
                return;
            }
            _b_finish_rot = true;
            ZENVOVIA.e_damage et = ZENVOVIA.e_damage.NORMAL;
            trigger_skill ts = _o_con.get_save_trigger_skill();
            // The damage type comes from the saved trigger skill after check_target runs on it;
            // without one it stays NORMAL.
            if (null != ts) {
                _o_con.copy_trigger_skill_by_apply_skill();
                mgr_check_target.singleton.check_target(ts);
                et = ts._damage_type;
            }

            // The camera and the scene effect are considered only for skills flagged in
            // _b_prod_skill whose damage type is not CRITICAL.
            if (null != _o_con && _b_prod_skill && et != ZENVOVIA.e_damage.CRITICAL) {
                if (!Constant.Feature._off_skill_camera) {
                    ui_panel_info pl = mgr_blackboard.singleton._save_pl_info;
                    bool b_check_prod = false;

                    // Without saved panel info the skill camera is skipped.
                    // The camera always runs on the collection and avatar-information panels;
                    // elsewhere only for friendly units that pass the probability check.
                    if (null == pl) {
                        b_check_prod = false;
                    } else if (pl._e_type == ui_panel_info.e_type._collection) {
                        b_check_prod = true;
                    } else if (pl._e_type == ui_panel_info.e_type._avatar_information) {
                        b_check_prod = true;
                    } else if (_o_con.is_skill_prod_by_probability() && _o_con.get_friend_ship() == e_friendship._e_friend) {
                        b_check_prod = true;
                    }
                    if (b_check_prod) {
                        mgr_blackboard.singleton.request_cam_skill_prod(_o_con, _o_con.get_apply_skill());
                    }
                }
                // The scene effect is added with this unit as caster, and the flag ensures exit
                // removes it.
                if (Constant.OnWorking._scene_skill_effect) {
                    mgr_skill_scene_effect.singleton.add_skill_scene_effect_element(_o_con, null);
                    _b_use_skill_scene_effect = true;
                }
            }

            // A critical uses the critical animation when the unit has one and the plain action
            // animation otherwise; non-critical skills always use action.
            if (et == ZENVOVIA.e_damage.CRITICAL) {
                if (!_o_con.is_exist_ani(e_anim._e_critical)) {
                    _o_con.change_state(StateID.action);
                } else {
                    _o_con.change_state(StateID.critical);
                }
            } else {
                _o_con.change_state(StateID.action);
            }
            // The skill is applied after the animation switch, and clearing _b_rot lets execute
            // start polling is_finish.
            _o_con.apply_skill();
            _b_rot = false;
        }

        /// <summary>
        /// Returns early once finished or when the next AI state is control moving; otherwise it
        /// re-reads the owner's target into _target, which execute then checks for the
        /// control-moving case.
        /// </summary>
        private void after_process()
        {
            if (_b_finish) {
                return;
            }

            if (StateID.ai_control_moving == _o_con._next_ai_state) {
                return;
            }

            _target = _o_con.get_target();

            char_skill ske = _o_con.get_apply_skill();
            if (null != ske) {
                ZENVOVIA.e_interface_target et = ske.get_interface_target();
                if (et == ZENVOVIA.e_interface_target.NONE) {
                    return;
                }
                if (et == ZENVOVIA.e_interface_target.SELF) {
                    return;
                } else if (et == ZENVOVIA.e_interface_target.TARGET_ANY) {
                    return;
                } else if (et == ZENVOVIA.e_interface_target.TARGET_ENEMY) {
                    if (null != _target) {
                        if (_target.get_friend_ship() != _o_con.get_friend_ship()) {
                        }
                    }
                } else if (et == ZENVOVIA.e_interface_target.TARGET_PARTY) {
                    if (null != _target) {
                        if (_target.get_friend_ship() != _o_con.get_friend_ship()) {
                        }
                    }
                }
            }
        }
    }

    //------------------------ dead. 
    public class state_ai_dead : FSMState
    {
        private obj_container _caster = null;


        private bool _b_dissolve;
        private float _f_cur_time;
        /// <summary>
        /// Fade time in seconds, used both as the request_alpha duration and as the wait before the
        /// alpha reset.
        /// </summary>
        private float _f_cur_expire;

        /// <summary>
        /// True when the unit has a death animation, so execute waits for it before fading.
        /// </summary>
        private bool _b_animation;
        /// <summary>
        /// Marks the fade wait phase in execute.
        /// </summary>
        private bool _b_expire;
        /// <summary>
        /// Records that execute already reset the alpha, so exit does not reset it again.
        /// </summary>
        private bool _b_return_mtl;


        public state_ai_dead()
        {
            stateID = StateID.ai_dead;
        }

        /// <summary>
        /// Marks the unit dead and immobile, drops abnormal buffs, moves it to layer_movable and
        /// releases its blackboard skill and attack lock before playing the death animation.
        /// </summary>
        public override void enter()
        {
            if (null == _o_con) {
                return;
            }

            _f_cur_time = 0.0f;
            _f_cur_expire = 2.0f;
            _b_animation = false;
            _b_expire = false;
            _b_return_mtl = false;

            _o_con.set_dead(true);
            _o_con.set_move(false);
            _o_con.remove_abnormal_buff();
            _o_con.set_change_layer(LayerMask.NameToLayer("layer_movable"));

            mgr_blackboard.singleton.reset_skill_by_con(_o_con);
            mgr_blackboard.singleton.release_atk_lock(_o_con);
            // When this unit holds the alpha lock, its dm camera is turned off and the lock reset
            // so other units are not kept behind it.
            if (mgr_blackboard.singleton._pd_lock_alpha.is_lock(_o_con)) {
                _o_con.set_dm_camera(false);
                mgr_blackboard.singleton._pd_lock_alpha.reset();
            }

            if (_o_con.is_exist_ani(e_anim._e_dead)) {
                _b_animation = true;
                _o_con.change_state(StateID.dead);
            }
        }

        /// <summary>
        /// Cleanup runs only while the container still reports dead, and the alpha is reset only if
        /// execute has not done it already.
        /// </summary>
        public override void exit()
        {
            if (null == _o_con) {
                return;
            }

            if (_o_con.is_dead()) {
                _o_con.set_active_finish(false);
                if (!_b_return_mtl) {
                    _o_con.request_alpha_reset();
                }
            }
        }

        /// <summary>
        /// Two phases: wait for the death animation (skipped when there is none), then wait
        /// _f_cur_expire seconds before the alpha reset. Example: the animation finishes,
        /// request_alpha(2) starts, and about 2 seconds later finish is deactivated and the alpha
        /// reset.
        /// </summary>
        public override void execute()
        {
            if (_b_expire) {
                _f_cur_time += Time.deltaTime;
                if (_f_cur_time >= _f_cur_expire) {
                    _f_cur_time = 0.0f;
                    if (null != _o_con) {
                        _o_con.set_active_finish(false);
                        _o_con.request_alpha_reset();
                        _b_return_mtl = true;
                    }
                    _b_expire = false;
                    return;
                }
                return;
            }

            if (_b_animation) {
                if (_o_con.is_finish()) {
                    _o_con.request_alpha(_f_cur_expire);
                    _b_expire = true;
                    return;
                }
            } else {
                _b_expire = true;
                return;
            }
        }

        private void _query_dissolve()
        {
            _b_expire = true;
        }
    }

    //------------------------ beaten.
    public class state_ai_beaten : FSMState
    {
        private obj_container _target;

        private bool _b_knockback = false;


        bool _f_finish = false;

        public state_ai_beaten()
        {
            stateID = StateID.ai_beaten;
        }

        /// <summary>
        /// Sets the beaten flag and plays the hit reaction; a unit without the matching animation
        /// resolves the reaction at once.
        /// </summary>
        public override void enter()
        {
            if (null == _o_con) {
                return;
            }

            _f_finish = false;
            float _f_cur_expire = 2.0f;

            _b_knockback = false;


            _o_con.set_beaten(true);
            if (_b_knockback) {
                if (!_o_con.is_exist_ani(e_anim._e_knockback)) {
                    if (!_o_con.is_invincibility() && _o_con.is_exist_buff_key(ZENVOVIA.e_buff.PT_STUN)) {
                        _o_con.change_state_ai(StateID.ai_stun);
                        return;
                    }

                    if (_o_con.process_next_ai_state()) {
                        return;
                    }
                    if (_o_con.is_invincibility()) {
                        _o_con.change_state_ai(StateID.ai_waiting);
                        return;
                    }

                    _o_con.change_state_ai(StateID.ai_targeting);
                    return;
                }
                _o_con.change_state(StateID.knockback);
            } else {
                // Without a beaten animation the order is: stun if not invincible and a PT_STUN
                // buff exists, then a queued next AI state, then waiting if invincible, else
                // targeting.
                if (!_o_con.is_exist_ani(e_anim._e_beaten)) {
                    if (!_o_con.is_invincibility() && _o_con.is_exist_buff_key(ZENVOVIA.e_buff.PT_STUN)) {
                        _o_con.change_state_ai(StateID.ai_stun);
                        return;
                    }

                    if (_o_con.process_next_ai_state()) {
                        return;
                    }
                    if (_o_con.is_invincibility()) {
                        _o_con.change_state_ai(StateID.ai_waiting);
                        return;
                    }

                    _o_con.change_state_ai(StateID.ai_targeting);
                    return;
                }
                _o_con.change_state(StateID.beaten);
            }
        }

        /// <summary>
        /// Clears the flag that matches _b_knockback, following the same branch as enter.
        /// </summary>
        public override void exit()
        {
            if (_b_knockback) {
                _o_con.set_knockback(false);
            } else {
                _o_con.set_beaten(false);
            }
        }

        /// <summary>
        /// Once the reaction animation finishes, the next AI state is resolved in the same order as
        /// in enter.
        /// </summary>
        public override void execute()
        {
            if (_o_con.is_finish()) {
                if (!_o_con.is_invincibility() && _o_con.is_exist_buff_key(ZENVOVIA.e_buff.PT_STUN)) {
                    _o_con.change_state_ai(StateID.ai_stun);
                    return;
                }

                if (_o_con.process_next_ai_state()) {
                    return;
                }
                if (_o_con.is_invincibility()) {
                    _o_con.change_state_ai(StateID.ai_waiting);
                    return;
                }
                _o_con.change_state_ai(StateID.ai_targeting);
                return;
            }
        }
    }

    //------------------------ state_ai_stun. 
    public class state_ai_stun : FSMState
    {
        private bool _f_finish = false;

        public state_ai_stun()
        {
            stateID = StateID.ai_stun;
        }

        /// <summary>
        /// Marks the unit stunned and immobile; the stun animation plays only if the unit has one.
        /// </summary>
        public override void enter()
        {
            if (null == _o_con) {
                return;
            }

            _o_con.set_stun(true);
            _o_con.set_move(false);
            if (_o_con.is_exist_ani(e_anim._e_stun)) {
                _o_con.change_state(StateID.stun);
            }
        }

        public override void exit()
        {
            if (null == _o_con) {
                return;
            }
            _o_con.set_stun(false);
        }

        /// <summary>
        /// Stun has no timer of its own; it lasts until another caller changes the AI state, and
        /// exit then clears the flag.
        /// </summary>
        public override void execute()
        {
        }
    }

    //------------------------ knockdown.
    public class state_ai_knockdown : FSMState
    {
        bool _f_finish = false;

        public state_ai_knockdown()
        {
            stateID = StateID.ai_knockdown;
        }

        /// <summary>
        /// Stops movement and marks knockdown; the knockdown animation plays only if the unit has
        /// one.
        /// </summary>
        public override void enter()
        {
            if (null == _o_con) {
                return;
            }
            _o_con.set_move(false);
            _o_con.set_knockdown(true);
            if (_o_con.is_exist_ani(e_anim._e_knockdown)) {
                _o_con.change_state(StateID.knockdown);
            }
        }

        public override void exit()
        {
            if (null == _o_con) {
                return;
            }
            if (null == _o_con) {
                return;
            }
            // Clearing the flag is all that exit does; the next state sets the animation itself.
            _o_con.set_knockdown(false);
        }

        public override void execute()
        {
        }
    }

    //------------------------ freeze.
    public class state_ai_freeze : FSMState
    {
        bool _f_finish = false;

        public state_ai_freeze()
        {
            stateID = StateID.ai_freeze;
        }

        /// <summary>
        /// Freezes the unit by stopping movement and halting the current animation; exit resumes it
        /// with play_current_ani.
        /// </summary>
        public override void enter()
        {
            if (null == _o_con) {
                return;
            }

            _o_con.set_move(false);
            _o_con.set_freeze(true);
            _o_con.stop_current_ani();
        }

        public override void exit()
        {
            if (null == _o_con) {
                return;
            }

            _o_con.set_freeze(false);
            _o_con.play_current_ani();
        }

        /// <summary>
        /// Stops the animation again whenever something restarts it, so the unit stays frozen until
        /// exit.
        /// </summary>
        public override void execute()
        {
            if (null == _o_con) {
                return;
            }

            if (_o_con.is_playing_current_ani()) {
                _o_con.stop_current_ani();
            }
        }
    }


    //------------------------ state_ai_knockback.
    public class state_ai_knockback : FSMState
    {
        bool _f_finish = false;

        public state_ai_knockback()
        {
            stateID = StateID.ai_knockback;
        }

        /// <summary>
        /// Switches to the knockback animation without checking that it exists, unlike the other
        /// status states.
        /// </summary>
        public override void enter()
        {
            if (null == _o_con) {
                return;
            }
            _o_con.set_knockback(true);
            _o_con.change_state(StateID.knockback);
        }

        public override void exit()
        {
            if (null == _o_con) {
                return;
            }
            _o_con.set_knockback(false);
        }

        public override void execute()
        {
        }
    }

    //------------------------ blind.
    public class state_ai_blind : FSMState
    {
        bool _f_finish = false;

        public state_ai_blind()
        {
            stateID = StateID.ai_blind;
        }

        /// <summary>
        /// Marks the unit blind; movement is not stopped, and the animation plays only if the unit
        /// has one.
        /// </summary>
        public override void enter()
        {
            if (null == _o_con) {
                return;
            }
            _o_con.set_blind(true);
            if (_o_con.is_exist_ani(e_anim._e_blind)) {
                _o_con.change_state(StateID.blind);
            }
        }

        public override void exit()
        {
            if (null == _o_con) {
                return;
            }
            _o_con.set_blind(false);
        }

        public override void execute()
        {
        }
    }

    //------------------------ silence.
    public class state_ai_silence : FSMState
    {
        bool _f_finish = false;

        public state_ai_silence()
        {
            stateID = StateID.ai_silence;
        }

        /// <summary>
        /// Marks the unit silenced; movement is not stopped, and the animation plays only if the
        /// unit has one.
        /// </summary>
        public override void enter()
        {
            if (null == _o_con) {
                return;
            }
            _o_con.set_silence(true);
            if (_o_con.is_exist_ani(e_anim._e_silence)) {
                _o_con.change_state(StateID.silence);
            }
        }

        public override void exit()
        {
            if (null == _o_con) {
                return;
            }
            _o_con.set_silence(false);
        }

        public override void execute()
        {
        }
    }

    //------------------------ petrify.
    public class state_ai_petrify : FSMState
    {
        bool _f_finish = false;

        public state_ai_petrify()
        {
            stateID = StateID.ai_petrify;
        }

        /// <summary>
        /// Like freeze: the unit is flagged petrified, stopped and its animation halted until exit
        /// plays it again.
        /// </summary>
        public override void enter()
        {
            if (null == _o_con) {
                return;
            }
            _o_con.set_petrify(true);
            _o_con.set_move(false);
            _o_con.stop_current_ani();
        }

        public override void exit()
        {
            if (null == _o_con) {
                return;
            }
            _o_con.set_petrify(false);
            _o_con.play_current_ani();
        }

        /// <summary>
        /// Keeps the animation stopped each frame while petrified.
        /// </summary>
        public override void execute()
        {
            if (null == _o_con) {
                return;
            }

            if (_o_con.is_playing_current_ani()) {
                _o_con.stop_current_ani();
            }
        }
    }

    //------------------------ electricshock.
    public class state_ai_electricshock : FSMState
    {
        bool _f_finish = false;

        public state_ai_electricshock()
        {
            stateID = StateID.ai_electricshock;
        }

        /// <summary>
        /// Marks the unit shocked and immobile; the shock animation plays only if the unit has one.
        /// </summary>
        public override void enter()
        {
            if (null == _o_con) {
                return;
            }

            _o_con.set_electricshock(true);
            _o_con.set_move(false);
            if (_o_con.is_exist_ani(e_anim._e_electricshock)) {
                _o_con.change_state(StateID.electricshock);
            }

        }

        public override void exit()
        {
            if (null == _o_con) {
                return;
            }
            _o_con.set_electricshock(false);
        }

        public override void execute()
        {
        }
    }

    /// <summary>
    /// Holds the unit in the idle animation while a scene skill effect runs; it has no timer or
    /// exit step, so another caller must change the AI state.
    /// </summary>
    public class state_ai_wait_end_scene_skill_effect : FSMState
    {
        bool _f_finish = false;
        public state_ai_wait_end_scene_skill_effect()
        {
            stateID = StateID.ai_wait_end_scene_skill_effect;
        }

        public override void enter()
        {
            if (null == _o_con) {
                return;
            }

            _o_con.change_state(StateID.idle);
        }

        public override void exit()
        {

        }

        public override void execute()
        {
        }

    }
}
