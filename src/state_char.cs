/*
 * Builds a character's finite state machine and defines its states. make_fsm creates one instance
 * of each nested FSMState subclass and binds each to the given avatar with set_owner. It then
 * registers them all in a new FSMSystem held in _fsm and switches to stand. Each state's
 * constructor sets stateID, the key that change_state uses to find it. A state acts on the
 * character through _o_con: it plays animations, toggles movement and reads skill and UI data from
 * the mgr_blackboard singleton. enter runs on transition into a state, execute runs repeatedly
 * while it is current (several read Time.deltaTime), and exit runs on leaving.
 */
using System;
using UnityEngine;

/// <summary>
/// Derives from obj_state and supplies the character-specific state set through the make_fsm
/// override.
/// </summary>
public class state_char : obj_state
{
    public state_char()
    {
	}
	
	private void Start()
    {    
    }
	
	/// <summary>
	/// Each call assigns a brand-new FSMSystem with brand-new state objects to _fsm, so per-state
	/// fields such as timers and flags start from their initializers again. The closing
	/// change_state(StateID.stand) only works because stand has already been added.
	/// </summary>
	public override void make_fsm(obj_avatar p_avatar)
    {
		//-- create the states
		state_run state_run = new state_run();        
		state_run.set_owner(p_avatar);

		state_stand state_stand = new state_stand();
		state_stand.set_owner(p_avatar);

		state_idle state_idle = new state_idle();
		state_idle.set_owner(p_avatar);
		
		state_action state_action = new state_action();
		state_action.set_owner(p_avatar);
		
		state_critical state_critical = new state_critical();
		state_critical.set_owner(p_avatar);
        
        state_beaten state_beaten = new state_beaten();
        state_beaten.set_owner(p_avatar);
        
        state_dead state_dead = new state_dead();
        state_dead.set_owner(p_avatar);

        state_posture state_posture = new state_posture();
        state_posture.set_owner(p_avatar);

        state_appearance state_appearance = new state_appearance();
        state_appearance.set_owner(p_avatar);

        state_stun state_stun = new state_stun();
        state_stun.set_owner(p_avatar);

        state_knockdown state_knockdown = new state_knockdown();
        state_knockdown.set_owner(p_avatar);

        state_freeze state_freeze = new state_freeze();
        state_freeze.set_owner(p_avatar);

        state_knockback state_knockback = new state_knockback();
        state_knockback.set_owner(p_avatar);

        state_blind state_blind = new state_blind();
        state_blind.set_owner(p_avatar);

        state_silence state_silence = new state_silence();
        state_silence.set_owner(p_avatar);

        state_petrify state_petrify = new state_petrify();
        state_petrify.set_owner(p_avatar);

        state_electricshock state_electricshock = new state_electricshock();
        state_electricshock.set_owner(p_avatar);

        state_sleep state_sleep = new state_sleep();
        state_sleep.set_owner(p_avatar);
        

        // Created after every state object exists. Registration order below differs from creation
        // order; lookups go by stateID, not by position.
        _fsm = new FSMSystem();

        _fsm.add_state(state_run);
		_fsm.add_state(state_stand);
		_fsm.add_state(state_idle);
		_fsm.add_state(state_action);
		_fsm.add_state(state_critical);

        _fsm.add_state(state_dead);

        _fsm.add_state(state_posture);
        _fsm.add_state(state_beaten);

        _fsm.add_state(state_stun);
        _fsm.add_state(state_knockdown);
        _fsm.add_state(state_freeze);
        _fsm.add_state(state_knockback);
        _fsm.add_state(state_blind);
        _fsm.add_state(state_silence);
        _fsm.add_state(state_petrify);
        _fsm.add_state(state_electricshock);
        _fsm.add_state(state_sleep);

        _fsm.add_state(state_appearance);

		//-- init state
		_fsm.change_state(StateID.stand);

    }

    //-- idle state
	public class state_idle : FSMState
	{		
		public float    m_time;
		public float	m_holding_time = 5.0f;
		
		public state_idle()
		{
			stateID = StateID.idle;
		}

		/// <summary>
		/// Plays a randomly chosen idle variant once (WrapMode.Default). It uses the blend time
		/// shared on the blackboard, the same value state_action passes for random attacks.
		/// </summary>
		override public void enter()
		{
			if(null == _o_con){
				return;
			}
			_o_con.play_ani_rand(e_anim._e_idle, WrapMode.Default, 1.0f, mgr_blackboard.singleton._t_def_ani_blend);
		}

		override public void exit()
		{

		}

		/// <summary>
		/// Idle is a one-shot filler: once the clip reports finished, the character returns to
		/// stand through _o_con.change_state.
		/// </summary>
		override public void execute()
		{
			if( _o_con.is_finish() == true ){
				_o_con.change_state(StateID.stand);
			}
		}
	}
	
	
	//-- stand

    public class state_stand : FSMState
    {

        /// <summary>
        /// Reset to zero on every enter and grown by Time.deltaTime in execute, so it measures
        /// seconds spent in the current stand.
        /// </summary>
        public float _f_cur_time = 0f;
        public float _f_hoding_time = 5f;

        public state_stand()
        {
            stateID = StateID.stand;
        }

        override public void enter()
        {
            if (null == _o_con)
            {
                return;
            }

            _f_cur_time = 0.0f;
            // Movement is switched off before the animation check, so a character with no stand
            // clip still stops moving.
            _o_con.set_move(false);

			if( false == _o_con.is_exist_ani(e_anim._e_stand) ){
				return;
			}

			// Non-bosses always use stand variant 0. A boss uses variant 1 when it exists and
			// otherwise falls back to 0, e.g. a boss with only one stand clip still plays index 0.
			if(false == _o_con.is_boss()){
				_o_con.play_ani(e_anim._e_stand, 0,WrapMode.Loop);
			}
			else{
				if(_o_con.is_exist_ani(e_anim._e_stand, 1) == false){
					_o_con.play_ani(e_anim._e_stand, 0,WrapMode.Loop);
				}
				else{
					_o_con.play_ani(e_anim._e_stand, 1,WrapMode.Loop);
				}
			}
        }

        override public void exit()
        {

        }

        override public void execute()
        {
            // At a steady 60 fps this reaches the 5-second _f_hoding_time after about 300 frames.
            _f_cur_time += Time.deltaTime;
            
            
            if (_f_cur_time >= _f_hoding_time)
            {
            }
            

        }

    }


    //-- run state
	public class state_run : FSMState
	{		
		public float    m_time;
		public float	m_holding_time = 5.0f;    	
	

		public state_run(){
			stateID = StateID.run;
		}
		
		override public void enter(){
			if(null == _o_con){
				return;
			}	

			// Movement is enabled before the animation lookup, so a character without a run clip
			// still moves along its path.
			_o_con.set_move(true);
			
			if( false == _o_con.is_exist_ani(e_anim._e_run) ){
				return;
			}
				
			// The rate is passed in the fourth play_ani slot, where other states pass 1.0f. This
			// keeps the run cycle in step with the character's current move speed.
			float move_speed_rate = _o_con.get_move_speed_rate();		
			_o_con.play_ani(e_anim._e_run,0,WrapMode.Loop,move_speed_rate);
		}
		
		override public void exit(){		
			if(null == _o_con){
				return;
			}
			// Leaving run by any transition turns movement off, so the next state never inherits
			// an active move.
			_o_con.set_move(false);
		}
		
		override public void execute(){
			if(null == _o_con){
				return;
			}

			// Advances the character along its path once per execute; run has no timer and relies
			// on an outside transition to end.
			_o_con.process_next_path();

		}		
	}

    //-- action state
	public class state_action : FSMState
	{		
		public float    m_time;
		public float	m_holding_time = 5.0f;
		
		public state_action()
		{
			stateID = StateID.action;
		}

		override public void enter()
		{
            if (null == _o_con)
            {
				return;
			}
            // Animation index the applied skill selects for the action slot. It is used for
            // clerics' attacks and for every non-BASE skill.
            int apply_ani = _o_con.get_ani_apply_skill(e_skill_ani._e_action);
            bool bl_attack = false;
            char_skill a_skill = _o_con.get_apply_skill();
            // Only skills equipped in the BASE slot count as plain attacks; all others play the
            // _e_action clip.
            if (null != _o_con && a_skill.get_skill_equip() == ZENVOVIA.e_skill_equip.BASE)
            {
                bl_attack = true;                
            }            
            bool bl_partner = false;
            ui_panel_info cur_panel_info = mgr_blackboard.singleton._save_pl_info;
            if (cur_panel_info != null)
            {
                // Preview mode applies only while the saved panel is the collection or
                // avatar-information screen and the skill has _b_prev set; there the attack uses
                // the skill's stored _prev_ani instead of a random one.
                if (cur_panel_info._e_type == ui_panel_info.e_type._collection || 
                    cur_panel_info._e_type == ui_panel_info.e_type._avatar_information)
                {               
                    if (a_skill._b_prev)
                    {
                        bl_partner = true;
                    }
                }
            }
            // Movement stays inactive for the whole action and is restored in exit.
            _o_con.set_move_active(false);

            bool bl_fail = false;
            int cur_ani_idx = -1;
            e_anim cur_e_ani = e_anim._e_invalid;
            // Selection, traced: BASE skill on a non-cleric plays a random attack, or _prev_ani
            // when previewing. BASE skill on a cleric plays attack index apply_ani. Any other
            // skill plays action index apply_ani.
            if(bl_attack)
            {
                if(_o_con.get_class() != ZENVOVIA.e_class.CLERIC){
                    if(bl_partner == false){   
                        _o_con.play_ani_rand(e_anim._e_attack, WrapMode.Default, 1.0f, mgr_blackboard.singleton._t_def_ani_blend);
                    }
                    else{
                        _o_con.play_ani(e_anim._e_attack,a_skill._prev_ani,WrapMode.Default);
                    }
                }
                else{                   
                    _o_con.play_ani(e_anim._e_attack,apply_ani,WrapMode.Default);
                }
            }
            else{
                _o_con.play_ani(e_anim._e_action,apply_ani,WrapMode.Default);
            }

            // Cleared after every action entry, so a preview request affects only the one
            // animation it was set for.
            a_skill._b_prev = false;
            // Reads back what the animator actually started. A negative index means the requested
            // clip did not play, and the log records the skill id, animation and requested index.
            if (null != _o_con._avatar && null != _o_con._avatar._anim)
            {
                cur_ani_idx = _o_con._avatar._anim._cur_ani_idx;
                cur_e_ani = _o_con._avatar._anim._cur_e_ani;
                if (cur_ani_idx < 0)
                {
                    Debug.Log(string.Format("############ error play skill ani-->skill idx {0}, {1}, {2}", a_skill.get_skill_id(), cur_e_ani.ToString(), apply_ani));
                }
            }
        }
		
		override public void exit()
        {
            // Re-enables movement that enter disabled, whichever state follows.
            _o_con.set_move_active(true);
        }
		
		override public void execute()
        {
			if(_o_con.is_finish() == true){				
			}
		}
	}

    //-- critical state
	public class state_critical : FSMState
	{		
		public float    m_time;
		public float	m_holding_time = 5.0f;
		
		public state_critical()
		{
			stateID = StateID.critical;
		}

		override public void enter()
		{
            if (null == _o_con)
            {
				return;
			}

            // In the collection and avatar-information panels, entering critical clears both
            // preview flags on the applied skill. A later action therefore uses its normal
            // animation.
            char_skill cur_skill = _o_con.get_apply_skill();
            ui_panel_info cur_panel_info = mgr_blackboard.singleton._save_pl_info;
            if (cur_panel_info != null)
            {
                if (cur_panel_info._e_type == ui_panel_info.e_type._collection || 
                    cur_panel_info._e_type == ui_panel_info.e_type._avatar_information)
                {
                    if (cur_skill != null)
                    {
                        cur_skill._prev_critical = false;
                        cur_skill._b_prev = false;
                    }
                }
            }

            // Same movement lock as the action state, released again in exit.
            _o_con.set_move_active(false);

			// Always plays critical variant 0, once.
			_o_con.play_ani(e_anim._e_critical, 0, WrapMode.Default);
        }
		
		override public void exit()
        {
            _o_con.set_move_active(true);
        }
		
		override public void execute()
        {
			if(_o_con.is_finish() == true){

                mgr_rule _z_rule = mgr_loader.singleton._mgr_rule;
                if (null != _z_rule)
                {
                }                
			}
		}
	}

    //-- beaten state
	public class state_beaten : FSMState
	{		
		public float    m_time;
		public float	m_holding_time = 5.0f;
		
		public state_beaten()
		{
            stateID = StateID.beaten;
        }

		override public void enter()
        {
            if (null == _o_con)
            {
				return;
			}

            int play_cnt = 0;
            // Plays beaten variant 0 at speed 1.0 with 0.0f as the last argument; the
            // status-effect states pass 0.3f there.
            _o_con.play_ani(e_anim._e_beaten, play_cnt, WrapMode.Default, 1.0f, 0.0f);
        }
		
		override public void exit()
        {

        }

        override public void execute()
        {

        }
	}

    //-- knockback state
    public class state_knockback : FSMState
    {	
		/// <summary>
		/// _b_update gates the push timer in execute; _t_cur counts seconds against _t_holding, the
		/// push length.
		/// </summary>
		public bool		_b_update = false;
		public float	_t_cur = 0f;
		public float	_t_holding = 0.1f;
		Vector3			_v_dir_beaten = Vector3.zero;

		Vector3			_v_temp = Vector3.zero;
		
		public state_knockback()
		{
			stateID = StateID.knockback;
		}

		override public void enter()
        {
            if (null == _o_con)
            {
				return;
			}
			// All three values are reset on each enter, so a knockback arriving during another
			// knockback restarts the full 0.1-second push.
			_b_update = true;
			_t_cur = 0f;
			_t_holding = 0.1f;

			// Fallback push direction: straight backwards from the facing, flattened to the ground
			// plane and normalized.
			_v_temp = -1f * _o_con.get_tf().forward;
            _v_temp.y = 0.0f;
            _v_temp.Normalize();
			_v_dir_beaten = _v_temp;

			// With a caster, the push points from the caster toward this character.
			obj_container caster = _o_con.get_caster();
			if(null != caster){
				_v_dir_beaten = _o_con.get_pos() - caster.get_pos();
			}
            _v_dir_beaten.y = 0.0f;
			_v_dir_beaten.Normalize();
			// If caster and target share the same ground position, the flattened difference is
			// zero. Example: caster (2,0,3), self (2,5,3) gives (0,5,0), then (0,0,0) after
			// zeroing y, so the backwards fallback is used.
			if(Mathf.Approximately(_v_dir_beaten.magnitude,0.0f))
			{
			    _v_dir_beaten = _v_temp;
			}
			
			// Direction is set before movement is enabled, so the first move step already uses the
			// push direction.
			_o_con.set_dir_next(_v_dir_beaten);
			_o_con.set_move(true);

            int play_cnt = 0;
            _o_con.play_ani(e_anim._e_knockback, play_cnt, WrapMode.Default, 1.0f, 0.0f);
        }
		
		override public void exit()
        {
            if (null == _o_con)
            {
				return;
			}
        }

        override public void execute()
        {
			// The push lasts just over _t_holding. At 60 fps (about 0.0167 s per frame) _t_cur
			// passes 0.1 after roughly 7 frames. Movement then stops while the knockback animation
			// keeps playing.
			if(true == _b_update){

				_t_cur+= Time.deltaTime; 

				if(_t_cur > _t_holding){
					_t_cur = 0.0f;
					
					_o_con.set_move(false);
					_b_update = false;
				}
			}
        }
	}
	
    //-- knockdown state
	public class state_knockdown : FSMState
	{		
		public float    m_time;
		public float	m_holding_time = 5.0f;
		
		public state_knockdown()
		{
            stateID = StateID.knockdown;
        }

		override public void enter()
        {
            if (null == _o_con)
            {
				return;
			}

            int play_cnt = 0;
            // Plays knockdown variant 0 once with 0.0f as the last argument, like beaten.
            _o_con.play_ani(e_anim._e_knockdown, play_cnt, WrapMode.Default, 1.0f, 0.0f);
        }
		
		override public void exit()
        {
            if (null == _o_con)
            {
				return;
			}
		}

        override public void execute()
        {
        }
	}

    //-- stun state
    public class state_stun : FSMState
    {

        public float _f_cur_time = 0f;
        public float _f_hoding_time = 5f;

        public state_stun()
        {
            stateID = StateID.stun;
        }

        override public void enter()
        {
            if (null == _o_con)
            {
                return;
            }

            int play_cnt = 0;
            // Stun loops its clip with 0.3f as the last argument; the state stays until something
            // outside it changes state.
            _o_con.play_ani(e_anim._e_stun, play_cnt, WrapMode.Loop, 1.0f, 0.3f);
        }

        override public void exit()
        {
          
        }

        override public void execute()
        {
            
        }
    }

    //-- electric shock state
    public class state_electricshock : FSMState
    {

        public float _f_cur_time = 0f;
        public float _f_hoding_time = 5f;

        public state_electricshock()
        {
            stateID = StateID.electricshock;
        }

        override public void enter()
        {
            if (null == _o_con)
            {
                return;
            }

            int play_cnt = 0;
            // Same looping pattern as stun, using the electric-shock clip.
            _o_con.play_ani(e_anim._e_electricshock, play_cnt, WrapMode.Loop, 1.0f, 0.3f);
        }

        override public void exit()
        {
           
        }

        override public void execute()
        {
            
        }
    }

    //-- petrify state
    public class state_petrify : FSMState
    {

        public float _f_cur_time = 0f;
        public float _f_hoding_time = 5f;

        public state_petrify()
        {
            stateID = StateID.petrify;
        }

        override public void enter()
        {
            if (null == _o_con)
            {
                return;
            }

            int play_cnt = 0;
            // Same looping pattern as stun, using the petrify clip.
            _o_con.play_ani(e_anim._e_petrify, play_cnt, WrapMode.Loop, 1.0f, 0.3f);
        }

        override public void exit()
        {
           
        }

        override public void execute()
        {
         
        }
    }

    //-- silence state
    public class state_silence : FSMState
    {

        public float _f_cur_time = 0f;
        public float _f_hoding_time = 5f;

        public state_silence()
        {
            stateID = StateID.silence;
        }

        override public void enter()
        {
            if (null == _o_con)
            {
                return;
            }

            int play_cnt = 0;
            // Same looping pattern as stun, using the silence clip.
            _o_con.play_ani(e_anim._e_silence, play_cnt, WrapMode.Loop, 1.0f, 0.3f);
        }

        override public void exit()
        {
         
        }

        override public void execute()
        {
            
        }
    }

    //-- blind state
    public class state_blind : FSMState
    {

        public float _f_cur_time = 0f;
        public float _f_hoding_time = 5f;

        public state_blind()
        {
            stateID = StateID.blind;
        }

        override public void enter()
        {
            if (null == _o_con)
            {
                return;
            }

            int play_cnt = 0;
            // Same looping pattern as stun, using the blind clip.
            _o_con.play_ani(e_anim._e_blind, play_cnt, WrapMode.Loop, 1.0f, 0.3f);
        }

        override public void exit()
        {
            
        }

        override public void execute()
        {
            
        }
    }

    //-- freeze state
    public class state_freeze : FSMState
    {

        public float _f_cur_time = 0f;
        public float _f_hoding_time = 5f;

        public state_freeze()
        {
            stateID = StateID.freeze;
        }

        override public void enter()
        {
            if (null == _o_con)
            {
                return;
            }

            int play_cnt = 0;
            // Freeze plays no clip of its own: it halts whatever animation was running, so the
            // character holds that pose.
            _o_con.stop_current_ani();
        }

        override public void exit()
        {
            // Resumes the animation that enter halted.
            _o_con.play_current_ani();
        }

        override public void execute()
        {
            
        }
    }

    //-- sleep state
    public class state_sleep : FSMState
    {

        public float _f_cur_time = 0f;
        public float _f_hoding_time = 5f;

        public state_sleep()
        {
            stateID = StateID.sleep;
        }

        override public void enter()
        {
            if (null == _o_con)
            {
                return;
            }

            int play_cnt = 0;
            // Sleep reuses the looping stun clip, so a sleeping character looks the same as a
            // stunned one.
            _o_con.play_ani(e_anim._e_stun, play_cnt, WrapMode.Loop, 1.0f, 0.3f);
        }

        override public void exit()
        {
           
        }

        override public void execute()
        {
           
        }
    }

    //-- dead state
	public class state_dead : FSMState
	{		
		public float    m_time;
		public float	m_holding_time = 5.0f;
	
		
		public state_dead()
		{
			stateID = StateID.dead;
		}

		override public void enter()
		{
			if(null == _o_con){
				return;
			}

			int ani_cnt = 0;
			// A character with no dead clip plays nothing on death.
			if(false == _o_con.is_exist_ani(e_anim._e_dead)){
				return;
			}
			
			// Same variant rule as stand: a boss uses dead variant 1 when present, otherwise 0.
			// Playback is one-shot (WrapMode.Default) with 0.0f as the last argument.
			if(_o_con.is_boss() == true){
				if(false == _o_con.is_exist_ani(e_anim._e_dead,1)){				
					_o_con.play_ani(e_anim._e_dead,0,WrapMode.Default,1.0f,0.0f);
				}
				else{
					_o_con.play_ani(e_anim._e_dead,1,WrapMode.Default,1.0f,0.0f);
				}
			}
			else{
				_o_con.play_ani(e_anim._e_dead,0,WrapMode.Default,1.0f,0.0f);
			}
		}

		override public void exit(){

		}
		
		override public void execute(){
			if(_o_con.is_finish() == true){
			}
		}		
	}


    //-- Posture State
    public class state_posture : FSMState
    {

        public float _f_cur_time = 0f;
        public float _f_hoding_time = 5f;

        public state_posture()
        {
            stateID = StateID.posture;
        }

        override public void enter()
        {
            if (null == _o_con)
            {
                return;
            }

            // Resets the timer and stops movement before playing the posture clip once at variant
            // 0.
            _f_cur_time = 0.0f;
            _o_con.set_move(false);

            _o_con.play_ani(e_anim._e_posture, 0, WrapMode.Default, 1.0f, 0.0f);

        }

        override public void exit()
        {

        }

        override public void execute()
        {
           
        }
    }

    //-- appearance state
    public class state_appearance : FSMState
    {

        public float _f_cur_time = 0f;
        public float _f_hoding_time = 5f;

        public state_appearance()
        {
            stateID = StateID.appearance;
        }

        override public void enter()
        {
            if (null == _o_con)
            {
                return;
            }

            // Like posture, but the appearance clip is played with 0.3f as the last argument.
            _f_cur_time = 0.0f;
            _o_con.set_move(false);

            _o_con.play_ani(e_anim._e_appearance, 0, WrapMode.Default, 1.0f, 0.3f);

        }

        override public void exit()
        {

        }

        override public void execute()
        {
            
        }
    }
}
