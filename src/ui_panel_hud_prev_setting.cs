/*
 * Provides the preview-scene controls for the characters in mgr_blackboard._lst_con_preview and
 * for the collection character. The buttons flip the preview characters between friend and enemy,
 * toggle attacking, return everyone to spawn points and swap in the collection character's avatar.
 * The shared flags live in mgr_blackboard, so the panel itself keeps only its two toggles and the
 * change-boss object. start_panel registers the panel with mgr_gui and hides the change-boss
 * object, and request_finish clears that registration.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ui_panel_hud_prev_setting : ui_panel_base {
	public UIToggle _tg_atk;
	public UIToggle _tg_stat;
	public GameObject _ui_change_boss;

  void Awake( ) {
	}

  // Use this for initialization
  void Start( ) {
	}

	// Update is called once per frame
	void Update( ) {
	}

  public void on_press( ) {
  }

  /// <summary>
  /// An empty preview list returns before the flag flips. Otherwise the flag flips once and every
  /// non-null container receives the new side.
  /// </summary>
  public void on_release_state() {
    List<obj_container> lst_con = mgr_blackboard.singleton._lst_con_preview;
		if( lst_con.Count <= 0 ) {
			return;
		}

    if( mgr_blackboard.singleton._preview_friend == e_friendship._e_friend  ) {
			mgr_blackboard.singleton._preview_friend = e_friendship._e_enemy;
		}
		else {
			mgr_blackboard.singleton._preview_friend = e_friendship._e_friend;
		}

    for( int i = 0; i < lst_con.Count; ++i ) {
      obj_container con = lst_con[ i ];
      if( null != con ) {
        con.set_friend( mgr_blackboard.singleton._preview_friend );
      }
    }
  }

  /// <summary>
  /// Does nothing without scene data. The collection character is always sent back to spawn, but
  /// with an empty preview list the method returns before the preview flags and toggles are reset.
  /// </summary>
  public void on_release_reset() {
		db_scene dbScene = mgr_loader.singleton._db_scene;
		if( null == dbScene ) {
			return;
		}

		obj_container con_col = mgr_blackboard.singleton._con_collection;
		if( null != con_col ) {
      // The spawn transform is looked up from the respawn group and slot stored on the container.
      Transform tf_spawn = dbScene.get_spawn_pos( con_col._respawn_group, con_col._respawn_slot );
      con_col.set_tf( tf_spawn );
      con_col.change_state_ai( StateID.ai_waiting );
    }

    List<obj_container> lst_con = mgr_blackboard.singleton._lst_con_preview;
    if( lst_con.Count <= 0 ) {
			return;
		}

    for( int i = 0; i < lst_con.Count; ++i ) {
      obj_container con = lst_con[ i ];
      if( null != con ) {
        Transform tf_spawn = dbScene.get_spawn_pos( con._respawn_group, con._respawn_slot );
        con.set_tf( tf_spawn );
        con.change_state_ai( StateID.ai_waiting );
      }
    }

    // The toggles are reset after the blackboard flags, so their visuals match the cleared state.
    mgr_blackboard.singleton.reset_preview_flag( );

    reset_tg( );
  }

  /// <summary>
  /// Unlike on_release_state, the flag flips even when the preview list is empty. On, each
  /// container starts targeting. Off, each container's target is cleared before it waits, so it
  /// does not keep chasing.
  /// </summary>
  public void on_release_atk() {
    mgr_blackboard.singleton._b_preview_atk = !mgr_blackboard.singleton._b_preview_atk;

    List<obj_container> lst_con = mgr_blackboard.singleton._lst_con_preview;
    if( lst_con.Count <= 0 ) {
			return;
		}

    for( int i = 0; i < lst_con.Count; ++i ) {
      obj_container con = lst_con[ i ];
      if( null != con ) {
        if( mgr_blackboard.singleton._b_preview_atk ) {
          con.change_state_ai( StateID.ai_targeting );
        }
        else {
          con.set_target( null );
          con.change_state_ai( StateID.ai_waiting );
        }
      }
    }
  }

  public void on_release_change_boss() {
    obj_container con_col = mgr_blackboard.singleton._con_collection;
		if( null == con_col ) {
			return;
		}

    // Uses the collection character's avatar table id as the replacement avatar for the preview.
    mgr_blackboard.singleton.replace_preview_avatar( con_col.get_avatar_table_id( ) );
  }

  /// <summary>
  /// Unchecks both toggles.
  /// </summary>
  public void reset_tg() {
    if( null != _tg_atk ) {
      _tg_atk.value = false;
    }

    if( null != _tg_stat ) {
      _tg_stat.value = false;
    }
  }

	#region Main_Process
	/// <summary>
	/// Fades from 1 to 0 and moves back to _v_from, then calls finish; if either tween is missing,
	/// it finishes at once.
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

  public override void start_panel( ) {
    int iDepth = 10;
    mgr_gui.adjust_depth( base.gameObject, iDepth );

    if( null != mgr_gui.singleton ) {
      // Registers before the tween checks, so the panel is registered even if it finishes
      // immediately.
      mgr_gui.singleton._pl_prev_setting = this;
    }

    if( null != _ui_change_boss ) {
      _ui_change_boss.SetActive( false );
    }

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

	public override void start( ) {
		base.start( );
	}

  /// <summary>
  /// Clears the mgr_gui registration before the base class handles the finish request.
  /// </summary>
  public override void request_finish( ) {
    if( null != mgr_gui.singleton ) {
      mgr_gui.singleton._pl_prev_setting = null;
    }

    base.request_finish( );
  }

  public override void finish( ) {
    if( null != mgr_gui.singleton ) {
    }

    base.finish( );
  }
	#endregion Main_Process
}
