/*
 * Runs the battle HUD's lower-left controls: quit, chat box, auto skill, double speed, skip and
 * camera. Each press handler locks input through mgr_input and the matching release handler
 * unlocks it before acting, so a press is expected to be followed by its release. Auto skill and
 * speed choices are stored in PlayerPrefs, and start_panel reads the speed choice back through
 * apply_save_info. Double speed is applied through Time.timeScale and mirrored into mgr_gui._b_2x.
 * The panel registers itself as mgr_gui._pl_hud_bottom_left in start_panel, and request_finish
 * clears that entry and sets timeScale back to 1.
 */
using UnityEngine;

public class ui_panel_hud_bottom_left : ui_panel_base {
  public query_empty _query;
  public UILabel _lbl_auto_skill;
  /// <summary>
  /// Set only by on_release_auto_skill, from the stored preference rather than from the toggle.
  /// </summary>
  public bool _b_auto_skill = false;
  /// <summary>
  /// True while double speed is on; cancel_quit_process reads it to restore the speed after the
  /// quit prompt is dismissed.
  /// </summary>
  public bool _b_2x = false;
  /// <summary>
  /// True while the chat box has been sent to its shown position; each chat release flips it.
  /// </summary>
  public bool _b_chat = false;

  [SerializeField] public UIToggle _tg_auto_skill;
  [SerializeField] public UIToggle _tg_fast_battle;
  [SerializeField] public UIToggle _tg_chat;
  [SerializeField] public UIToggle _tg_cam;
  [SerializeField] public UISprite _spr_cam_off;
  [SerializeField] public UISprite _spr_cam_on;
  [SerializeField] public TweenPosition _tw_pos_chat_box;
  /// <summary>
  /// Start copies the tween's inspector endpoints into these two fields, because the requests below
  /// overwrite the tween's own from and to. They then serve as the hidden (_v_cbox_from) and shown
  /// (_v_cbox_to) positions.
  /// </summary>
  [SerializeField] public Vector3 _v_cbox_from = Vector3.zero;
  [SerializeField] public Vector3 _v_cbox_to = Vector3.zero;

  /// <summary>
  /// Set when either chat tween starts and cleared by finish_chat_box_tween.
  /// </summary>
  private bool _lock_chat = false;
  public GameObject _ef_auto_skill;
  public GameObject _ef_2x_skill;
  public GameObject _btn_skip;

  void Awake( ) {
	}

  /// <summary>
  /// Runs before any chat request can overwrite the tween's from value, so the captured endpoints
  /// are the original ones.
  /// </summary>
  void Start( ) {
		if( null != _tw_pos_chat_box ) {
			_v_cbox_from = _tw_pos_chat_box.from;
			_v_cbox_to = _tw_pos_chat_box.to;
		}

		if( null != _btn_skip ) {
			_btn_skip.SetActive( false );
		}
	}

	// Update is called once per frame
	void Update( ) {
	}

  public void on_press_stop() {
    if( null != mgr_input.singleton ) {
      mgr_input.singleton.set_lock_control( true );
    }
  }

  public void on_release_stop() {
    if( null != mgr_input.singleton ) {
      mgr_input.singleton.set_lock_control( false );
    }

    // The two strings name the answer methods on this gameObject, so renaming either method also
    // requires changing these strings.
    string strDesc = table_string.singleton.get_string_by_key( 60000070 );
    mgr_gui.singleton.show_msg( e_ui_msg_type._e_quite,  strDesc, e_ui_msg._e_ok_cancel, base.gameObject, "ok_quit_process", "cancel_quit_process" );
    // Pauses the battle while the prompt is open; ok_quit_process restores timeScale to 1 and
    // cancel_quit_process restores the current speed, so a new answer path must restore it too.
    Time.timeScale = 0f;
  }

  /// <summary>
  /// Returns to the speed that was active before the prompt paused the game. For example, with
  /// _b_2x true and _val_2x at 2, timeScale becomes 2; otherwise it becomes 1.
  /// </summary>
  public void cancel_quit_process() {
    Time.timeScale = ( _b_2x && null != mgr_gui.singleton ) ? mgr_gui.singleton._val_2x : 1f;
  }

  /// <summary>
  /// Unpauses the game, stops the blackboard work, clears the input selection and idles the player
  /// character. It then flags the active quest for removal, asks the loader for the base scene and
  /// hides the HUD panels.
  /// </summary>
  public void ok_quit_process() {
		Time.timeScale = 1f;
		mgr_blackboard.singleton.set_calc_fov( false );
    mgr_blackboard.singleton.force_finish_pd_skill( );
    mgr_input.singleton.reset_selected( );

    // 캐릭터를 idle 상태로 바꿈.
    obj_control obj_ctl = mgr_obj.singleton.get_self_control( );
    if( null != obj_ctl ) {
      obj_ctl.change_state_ai( StateID.ai_waiting );
    }

    // 퀘스트 진행 프로세스 완료.
    obj_quest obj_quest = mgr_quest.singleton.get_active();
    if( null != obj_quest ) {
      Debug.Log( string.Format( "ok_quit_process -------------> next {0} ", obj_quest.name ) );
      // Only marks the quest; the removal itself is left to whoever checks _b_remove.
      obj_quest._b_remove = true;
    }

    if( null != mgr_loader.singleton ) {
      // Skipped when no loader exists, but the HUD panels below are still hidden in that case.
      mgr_loader.singleton.request_next_scene( mgr_loader.singleton._base_scene, mgr_gui.singleton.quit_process_query_scene );
    }

    mgr_gui.singleton.disappear_hud( );
    mgr_gui.singleton.disappear_hud_boss( );
    mgr_gui.singleton.disappear_tut_notice( );
  }

  public void on_press_chat() {
    if( null != mgr_input.singleton ) {
      mgr_input.singleton.set_lock_control( true );
    }
  }

  /// <summary>
  /// Alternates between hiding and showing the chat box, flipping _b_chat after each request.
  /// </summary>
  public void on_release_chat() {
    if( null != mgr_input.singleton ) {
      mgr_input.singleton.set_lock_control( false );
    }

    if( _b_chat ) {
      disappear_chat_box( );
      _b_chat = false;
    }
    else {
      request_chat_box( );
      _b_chat = true;
    }
  }

  public void on_press_auto_skill() {
    if( null != mgr_input.singleton ) {
      mgr_input.singleton.set_lock_control( true );
    }
  }

  /// <summary>
  /// The new state is the opposite of the stored preference, not of the toggle. A stored 0 turns
  /// auto skill on and stores 1, and any positive value turns it off and stores 0.
  /// </summary>
  public void on_release_auto_skill() {
    if( null != mgr_input.singleton ) {
      mgr_input.singleton.set_lock_control( false );
    }

    int iSaved = PlayerPrefs.GetInt( "PLAY_AUTO_SKILL", 0 );
    if( iSaved > 0 ) {
      _b_auto_skill = false;
      PlayerPrefs.SetInt( "PLAY_AUTO_SKILL", 0 );
    }
    else {
      _b_auto_skill = true;
      PlayerPrefs.SetInt( "PLAY_AUTO_SKILL", 1 );
    }

    mgr_gui.singleton.request_auto_skill( _b_auto_skill );
    if( _ef_auto_skill != null ) {
      _ef_auto_skill.SetActive( _b_auto_skill );
    }
  }

  public void on_press_2X() {
    if( null != mgr_input.singleton ) {
      mgr_input.singleton.set_lock_control( true );
    }
  }

  public void on_release_2X() {
    if( null != mgr_input.singleton ) {
      mgr_input.singleton.set_lock_control( false );
    }
  }

  /// <summary>
  /// Takes the new state from the toggle's value, stores it as 1 or 0, and sets timeScale to
  /// mgr_gui's _val_2x or to 1.
  /// </summary>
  public void on_change_2X() {
    if( _tg_fast_battle == null ) {
			return;
		}

		if( _tg_fast_battle.value ) {
      _b_2x = true;
      PlayerPrefs.SetInt( "PLAY_SPEED_2X", 1 );
    }
    else {
      _b_2x = false;
      PlayerPrefs.SetInt( "PLAY_SPEED_2X", 0 );
    }

		mgr_gui.singleton._b_2x = _b_2x;
    if( _b_2x ) {
      if( null != mgr_gui.singleton ) {
		    Time.timeScale = mgr_gui.singleton._val_2x;
      }
    }
    else {
			Time.timeScale = 1f;
		}

		if( _ef_2x_skill != null ) {
			_ef_2x_skill.SetActive( _b_2x );
		}

		// Writes the toggle back to the same state and shows the util_ctl_toggle _ui_off object
		// only while double speed is off.
		if( _tg_fast_battle != null ) {
			_tg_fast_battle.value = _b_2x;
			util_ctl_toggle otl = _tg_fast_battle.gameObject.GetComponent< util_ctl_toggle >( );
			if(  null != otl ) {
				if( _tg_fast_battle.value ) {
					otl._ui_off.SetActive( false );
				}
				else {
					otl._ui_off.SetActive( true );
				}
			}
		}
  }


  /// <summary>
  /// Only logs the value it is given.
  /// </summary>
  public void on_check_2x( bool p_value ) {
    Debug.Log( string.Format( "************* on_check_2x {0}", p_value ) );
  }

  /// <summary>
  /// Only logs the value it is given.
  /// </summary>
  public void on_check_auto_skill( bool p_value ) {
    Debug.Log( string.Format( "^^^^^^^^^^^^^ on_check_auto_skill {0}", p_value ) );
  }

  public void on_press_skip() {
    if( null != mgr_input.singleton ) {
      mgr_input.singleton.set_lock_control( true );
    }
  }

  public void on_release_skip() {
    if( null != mgr_input.singleton ) {
      mgr_input.singleton.set_lock_control( false );
    }

    // Input is unlocked before the quest manager is asked to kill every enemy.
    mgr_quest.singleton.request_enemy_dead_all( );
  }

  public void on_press_cam() {
    if( null != mgr_input.singleton ) {
      mgr_input.singleton.set_lock_control( true );
    }
  }

  /// <summary>
  /// Switches the camera setup of the current scene data. The on/off sprites are changed
  /// separately, by on_change_cam.
  /// </summary>
  public void on_release_cam() {
    if( null != mgr_input.singleton ) {
      mgr_input.singleton.set_lock_control( false );
    }

    if( null != mgr_loader.singleton ) {
			db_scene dbScene = mgr_loader.singleton._db_scene;
			if( null != dbScene ) {
				dbScene.switch_camera_info( );
			}
		}
  }

  /// <summary>
  /// A checked toggle shows the "on" sprite and hides the "off" sprite, and an unchecked toggle
  /// does the reverse. Nothing changes unless both sprites are assigned.
  /// </summary>
  public void on_change_cam() {
    if( null != _tg_cam ) {
			if( _tg_cam.value ) {
				if( null != _spr_cam_off && null != _spr_cam_on ) {
					_spr_cam_on.enabled = true;
					_spr_cam_off.enabled = false;
				}
			}
			else {
				if( null != _spr_cam_off && null != _spr_cam_on ) {
					_spr_cam_on.enabled = false;
					_spr_cam_off.enabled = true;
				}
			}
		}
  }

  /// <summary>
  /// Any positive stored PLAY_SPEED_2X value turns double speed on, and 0 or a missing key turns it
  /// off. The toggle, mgr_gui and timeScale are synced to that state. During the first quest
  /// (active quest info_id equals _first_seq_quest) the speed toggle is hidden, but the saved speed
  /// has already been applied.
  /// </summary>
  private void apply_save_info() {
    int iSpeed2x =  PlayerPrefs.GetInt( "PLAY_SPEED_2X", 0 );
    if (iSpeed2x > 0) {
      _b_2x = true;
      if( null != _tg_fast_battle ) {
        _tg_fast_battle.value = true;
      }
    }
    else {
      _b_2x = false;
      if( null != _tg_fast_battle ) {
        _tg_fast_battle.value = false;
      }
    }
    mgr_gui.singleton._b_2x = _b_2x;

    if( _b_2x ) {
		  Time.timeScale = mgr_gui.singleton._val_2x;
    }
    else {
      Time.timeScale = 1f;
    }

    // 첫번째 퀘스트 시에는 2x 버튼 안보이게 함.
    obj_quest curQuest = mgr_quest.singleton.get_active();
    if( null != curQuest ) {
      if( curQuest.get_info_quest().info_id == mgr_quest.singleton._first_seq_quest ) {
        if( null != _tg_fast_battle ) {
          _tg_fast_battle.gameObject.SetActive( false );
        }
      }
    }

		if( _ef_2x_skill != null ) {
			_ef_2x_skill.SetActive( _b_2x );
		}
  }

  /// <summary>
  /// Starts from the box's current local position, so a request made mid-tween continues from where
  /// the box is instead of jumping back.
  /// </summary>
  public void request_chat_box( ) {
    if( null == _tw_pos_chat_box ) {
      return;
    }

    _lock_chat = true;
    _tw_pos_chat_box.method = UITweener.Method.BounceIn;
		_tw_pos_chat_box.from = _tw_pos_chat_box.transform.localPosition;
    _tw_pos_chat_box.to = _v_cbox_to;
    _tw_pos_chat_box.ResetToBeginning( );
    _tw_pos_chat_box.enabled = true;
  }

  /// <summary>
  /// Same as request_chat_box, but sends the box back to the hidden position captured in Start.
  /// </summary>
  public void disappear_chat_box( ) {
    if( null == _tw_pos_chat_box ) {
      return;
    }

    _lock_chat = true;
    _tw_pos_chat_box.method = UITweener.Method.BounceIn;
		_tw_pos_chat_box.from = _tw_pos_chat_box.transform.localPosition;
    _tw_pos_chat_box.to = _v_cbox_from;
    _tw_pos_chat_box.ResetToBeginning( );
    _tw_pos_chat_box.enabled = true;
  }

	public void finish_chat_box_tween() {
    _lock_chat = false;
    if( null != _tg_chat ) {
    }
	}
	#region Main_Process
	/// <summary>
	/// If either tween is missing, the panel finishes at once. Otherwise it fades from 1 to 0 and
	/// moves from _v_to back to _v_from, calling finish on completion. Both positions come from
	/// start_panel.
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
  /// Saved settings are applied before the tween checks, so the stored speed takes effect even when
  /// a missing tween makes the panel finish immediately.
  /// </summary>
  public override void start_panel( ) {
    int iDepth = 10;
    mgr_gui.adjust_depth( base.gameObject, iDepth );

    if( null != mgr_gui.singleton ) {
      mgr_gui.singleton._pl_hud_bottom_left = this;
    }

    apply_save_info( );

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
		// Captures the tween's endpoints so that end_panel can play the same movement in reverse.
		_v_from = m_tw_end_pos.from;
		_v_to = m_tw_end_pos.to;
    m_tw_end_pos.ResetToBeginning( );
    m_tw_end_pos.enabled = true;
  }

	public override void start( ) {
		base.start( );
	}

  public override void request_finish( ) {
    // Sets timeScale back to 1, so leaving the panel does not keep the game at double speed or
    // paused.
    Time.timeScale = 1f;
    if( null != mgr_gui.singleton ) {
      mgr_gui.singleton._pl_hud_bottom_left = null;
    }

    base.request_finish( );
  }

  /// <summary>
  /// Invokes the _query callback, when one is set, before the base class finishes the panel.
  /// </summary>
  public override void finish( ) {
    if( null != mgr_gui.singleton ) {
    }

    if( null != _query ) {
      _query.Invoke( );
    }

    base.finish( );
  }
	#endregion Main_Process
}
