/*
 * Shows the HUD's lower-right skill slots and passes skill commands on to a ui_skill_group; each
 * wrapper does nothing when no group is assigned. set_info loads the owner's active and assistant
 * skills into empty slots. When the panel starts outside the collection and avatar-information
 * screens, start turns on external processing and group cooldown and sets _b_group_process. From
 * then on, Update passes each frame's delta to the group. finish turns external processing off and
 * invokes _query.
 */
using UnityEngine;

public class ui_panel_hud_bottom_right : ui_panel_base {
  public query_empty _query;

  public float _t_hold = 4f;
  public bool _b_update_slot = false;
  public float _t_cur = 0f;

  /// <summary>
  /// Set in start; while true, Update advances the skill group every frame.
  /// </summary>
  public bool _b_group_process = false;
  public bool _b_init = false;
  public bool _b_start_group_cool = false;
  public obj_container _con_owner = null;

  public ui_skill_group _skill_group;

  void Awake( ) {
	}

  void Start( ) {
	}

	/// <summary>
	/// Time.deltaTime is scaled by Time.timeScale, so double speed or a pause also speeds up or
	/// halts the skill processing.
	/// </summary>
	void Update( ) {
    if( _b_group_process ) {
      process_external( Time.deltaTime );
    }

    /*****************************************
    manage slot item
    *****************************************/
    if( null == mgr_blackboard.singleton ) {
      return;
    }

    ui_panel_info world_info = mgr_blackboard.singleton._save_pl_info;
    if( world_info == null ) return;

    if( world_info._e_type == ui_panel_info.e_type._collection ) {
    }
  }

  /// <summary>
  /// p_con is read before any null check, so it must not be null. The active skill is added first
  /// and then the assistant skill, each only when present.
  /// </summary>
  public void set_info( obj_container p_con ) {
    _con_owner = p_con;
    storage_char sc = p_con._char;

    if( null == _skill_group ) {
      return;
    }

    obj_container con = p_con;
    if( null != con && null != con._skill ) {
      if( con._skill._active != null ) {
        add_skill_in_empty( con._skill._active );
      }

      if( con._skill._assistant != null ) {
        add_skill_in_empty( con._skill._assistant );
      }
    }
  }

  public void add_skill( int p_slot, char_skill p_skill ) {
  }

  public void add_skill_in_empty( char_skill p_skill ) {
    if( null == _skill_group ) {
      return;
    }

    _skill_group.add_skill_in_empty( p_skill );
  }

  public void set_auto_skill( bool p_val ) {
    if( null == _skill_group ) {
      return;
    }

    _skill_group.set_auto_skill( p_val );
  }

  public void apply_group_cool() {
    if( null == _skill_group ) {
      return;
    }

    _skill_group.apply_group_cool( );
  }

  public void apply_manual_skill( char_skill p_skill ) {
    if( null == _skill_group ) {
      return;
    }

    _skill_group.apply_manual_skill( p_skill );
  }

  public void apply_manual_toggle_skill( char_skill p_skill ) {
    if( null == _skill_group ) {
      return;
    }

    _skill_group.apply_toggle( p_skill );
  }

  public void apply_manual_reset_skill(  char_skill p_skill ) {
    if( null == _skill_group ) {
      return;
    }
  }

  public void set_process_external( bool p_val ) {
    if( null == _skill_group ) {
      return;
    }

    _skill_group.set_process_external( p_val );
  }

  public void process_external( float p_delta ) {
    if( null == _skill_group ) {
      return;
    }

    _skill_group.process_external( p_delta );
  }

	#region Main_Process
  /// <summary>
  /// Ignored before the panel has started or after a finish request. If either tween is missing,
  /// the panel finishes. Otherwise it only moves from _v_to back to _v_from, with no fade.
  /// </summary>
  public override void request_hide( ) {
    if( !m_b_start || m_b_request_finish ) {
      return;
    }

    if( null == m_tw_end_alpha ) {
      finish( );
      return;
    }

    if( null == m_tw_end_pos ) {
      finish( );
      return;
    }

    /**********************************
    move position
    **********************************/
    m_tw_end_pos.method = _tw_e_method;
		m_tw_end_pos.from = _v_to;
		m_tw_end_pos.to = _v_from;
    m_tw_end_pos.ResetToBeginning( );
    m_tw_end_pos.enabled = true;
  }

  /// <summary>
  /// Only the position tween is needed here. It plays the hide movement in reverse, from _v_from to
  /// _v_to.
  /// </summary>
  public override void request_show( ) {
    if( !m_b_start || m_b_request_finish ) {
      return;
    }

    if( null == m_tw_end_pos ) {
      finish( );
      return;
    }

    /**********************************
    move position
    **********************************/
    m_tw_end_pos.method = _tw_s_method;
		m_tw_end_pos.from = _v_from;
		m_tw_end_pos.to = _v_to;
    m_tw_end_pos.ResetToBeginning( );
    m_tw_end_pos.enabled = true;
  }

	/// <summary>
	/// Fades from 1 to 0 and moves back to _v_from, calling finish on completion; if either tween
	/// is missing, it finishes at once.
	/// </summary>
	public override void end_panel( ) {
    if( null == m_tw_end_alpha ) {
      finish( );
      return;
    }

    if( null == m_tw_end_pos ) {
      finish( );
      return;
    }

    m_tw_end_alpha.from = 1f;
    m_tw_end_alpha.to = 0f;
    m_tw_end_alpha.ResetToBeginning( );
    m_tw_end_alpha.enabled = true;

    m_tw_end_pos.method = _tw_e_method;
    m_tw_end_pos.eventReceiver = base.gameObject;
    m_tw_end_pos.callWhenFinished = "finish";
		m_tw_end_pos.from = _v_to;
		m_tw_end_pos.to = _v_from;
    m_tw_end_pos.ResetToBeginning( );
    m_tw_end_pos.enabled = true;
  }

  /// <summary>
  /// Records the position tween's endpoints into _v_from and _v_to; request_hide, request_show and
  /// end_panel all rely on them.
  /// </summary>
  public override void start_panel( ) {
    int iDepth = 10;
    mgr_gui.adjust_depth( base.gameObject, iDepth );

    if( null == m_tw_end_alpha ) {
      finish( );
      return;
    }

    if( null == m_tw_end_pos ) {
      finish( );
      return;
    }

    m_tw_end_alpha.from = 0f;
    m_tw_end_alpha.to = 1;
    m_tw_end_alpha.ResetToBeginning( );
    m_tw_end_alpha.enabled = true;

    m_tw_end_pos.method = _tw_s_method;
    m_tw_end_pos.eventReceiver = base.gameObject;
    m_tw_end_pos.callWhenFinished = "start";
		_v_from = m_tw_end_pos.from;
		_v_to = m_tw_end_pos.to;
    m_tw_end_pos.ResetToBeginning( );
    m_tw_end_pos.enabled = true;
  }

	/// <summary>
	/// On the collection or avatar-information screens, the panel starts without enabling cooldown
	/// processing or the per-frame update.
	/// </summary>
	public override void start( ) {
    ui_panel_info prev_form = mgr_blackboard.singleton._save_pl_info;
    if( prev_form != null ) {
      if( prev_form._e_type == ui_panel_info.e_type._collection || 
          prev_form._e_type == ui_panel_info.e_type._avatar_information ) {
        base.start( );
        return;
      }
    }
    set_process_external( true );
    apply_group_cool( );
    _b_group_process = true;

		base.start( );
  }

  public override void request_finish( ) {
    base.request_finish( );
  }

  /// <summary>
  /// Turns external processing off before the _query callback and the base finish run.
  /// </summary>
  public override void finish( ) {
    if( null != mgr_gui.singleton ) {
    }

    set_process_external( false );

    if( null != _query ) {
      _query.Invoke( );
    }

    base.finish( );
  }
	#endregion Main_Process
}
