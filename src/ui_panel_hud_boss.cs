/*
 * A boss health panel: it shows the boss's name, grade stars and an animated HP bar, and closes
 * itself when the boss dies. When the HP slider tween finishes, it calls `check_hp`, which calls
 * `request_finish` on death. That stops the music and hides the HUD. The back action pauses time
 * and opens a yes/no quit dialog. Its callbacks either end the game (stamina cost, then main menu)
 * or restore the time scale.
 */
using UnityEngine;
using System;

public class ui_panel_hud_boss : ui_panel_base {
    public query_empty _query;

	/// <summary>
	/// Set by `set_info` and read by `reset`, `set_hp` and `check_hp`.
	/// </summary>
	private obj_container _boss;

    public UIProgressBar _pb_hp;
    public TweenUISlider _tw_slider;
    public TweenUISpriteFill _tw_sprfill;
    public UISprite _spr_fill;
    public UILabel _lbl_name;
    public UILabel _lbl_hp;

    public UISprite _spr_star;
    public GameObject _root_grade;
    public UISprite _spr_job;

    public AsyncOperation _async_op = null;

	// Use this for initialization
	void Awake() {
	}
	
	void Start() {
	}
	
	// Update is called once per frame
	void Update() {
	}
    
    /// <summary>
    /// Runs `set_info` again with the stored boss.
    /// </summary>
    public void reset()
    { set_info(_boss); }

    /// <summary>
    /// Stores the boss, then sets the HP bar from its current ratio, the name label and one star
    /// clone per grade.
    /// </summary>
    public void set_info(obj_container p_boss)
    {
        _boss = p_boss;

        set_hp(_boss, _boss.get_hp_ratio());
        if (null != _lbl_name)
        {
            _lbl_name.text = _boss.get_avatar_name();
           
        }
        storage_char s_char = p_boss._char;
        string path = s_char.get_data().get_class_icon();
        Transform tr_grade = _spr_star.gameObject.transform;
        GameObject del_grade = null;
        float w = 0;
        if (null != _spr_star)
        {
            // Stars are spaced at 80% of the template width; for example, width 40 gives a 32
            // step, so grade 3 puts clones at offsets 0, 32 and 64 from the template's x.
            w = _spr_star.width * 0.8f;
        }
        for (int i = 0; i < p_boss._char.get_grade(); i++)
        {
            if (null != _root_grade && null != _spr_star)
            {
                del_grade = NGUITools.AddChild(_root_grade, _spr_star.gameObject);
            }
            if (null != del_grade)
            {
                del_grade.transform.localPosition = new Vector3(tr_grade.localPosition.x + (i * w), tr_grade.localPosition.y, 0);
            }
        }
       
        
    }

    /// <summary>
    /// Animates the bar and fill from their current values to `p_val`; the label shows `_boss`'s HP
    /// rather than `p_boss`'s.
    /// </summary>
    public void set_hp(obj_container p_boss, float p_val)
    {
        if (null == _pb_hp)
        {
            return;
        }

        if (null != _tw_slider)
        {
            _tw_slider.method = UITweener.Method.BounceIn;
            _tw_slider.from = _pb_hp.value;
            _tw_slider.to = p_val;
            _tw_slider.eventReceiver = gameObject;
            // When the bounce tween ends, `check_hp` decides whether the boss is dead.
            _tw_slider.callWhenFinished = "check_hp";
            _tw_slider.ResetToBeginning();
            _tw_slider.enabled = true;
        }

        if (null != _tw_sprfill && null != _spr_fill)
        {
            _tw_sprfill.method = UITweener.Method.Linear;
            _tw_sprfill.from = _spr_fill.fillAmount;
            _tw_sprfill.to = p_val;
            _tw_sprfill.ResetToBeginning();
            _tw_sprfill.enabled = true;
        }

        if (null != _lbl_hp)
        {
            // The maximum HP is cast to int for display; for example, 350 and 1000.0 show as
            // "350/1000".
            _lbl_hp.text = String.Format("{0}/{1}", _boss.get_hp(), (int)_boss.get_hp_max());
        }
    }

    /// <summary>
    /// Does nothing without a boss; closes the panel once the boss is dead.
    /// </summary>
    public void check_hp()
    {
        if (null == _boss)
        {
            return;
        }

        if (_boss.is_dead())
        {
            request_finish();
        }
    }

    /// <summary>
    /// Opens the quit dialog and returns true.
    /// </summary>
    public override bool on_back()
    {
        on_release_stop();

        return true;
    }

    public void on_release_stop()
    {
        if (null != mgr_input.singleton)
        {
            mgr_input.singleton.set_lock_control(false);
        }

        String msg = table_coding_string.singleton.get_coding_string(ZENVOVIA.e_coding_string.EXIT_BUTTON);
        // The dialog calls `ok_quit_process` or `cancel_quit_process` on this object by name.
        mgr_gui.singleton.show_msg(e_ui_msg_type._e_normal, msg, e_ui_msg._e_yes_no, gameObject, "ok_quit_process", "cancel_quit_process");

        // Pauses the game while the dialog is open; `cancel_quit_process` restores the time scale.
        Time.timeScale = 0f;
    }

    private void delete_char_info()
    {
        int count = mgr_gui.singleton.m_ui_3d_anchor.transform.childCount;
        // Unity's `Destroy` takes effect at the end of the frame, so `childCount` and the indices
        // stay valid through the loop.
        for (int i = 0; i < count; i++)
        {
            Destroy(mgr_gui.singleton.m_ui_3d_anchor.transform.GetChild(i).gameObject);
        }
    }

    public void ok_quit_process()
    {
        delete_char_info();

        if (null != mgr_loader.singleton._db_scene)
        {
            Destroy(mgr_loader.singleton._db_scene.transform.gameObject);
        }
        
        // Quitting costs stamina; the stored value is then synced from the web user info, cast to
        // int.
        FenteRio.web.singleton._user_info.decrease_stamina();
        mgr_storage.singleton.set_stamina((int)FenteRio.web.singleton._user_info._stamina);

        // Ends the game, opens the main menu at depth 15, then closes this panel.
        mgr_ingame.singleton.End_Game();
        int depth = 15;
        mgr_gui.singleton.request_main_menu(depth);
        request_finish();
    }

    public void cancel_quit_process()
    {
        // Restores 2x speed if that mode is on, otherwise normal speed.
        Time.timeScale = mgr_gui.singleton._b_2x ? mgr_gui.singleton._val_2x : 1f;
    }

    public override void end_panel()
    {
        if (null == m_tw_end_alpha)
        {
            finish();
            return;
        }

        if (null == m_tw_end_pos)
        {
            finish();
            return;
        }

        m_tw_end_alpha.from = 1f;
        m_tw_end_alpha.to = 0f;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;

        m_tw_end_pos.method = _tw_e_method;
        m_tw_end_pos.eventReceiver = gameObject;
        m_tw_end_pos.callWhenFinished = "finish";
        // Exit slide: the position tween is played from the saved end point back to the saved
        // start, and it calls `finish` by name.
        m_tw_end_pos.from = _v_to;
        m_tw_end_pos.to = _v_from;
        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;
    }

    public override void start_panel()
    {
        int depth = 10;
        mgr_gui.adjust_depth(gameObject, depth);

        if (null != mgr_gui.singleton)
        {
            // The manager holds this reference until `request_finish` clears it.
            mgr_gui.singleton._pl_hud_boss = this;
        }

        if (null == m_tw_end_alpha)
        {
            finish();
            return;
        }

        if (null == m_tw_end_pos)
        {
            finish();
            return;
        }

        m_tw_end_alpha.from = 0f;
        m_tw_end_alpha.to = 1f;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;

        m_tw_end_pos.method = _tw_s_method;
        m_tw_end_pos.eventReceiver = gameObject;
        m_tw_end_pos.callWhenFinished = "start";

        // Saves the authored tween endpoints for the reversed exit in `end_panel`.
        _v_from = m_tw_end_pos.from;
        _v_to = m_tw_end_pos.to;
        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;
    }

    public override void start()
    {
        base.start();
    }

	/// <summary>
	/// Boss panel closing also stops the music and hides the whole HUD through the GUI manager.
	/// </summary>
	public override void request_finish() {
        if (null != mgr_gui.singleton)
        {
            mgr_gui.singleton._pl_hud_boss = null;
        }

		mgr_sound.singleton.stop_music ();

        mgr_gui.singleton.disappear_hud();
        base.request_finish();
	}

	public override void finish() {
        // Fires the caller's callback once the exit tween or an immediate finish completes.
        if (_query != null)
        {
            _query();
        }

        base.finish();
	}

    /// <summary>
    /// Returns the same string as the static `type_name`.
    /// </summary>
    public override string type()
    {
        return type_name();
    }

    public static string type_name()
    {
        return "ui_panel_hud_boss";
    }


}
