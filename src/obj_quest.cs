/*
 * Drives one quest run: a list of qt_transition stages with a current index, an FSM in obj_state,
 * and an optional countdown. The setup methods fill mgr_blackboard's shared ui_panel_info for the
 * run type. Some also patch the create and load-scene conditions of the external transitions, and
 * most then switch the FSM to qt_start. Stages advance through change_next_stage, which prefers a
 * forced index, then the current stage's _nex_trans, then the following index. Update runs the
 * countdown but pauses it while a skill scene effect plays.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// Two completion flags that setup methods reset with clear and then set for their run.
/// </summary>
public class finish_quest
{
    public bool _check;          // 완료 검사 여부  
    public bool _active_player;  // 리버전트 완료 제외  
    public void clear()
    {
        _check = false;
        _active_player = false;
    }
};

public class obj_quest : MonoBehaviour 
{
    public AudioSource _bgm;
    public AudioSource _boss_bgm;

    public obj_state _state;                                                     // FSM 의 현재 상태를 표시
    public e_qt_next_step _e_next_step = e_qt_next_step._e_home;
    public bool _b_next_quest;                                                   // 다음 퀘스트 서버에 요창할 것인가 
    /// <summary>
    /// Index into _lst_transition; get_curr_transition treats any value outside the list as no
    /// current stage.
    /// </summary>
    public int _curr_trans;                                                      // 현재 트랜졔션 번호 
    public int _team_insert; 
    public scene_info _save_scene_info;                                          // startScene 여기에서 저장한 scene아이디와 area아이디를 저장한다. 끝나고 나갈때 가져온다. 
    public storage_quest _sto_quest = new storage_quest();
    public bool _test_enemy_avatar;
    public int _test_enemy_id;
    public List<qt_transition>          _lst_transition = new List<qt_transition>();     // 로컬 트랜잭션
    public List<qt_transition>          _lst_external = new List<qt_transition>();       // 외부 트랜잭션  
    public List<qt_transition>          _lst_game = new List<qt_transition>();           // 게임영역 트랜잭션    
    public List<qt_condi>               _lst_preload = new List<qt_condi>();             // 프리로딩    

    // 캐릭터 제거 하도록 
    public bool _b_remove;
    public finish_quest _finish_qt = new finish_quest();

    // 타임으로 종료 됬나 
    private float _cur_time = 0;

    /// <summary>
    /// Set by Update when the countdown reaches _expire_time; only reset_expire_time clears it.
    /// </summary>
    public bool _b_expire;
    public bool _updat_expire_time;
    /// <summary>
    /// Whole seconds left, truncated and never below zero: _expire_time 30 with _cur_time 12.7
    /// gives 17.
    /// </summary>
    public int _t_remain;
    public float _expire_time;      // ( sec ) 
    /// <summary>
    /// Target index for the next change_next_stage call, -1 meaning none; it is used only while
    /// _b_force_next_trans is set.
    /// </summary>
    public int  _force_next_trans = -1;
    public bool _b_force_next_trans;

    public bool _init_siege;    // 출전
    public bool _b_tut_quest;   // 튜토리얼 완료
    /// <summary>
    /// 제어 로딩화면에서 쓰는 퀘스트 여부 
    /// </summary>
    public bool _b_ctl_ui_load;

    public bool _b_force_complete;
    #region PUBLIC_FUNC

    // Use this for initialization
    void Start()
    {
       
    }

    void Update()
    {
        // While a skill scene effect is in progress the countdown does not advance, so that time
        // is not counted against the quest.
        if (mgr_skill_scene_effect.singleton.is_in_progress())
        {
            return;
        }

        if (_updat_expire_time)
        {
            // Uses scaled delta time, so a changed Time.timeScale speeds up or slows the
            // countdown.
            _cur_time += Time.deltaTime;
            if (_cur_time >= _expire_time)
            {
                // On expiry _t_remain is set to zero, and the block
                // below is skipped because the update flag is now off.
                _t_remain = 0;
                _updat_expire_time = false;
                _b_expire = true;
            }
        }

        if (_updat_expire_time)
        {
            _t_remain = (int)(_expire_time - _cur_time);
            if (_t_remain < 0)
            {
                _t_remain = 0;
            }
        }
    }

    /// <summary>
    /// Does not start the countdown; _updat_expire_time and _expire_time have to be set afterwards.
    /// </summary>
    public void reset_expire_time( )
    {      
        _b_expire = false;
        _updat_expire_time = false;
        _t_remain = 0;      
        _cur_time = 0.0f;
    }   

    // 이 스크립트 안에서 대기해야할 상황 체크 
    public bool process_init()
    {
        // True when there is no self control or when its siege team reports fully loaded; false
        // otherwise.
        obj_control _control = mgr_obj.singleton.get_self_control();
        if (null == _control)
        {
            return true;
        }

        // 출진한 팀 로드를 판단한다.
        if (_control.is_load_all_siege_team())
        {
            return true;
        }

        return false;
    }  
        
    // 각 퀘스트의 상태 를 등록
    public void set_quest_to_state()
    {        
        // Owners are set on the transitions before the FSM is built, and building is skipped when
        // no obj_state is assigned.
        build_owner();

        if (null == _state)
        {
            return;
        }

        _state.make_fsm(this);
    }

    // State를 바꾼다 
    public void change_state(StateID p_id)
    {
        if (null == _state)
        {
            return;
        }
        _state.change_state(p_id);
    }

    public StateID get_cur_state_id()
    {
        // NullStateID signals that no FSM is attached.
        if (null == _state)
        {
            return StateID.NullStateID;
        }
        return _state.get_current_state_id();
    }

    // 각 퀘스트 트랜잭션에 퀘스트 등록 
    public void set_quest_to_trans()
    {
        foreach (qt_transition _tran in _lst_transition)
        {
            _tran._owner = this;
        }
    }

    // 현재 진행중인 포지션을 받아온다
    public qt_transition get_curr_transition()
    {
        if (_curr_trans < 0 || _lst_transition.Count <= _curr_trans)
        {
            return null;
        }

        return _lst_transition[_curr_trans];
    }

    //_curr_trans에 인덱스에 해당하는 transition내에 활성화 되어 있는 몬스터 수를 리턴한다.
    public int get_current_enemy_count()
    {
        qt_transition _qt = get_curr_transition();
        if (null == _qt)
        {
            return 0;
        }

        return _qt.get_current_enemy_count();
    }

    // 다음 스테이지로 이동 ( 강제 )
    public bool set_transition(int p_idx)
    {
        // Only records the request; apply_force_transition checks and applies the index on the
        // next change_next_stage, and this call returns true in every case.
        _b_force_next_trans = true;
        _force_next_trans = p_idx;
        return true;
    }

    // apply_next_transtion 을 강제로 실행할때 사용한다.
    public qt_transition apply_force_transition()
    {
        // The current stage's objects are cleared before the index check. An out-of-range target
        // therefore still clears them and returns null, and because the flag stays set, the next
        // change_next_stage tries the same index again.
        qt_transition _cur_trans = get_curr_transition();
        if (null != _cur_trans)
        {
            _cur_trans.clear_all_del_obj();
        }

        if (_force_next_trans < 0 || _lst_transition.Count <= _force_next_trans)
        {
            return null;
        }

        // With _force_next_trans 3 and five stages, stage 3 becomes current and the request resets
        // to none.
        _curr_trans = _force_next_trans;
        _b_force_next_trans = false;
        _force_next_trans = -1;

        return _lst_transition[_curr_trans];
    }    

    // 다음으로 넘겨질 스테이지 
    public qt_transition get_next_transition()
    {
        // Only the upper bound is checked: with _curr_trans -1 this returns stage 0.
        int _idx = _curr_trans + 1;
        
        if (_lst_transition.Count <= _idx)
        {
            return null;
        }
        return _lst_transition[_idx];
    }

    // 다음 스테이지로 이동
    public qt_transition change_next_stage()
    {
        // 강제로 스테이지를 이동 
        if (_b_force_next_trans)
        {
            return apply_force_transition();
        }

        // 현재 트랜잭션을 완료해야 한다.
        qt_transition _cur_trans = get_curr_transition();
        if (null != _cur_trans)
        {
            _cur_trans.clear_all_del_obj();
            // An explicit _nex_trans within the list jumps there; a negative or out-of-range one
            // such as -1 falls through to the sequential next stage.
            if (_cur_trans._nex_trans >= 0 && _lst_transition.Count > _cur_trans._nex_trans)
            {
                _curr_trans = _cur_trans._nex_trans;
                return _lst_transition[_curr_trans];
            }
        }

        qt_transition _qt = get_next_transition();
        if (null == _qt)
        {
            return null;
        }

        // With _curr_trans 2 and four stages, stage 3 is returned and becomes current; at the last
        // stage null is returned and the index stays put.
        _curr_trans += 1;

        return _qt;
    }


    // 술래에 의해 퍼포먼스를 계산시킬때 사용 
    public void calc_perform(e_friendship p_e_friend, e_qt_condi p_type, int p_code, int p_count)
    {
      // Forwards to the current stage; with no valid current stage the report is dropped.
      qt_transition _qt = get_curr_transition();
      if( null == _qt )
      {
        return;
      }
      _qt.calc_perform( p_e_friend, p_type, p_code, p_count );
    }
        
    // 리버전트에 의해 퍼포먼스를 계산시킬때 사용 
    public void calc_perform_resurgent(e_friendship p_e_friend, e_qt_condi p_type, int p_code, int p_count)
    {
      qt_transition _qt = get_curr_transition();
      if( null == _qt )
      {
        return;
      }
      _qt.calc_perform_resurgent( p_e_friend, p_type, p_code, p_count );
    }
        

    // 스킬 테스트를 진행한다
    public void build_external_info_for_skill_test(int p_avatar_id, int p_enemy_id, ui_panel_info.e_type p_panel_info_type)
    {
        // Loader finish info and the shared panel info are cleared, then the panel records the
        // given type with the avatar id in _value.
        mgr_loader.singleton._finish_info.clear();
        mgr_blackboard.singleton._save_pl_info.clear();
        mgr_blackboard.singleton._save_pl_info._e_type = p_panel_info_type;
        mgr_blackboard.singleton._save_pl_info._value = p_avatar_id;

        // Completion checking is on and _active_player off for this run.
        _finish_qt.clear();
        _finish_qt._check = true;
        _finish_qt._active_player = false;

        obj_control _control = mgr_obj.singleton.get_self_control();

        mgr_blackboard.singleton.reset_preview();
        // Every create condition on every external transition has slot 0 overwritten. Avatar-table
        // ones get the avatar id. Enemy-package ones get _test_enemy_id when _test_enemy_avatar is
        // set, otherwise p_enemy_id.
        foreach (qt_transition _tr in _lst_external)
        {
            foreach (qt_condi _cond in _tr._lst_external)
            {
                if (_cond._type == e_qt_condi._e_complete_create)
                {
                    if (_cond._type_create == e_sub_create._e_tbl_avatar)
                    {
                        _cond.set_res_lst(0, p_avatar_id);
                    }
                    else if (_cond._type_create == e_sub_create._e_tbl_enemy_package)
                    {
                        if (_test_enemy_avatar)
                        {
                            _cond.set_res_lst(0, _test_enemy_id);
                        }
                        else
                        {
                            _cond.set_res_lst(0, p_enemy_id);
                        }
                    }
                }
            }
        }

        // The FSM starts only after all conditions are patched, so the start state sees the test
        // ids.
        change_state(StateID.qt_start);
    }

    /// <summary>
    /// info_transition(table) 정보를 토대로 
    /// 출진 생성을 하기 전에 출진을 위한 AI 정보들을 설정한다.
    /// </summary>
    public void build_external_info_for_siege()
    {
        mgr_blackboard.singleton._save_pl_info.clear();
        mgr_blackboard.singleton._save_pl_info._e_type = ui_panel_info.e_type._siege;

        mgr_blackboard.singleton.start_check_dist_from_siege_leader();

		// Builds the siege team when a self control exists; unlike the pvp-style builders, this
		// does not change the FSM state.
		obj_control _control = mgr_obj.singleton.get_self_control();
		if( null != _control )
		{
			_control.build_siege_team();
      	}
    }

    /// <summary>
    /// info_transition(table) 정보를 토대로 (pvp)
    /// pvp 그리고 tpvp 생성을 하기 전에 pvp을 위한 AI 정보들을 설정한다.
    /// </summary>
    public void build_external_info_for_pvp()
    {
        mgr_blackboard.singleton._save_pl_info.clear();
        mgr_blackboard.singleton._save_pl_info._e_type = ui_panel_info.e_type._pvp;

        obj_control _control = mgr_obj.singleton.get_self_control();
        // The pvp, team pvp, crusader and personal siege builders differ only in the panel type
        // recorded before the FSM goes to qt_start.
        change_state(StateID.qt_start);
    }

    // info_transition(table) 정보를 토대로 (team_pvp)
    public void build_external_info_for_team_pvp()
    {
        mgr_blackboard.singleton._save_pl_info.clear();
        mgr_blackboard.singleton._save_pl_info._e_type = ui_panel_info.e_type._tpvp;

        obj_control _control = mgr_obj.singleton.get_self_control();
        change_state(StateID.qt_start);
    }

    // info_transition(table) 정보를 토대로 (crusader)
    public void build_external_info_for_crusader()
    {
        mgr_blackboard.singleton._save_pl_info.clear();
        mgr_blackboard.singleton._save_pl_info._e_type = ui_panel_info.e_type._crusader;
        obj_control _control = mgr_obj.singleton.get_self_control();
        change_state(StateID.qt_start);
    }

    // 개인 공성
    public void build_external_info_for_personal_siege()
    {
        mgr_blackboard.singleton._save_pl_info.clear();
        mgr_blackboard.singleton._save_pl_info._e_type = ui_panel_info.e_type._personal_siege;
        obj_control _control = mgr_obj.singleton.get_self_control();
        change_state(StateID.qt_start);
    }

    public void build_external_info_for_hidden(int p_boss_hp_max, int p_boss_curr_hp, ref List<FenteRio.st_enemy> p_lst)
    {
        // Unlike the other builders, the shared panel info is not cleared first, so earlier values
        // such as _b_value and _str_val survive and are read below.
        mgr_blackboard.singleton._save_pl_info._e_type = ui_panel_info.e_type._hidden;
        mgr_blackboard.singleton._save_pl_info._value = p_boss_hp_max;
        mgr_blackboard.singleton._save_pl_info._value_1 = p_boss_curr_hp;

        mgr_blackboard.singleton._save_pl_info.debug_text();

        foreach (qt_transition _tr in _lst_external)
        {
            foreach (qt_condi _cond in _tr._lst_external)
            {
                if( _cond._type == e_qt_condi._e_complete_create )
                {
                    if (_cond._type_create == e_sub_create._e_tbl_enemy_package)
                    {
                        // client about
                        // 인덱스 하나 당 몹 하나
                        for( int i = 0; i < p_lst.Count; i++ )
                        {
                            // Entry i of p_lst fills resource slot i; an entry whose package id is
                            // not in the table leaves that slot unchanged.
                            FenteRio.st_enemy _enemy = p_lst[i];
                            info_enemy_package _info_pkg = table_enemy.singleton.find_info_enemy_package((int)_enemy._enemy_id);

                            if (null != _info_pkg)
                            {
                                _cond.set_res_lst(i, _info_pkg.info_enemy_id);
                            }
                        }
                    }
                }
                else if( _cond._type == e_qt_condi._e_load_scene )
                {
                    // Load-scene conditions take the current dungeon scene's id when mgr_quest
                    // holds one.
                    if( null != mgr_quest.singleton._scene_dungenon )
                    {
                      _cond._res_idx = mgr_quest.singleton._scene_dungenon.info_id;
                    }
                }
            }
        }

        UnityEngine.Debug.Log("--------------->build_external_info_for_hidden");
        ui_panel_info _info = mgr_blackboard.singleton._save_pl_info;
        if (null != _info)
        {
            // When _b_value is set the FSM is not started here and the server request uses
            // _str_val; otherwise the FSM goes straight to qt_start.
            if (_info._b_value)
            {                
                // 히든 던전은 확정시에 서버에서 리스트를 요청한다
                mgr_quest.singleton.request_hidden_qt_dungeon_enter(_info._str_val, null);
            }
            else
            {
                change_state(StateID.qt_start);
            }
        }
    }           
    
    public void build_test()
    {
        mgr_blackboard.singleton._save_pl_info.clear();
        mgr_blackboard.singleton._save_pl_info._e_type = ui_panel_info.e_type._collection;

        // Like the skill test, completion checking is turned on with _active_player off before the
        // FSM starts.
        _finish_qt.clear();
        _finish_qt._check = true;
        _finish_qt._active_player = false;

        change_state(StateID.qt_start);
    }

    // info_transition(table) 정보를 토대로 서버에서 받은 특정 히든던전 정보간의 조합
    public void build_external_info_for_evt_hidden(string p_id_hidden, FenteRio.e_HIDDEN_DUNGEON_CREATION_TYPE p_e_HIDDEN_DUNGEON_CREATION_TYPE)
    {
        // Only records the panel type plus the hidden dungeon id and creation type on mgr_quest;
        // nothing here starts the FSM.
        mgr_blackboard.singleton._save_pl_info.clear();
        mgr_blackboard.singleton._save_pl_info._e_type = ui_panel_info.e_type._evt_hidden;

        obj_control _control = mgr_obj.singleton.get_self_control();
        mgr_quest.singleton._id_hidden = p_id_hidden;
        mgr_quest.singleton._e_HIDDEN_DUNGEON_CREATION_TYPE = p_e_HIDDEN_DUNGEON_CREATION_TYPE;
    }

    // 퀘스트 아이디
    public int get_quest_id()
    {
        return _sto_quest._idx_quest;
    }

    // 퀘스트 정보 
    public info_quest get_info_quest()
    {
        return _sto_quest._quest;
    }
    
    // 퀘스트 상태 정보
    public info_quest_form get_form()
    {
        return _sto_quest._form;
    }
    
    // 퀘스트 정보
    public void set_info(int p_id)
    {
        _sto_quest.set_info(p_id);
    }

    // 다음 퀘스트 인덱스
    public int get_next()
    {
        return _sto_quest.get_next();
    }
    
    // 퀘스트 보상 
    public int get_reward()
    {
        return _sto_quest.get_reward();
    }

    // 퀘스트 타입
    public ZENVOVIA.e_quest_type get_type()
    {
        // Reads _sto_quest._quest directly, as get_max_stage does, so set_info must have loaded a
        // quest first.
        return _sto_quest._quest.info_quest_type;
    }

    // 스테이지 갯수 
    public int get_max_stage()
    {
        return _sto_quest._quest.info_stage_num;
    }

    // 경험치 
    public void calc_exp(int p_exp)
    {
        // Adds to the stored quest experience; a negative value lowers it.
        _sto_quest._exp += p_exp;
    }

    public int get_exp()
    {
        return _sto_quest._exp;
    }

    //파라미터의 owner를 각 스테이지 트래이션들에 넣어준다.
    public void build_owner()
    {
        foreach (qt_transition _tran in _lst_transition)
        {
            if (null == _tran)
            {
                continue;
            }

            _tran._owner = this;
        }
    }
    #endregion PUBLIC_FUNC        
}
