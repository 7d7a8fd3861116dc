/*
 * Shows one conversation step at a time from a dgs_checker: a title, explanation text revealed
 * word by word, an optional voice clip, an optional centered image panel, and portrait panels for
 * the speaker and hearer. set_dgs_checker must be called before start_panel, because start_panel
 * closes the panel when no checker is set; set_dgs_checker then builds the first step.
 * set_dgs_condi moves to later steps, keeping the portraits and image that still match and closing
 * the rest. Update reveals the words, then runs a hold timer that waits for the clip to stop
 * before calling the current condition's callback, the same call on_ok makes. start_panel saves
 * the fog, 3D UI camera and input-lock state, and request_finish and finish restore them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ui_panel_qt_dialog : ui_panel_base {

    public UILabel _lbl_title;
    public UILabel _lbl_name;
    public UILabel _lbl_price;
    public UILabel _lbl_explain;
    public UILabel _lbl_expire_time;
    public UILabel _lbl_structure;

    public bool _b_create = false;
    public obj_control _control;
    bool _b_owner = false;
    public dgs_checker _dgs_checker;
    /// <summary>
    /// Invoked from finish after the background is destroyed and before the checker's object is
    /// destroyed.
    /// </summary>
    public query_empty _query;
    /// <summary>
    /// Created in start_panel and destroyed in finish.
    /// </summary>
    public GameObject _bg_layer;
    /// <summary>
    /// The only image panel this dialog tracks; set_dgs_condi keeps it, replaces it or closes it as
    /// the condition changes.
    /// </summary>
    public ui_panel_qt_image _pl_qt_image;

    public List<GameObject> _lst_ui_first = new List<GameObject>();
    public List<GameObject> _lst_ui_sel   = new List<GameObject>();
    public List<GameObject> _lst_ui_compl   = new List<GameObject>();

    /// <summary>
    /// Portraits currently on screen. set_dgs_condi keeps those that match the new speaker or
    /// hearer, and request_finish closes all of them.
    /// </summary>
    public List<ui_panel_portrait> _lst_portrait = new List<ui_panel_portrait>();
    /// <summary>
    /// Scratch list, so portraits are removed from _lst_portrait after the loop over it ends rather
    /// than during it.
    /// </summary>
    public List<ui_panel_portrait> _lst_remove   = new List<ui_panel_portrait>();


    /// <summary>
    /// Unscaled seconds since the last word was added.
    /// </summary>
    public float _t_cur;
    public bool _b_view_text = false;
    /// <summary>
    /// Seconds between words. The timer resets to 0 after each word, and at most one word is added
    /// per frame, so 20 words take a little over 2 seconds.
    /// </summary>
    public float _t_text_inter = 0.1f;
    /// <summary>
    /// Words of the current text split on single spaces; joining them back with single spaces gives
    /// the original string exactly, including runs of spaces.
    /// </summary>
    public string[] _str_split;
    /// <summary>
    /// Index of the next word to append; it equals _str_split.Length once the whole text is shown.
    /// </summary>
    public int _idx_text = 0;
    public string _str_text = string.Empty;

    /// <summary>
    /// State of the 3D UI camera before opening, restored in finish.
    /// </summary>
    bool _save_3d_cam = false;

    bool _b_fog;
    bool _b_save_lock;

    /// <summary>
    /// Set by request_auto_next once the whole text is visible; Update then counts toward
    /// _t_hold_auto.
    /// </summary>
    bool _b_auto_next = false;
    float _t_cur_auto;
    /// <summary>
    /// Hold after the text when the step has no clip.
    /// </summary>
    public float _t_hold_no_sound = 3.0f;
    /// <summary>
    /// Hold when there is a clip; Update counts it only after the clip stops playing, so it runs
    /// after the audio ends.
    /// </summary>
    public float _t_hold_with_sound = 1.0f;
    float _t_hold_auto = 5.0f;
    public bool _b_op_auto_next = false;

    /// <summary>
    /// Voice clip of the current step; it is stopped before each new step and in request_finish.
    /// </summary>
    AudioClip _audio_clip = null;
	// Use this for initialization
	void Awake () {


	}
	
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {

        // Unscaled time is used so the reveal and the hold still run when the time scale is 0.
        if (false == _b_view_text)
        {
            if (_b_auto_next)
            {
                // While the clip plays the hold timer is frozen, so the hold starts from the end
                // of playback.
                if (null != _audio_clip && mgr_sound.singleton.is_playing_sfx(_audio_clip))
                {
                    return;
                }
                _t_cur_auto += Time.unscaledDeltaTime;
                if (_t_cur_auto > _t_hold_auto)
                {
                    // excute_auto_next already clears both values; the next two lines set them
                    // again.
                    excute_auto_next();
                    _b_auto_next = false;
                    _t_cur_auto = 0.0f;
                }
            }

            return;
        }
        _t_cur += Time.unscaledDeltaTime;
        if (_t_cur > _t_text_inter)
        {
            _t_cur = 0.0f;
            // All words have been shown, so reveal stops and the hold timer starts.
            if (_idx_text >= _str_split.Length)
            {
                _b_view_text = false;

                request_auto_next();
                return;
            }
            string s = _str_split[_idx_text];
            // The first word gets no leading space, so the label rebuilds the text without a
            // leading blank.
            if (0 == _idx_text)
                _lbl_explain.text += s;
            else
                _lbl_explain.text += " "+s;

            _idx_text++;
        }
	}


    /// <summary>
    /// Closes the whole dialog without running the condition's callback; m_lock_button, inherited
    /// from the base panel, blocks input.
    /// </summary>
    void on_ignore()
    {
        if (m_lock_button)
            return;

        Debug.Log(string.Format("on_ignore"));

        request_finish();
    }

    /// <summary>
    /// A first press finishes the word reveal at once. A press after the text is complete stops the
    /// clip, cancels the hold timer and runs the current condition's callback.
    /// </summary>
    void on_ok()
    {
        if (m_lock_button)
            return;

        if (_idx_text < _str_split.Length)
        {
            _b_view_text = false;
            for (int i = _idx_text; i < _str_split.Length; ++i)
            {
                string s = _str_split[i];
                // The space rule matches Update, so the completed text is the same whether it was
                // typed out or skipped.
                if (0 == i)
                    _lbl_explain.text += s;
                else
                    _lbl_explain.text += " " + s;
            }
            _idx_text = _str_split.Length;
            _b_view_text = false;

            // The hold timer still starts, so the step advances on its own if the player does not
            // press again.
            request_auto_next();
            return;
        }
        if (null != _audio_clip)
        {
            mgr_sound.singleton.stop_sfx(_audio_clip);
        }
        _b_auto_next = false;
        _t_cur_auto = 0.0f;

        // The current condition's callback decides what happens next; nothing runs when the
        // checker has no current condition.
        dgs_condi condi = _dgs_checker.get_current();
        if (null != condi)
        {
            condi.excute_callback();
        }
    }

    /// <summary>
    /// Picks the hold length: _t_hold_with_sound (1 s by default, counted after the clip ends) when
    /// a clip is set, otherwise _t_hold_no_sound (3 s).
    /// </summary>
    public void request_auto_next()
    {
        if (null != _audio_clip)
            _t_hold_auto = _t_hold_with_sound;
        else
            _t_hold_auto = _t_hold_no_sound;

        _b_auto_next = true;
        _t_cur_auto = 0.0f;
        _b_view_text = false;
    }

    /// <summary>
    /// Same as the second phase of on_ok, except the clip is not stopped, because Update only gets
    /// here once the clip has finished.
    /// </summary>
    public void excute_auto_next()
    {
        _b_auto_next = false;
        _t_cur_auto = 0.0f;

        dgs_condi condi = _dgs_checker.get_current();
        if (null != condi)
        {
            condi.excute_callback();
        }
    }

    /// <summary>
    /// Returns the first tracked portrait that is_same accepts for these values, or null when there
    /// is none.
    /// </summary>
    public ui_panel_portrait is_same_potrait(dgs_condi p_condi, int p_avatar_id, e_dgs_inter p_inter, bool p_slot, e_friendship p_friend)
    {
        foreach (ui_panel_portrait p in _lst_portrait)
        {
            if (p.is_same(p_condi, p_avatar_id, p_inter, p_slot, p_friend))
            {
                return p;
            }
        }
        return null;
    }

    /// <summary>
    /// Builds the first step from scratch: it creates the image and portrait panels without
    /// checking for existing ones, as set_dgs_condi does.
    /// </summary>
    public void set_dgs_checker(dgs_checker p_checker)
    {
        if (null != _audio_clip)
        {
            mgr_sound.singleton.stop_sfx(_audio_clip);
        }
        _dgs_checker = p_checker;

        if (null != _lbl_title)
        {
            _lbl_title.text = string.Format(_dgs_checker.get_title());
        }

        dgs_condi condi = _dgs_checker.get_current();
        if (null == condi)
            return;

        if (null != _lbl_name)
        { }

        if (null != _lbl_explain)
        {
            // _conversation is the default text id. When random scripts are on and the list is not
            // empty, one entry is picked uniformly; for 3 entries, Range(0, 3) returns 0, 1 or 2.
            int id_dgs_string = condi._conversation;
            if (condi._b_rnd_script && 0 < condi._lst_rnd_script.Count)
            {
                int rnd = UnityEngine.Random.Range(0, condi._lst_rnd_script.Count);
                id_dgs_string = condi._lst_rnd_script[rnd];
            }
                
            // When no string entry is found, the label, the word list and the clip are left as
            // they were.
            data_dgs_string d_text = table_dgs_string.singleton.find_info(id_dgs_string);
            if (null != d_text)
            {
                _lbl_explain.text = string.Empty;
                _str_text = condi.get_complete_text(d_text);

                _str_split = _str_text.Split(' ');

                if (d_text._sound > 0)
                {
                    // A clip is loaded and played only when the entry's sound id is positive.
                    _audio_clip = mgr_sound.singleton.load_audio_clip(d_text._sound);
                    mgr_sound.singleton.play_sfx(_audio_clip);
                }
            }
        }

        if (condi._b_image)
        {
            // An image panel is made only when the image name is set and both resource ids are
            // positive.
            if (false == string.IsNullOrEmpty(condi._image_name) && 0 < condi._ui_res_image && 0 < condi._ui_res_image_atl)
            {
                GameObject c_image = mgr_gui.singleton.create_ui(condi._ui_res_image, e_ui_anchor._e_center);
                if (null != c_image)
                {
                    _pl_qt_image = c_image.GetComponent<ui_panel_qt_image>();
                    if (null != _pl_qt_image)
                    {
                        _pl_qt_image.set_info(condi);
                        _pl_qt_image.start_panel();
                    }
                }
            }
        }

        // Slot-based speakers accept id 0 (greater than -1); other speakers need an id above 0.
        bool b_create_speaker = false;
        if (condi._b_slot_speaker)
        {
            if(condi._speaker > -1)
                b_create_speaker = true;
        }
        else
        {
            if (condi._speaker > 0)
                b_create_speaker = true;
        }
        if (b_create_speaker)
        {
            if (0 < condi._ui_res)
            {
                GameObject ui_speaker = null;

                // Any e_dgs_inter value other than the three portrait positions keeps the centered
                // anchor.
                e_ui_anchor anchor = e_ui_anchor._e_center;
                if (condi._inter_speaker == e_dgs_inter._portrait_center)
                    anchor = e_ui_anchor._e_center;
                else if (condi._inter_speaker == e_dgs_inter._portrait_left)
                    anchor = e_ui_anchor._e_left;
                else if (condi._inter_speaker == e_dgs_inter._portrait_right)
                    anchor = e_ui_anchor._e_right;

                ui_speaker = mgr_gui.singleton.create_ui(condi._ui_res, anchor);

                ui_panel_portrait p = ui_speaker.GetComponent<ui_panel_portrait>();
                if (null != p)
                {
                    this._lst_portrait.Add(p);
                    // true marks this portrait as the speaker; the hearer below passes false.
                    p.set_info(condi, true);
                    p.start_panel();
                }
            }
        }

        // The hearer uses the same id rule and the same _ui_res prefab as the speaker.
        b_create_speaker = false;
        if (condi._b_slot_hearer)
        {
            if (condi._hearer > -1)
                b_create_speaker = true;
        }
        else
        {
            if (condi._hearer > 0)
                b_create_speaker = true;
        }
        if (b_create_speaker)
        {
            if (0 < condi._ui_res)
            {
                GameObject ui_speaker = null;

                e_ui_anchor anchor = e_ui_anchor._e_center;
                if (condi._inter_hearer == e_dgs_inter._portrait_center)
                    anchor = e_ui_anchor._e_center;
                else if (condi._inter_hearer == e_dgs_inter._portrait_left)
                    anchor = e_ui_anchor._e_left;
                else if (condi._inter_hearer == e_dgs_inter._portrait_right)
                    anchor = e_ui_anchor._e_right;

                ui_speaker = mgr_gui.singleton.create_ui(condi._ui_res, anchor);

                ui_panel_portrait p = ui_speaker.GetComponent<ui_panel_portrait>();
                if (null != p)
                {
                    this._lst_portrait.Add(p);
                    p.set_info(condi, false);
                    p.start_panel();
                }
            }
        }

        // Resets the reveal so Update types the new text from its first word.
        _t_cur = 0.0f;
        _idx_text = 0;
        _b_view_text = true;
    }

    public void set_dgs_condi(dgs_condi p_condi)
    {
        if (null != _audio_clip)
        {
            mgr_sound.singleton.stop_sfx(_audio_clip);
        }

        // The checker is updated even for a null condition. In that case the method returns with
        // the clip stopped and the panels left as they are.
        _dgs_checker.set_current(p_condi);
        if (null == p_condi)
            return;

        _lst_remove.Clear();
        // A portrait stays if it matches either the new speaker or the new hearer; every other
        // portrait is closed.
        foreach (ui_panel_portrait p in _lst_portrait)
        {
            if (p.is_same(p_condi, p_condi._speaker, p_condi._inter_speaker, p_condi._b_slot_speaker, p_condi._e_friendship_speaker))
            {
                continue;
            }
            if (p.is_same(p_condi, p_condi._hearer, p_condi._inter_hearer, p_condi._b_slot_hearer, p_condi._e_friendship_hearer))
            {
                continue;
            }
            _lst_remove.Add(p);
        }

        foreach (ui_panel_portrait p in _lst_remove)
        {
            _lst_portrait.Remove(p);
            p.request_finish();
        }

        _lst_remove.Clear();

        if (null != _lbl_explain)
        {
            int id_dgs_string = p_condi._conversation;
            if (p_condi._b_rnd_script && 0 < p_condi._lst_rnd_script.Count)
            {
                int rnd = UnityEngine.Random.Range(0, p_condi._lst_rnd_script.Count);
                id_dgs_string = p_condi._lst_rnd_script[rnd];
            }

            data_dgs_string d_text = table_dgs_string.singleton.find_info(id_dgs_string);
            if (null != d_text)
            {
                _lbl_explain.text = string.Empty;
                _str_text = p_condi.get_complete_text(d_text);

                _str_split = _str_text.Split(' ');
                

                if (d_text._sound > 0)
                {
                    _audio_clip = mgr_sound.singleton.load_audio_clip(d_text._sound);
                    mgr_sound.singleton.play_sfx(_audio_clip);
                }
                else
                {
                    // With no clip, request_auto_next picks the no-sound hold, and Update does not
                    // wait on the clip left over from the previous step.
                    _audio_clip = null;
                }
            }
        }

        if (p_condi._b_image)
        {
            if (false == string.IsNullOrEmpty(p_condi._image_name) && 0 < p_condi._ui_res_image && 0 < p_condi._ui_res_image_atl)
            {
                // The current image is kept when is_same finds the same image name, resource id
                // and atlas id; otherwise it is closed and a new one is created.
                bool b_create = true;
                if (null != _pl_qt_image)
                {
                    if (_pl_qt_image.is_same(p_condi))
                    {
                        b_create = false;
                    }
                }
                
                if (b_create)
                {
                    if (null != _pl_qt_image)
                    {
                        _pl_qt_image.request_finish();
                    }
                    GameObject c_image = mgr_gui.singleton.create_ui(p_condi._ui_res_image, e_ui_anchor._e_center);
                    if (null != c_image)
                    {
                        _pl_qt_image = c_image.GetComponent<ui_panel_qt_image>();
                        if (null != _pl_qt_image)
                        {
                            _pl_qt_image.set_info(p_condi);
                            _pl_qt_image.start_panel();
                        }
                    }
                }
            }
        }
        else
        {
            // Conditions without an image close the current one and clear the reference.
            if (null != _pl_qt_image)
            {
                _pl_qt_image.request_finish();
                _pl_qt_image = null;
            }
        }

        bool b_create_speaker = false;
        if (p_condi._b_slot_speaker)
        {
            if (p_condi._speaker > -1)
                b_create_speaker = true;
        }
        else
        {
            if (p_condi._speaker > 0)
                b_create_speaker = true;
        }
        if (b_create_speaker)
        {
            if (0 < p_condi._ui_res)
            {
                bool b_change = true;
                ui_panel_portrait p = null;

                // A portrait that already matches only switches to the speaker role through
                // change_speeker(true); a new portrait is made only when none matches.
                p = is_same_potrait(p_condi, p_condi._speaker, p_condi._inter_speaker, p_condi._b_slot_speaker, p_condi._e_friendship_speaker);
                if (null != p)
                {
                    p.change_speeker(true);
                    b_change = false;
                }

                if (b_change)
                {
                    GameObject ui_speaker = null;

                    e_ui_anchor anchor = e_ui_anchor._e_center;
                    if (p_condi._inter_speaker == e_dgs_inter._portrait_center)
                        anchor = e_ui_anchor._e_center;
                    else if (p_condi._inter_speaker == e_dgs_inter._portrait_left)
                        anchor = e_ui_anchor._e_left;
                    else if (p_condi._inter_speaker == e_dgs_inter._portrait_right)
                        anchor = e_ui_anchor._e_right;

                    ui_speaker = mgr_gui.singleton.create_ui(p_condi._ui_res, anchor);

                    ui_panel_portrait pnl = ui_speaker.GetComponent<ui_panel_portrait>();
                    if (null != pnl)
                    {
                        this._lst_portrait.Add(pnl);
                        pnl.set_info(p_condi, true);
                        pnl.start_panel();
                    }
                }
            }
        }

        b_create_speaker = false;
        if (p_condi._b_slot_hearer)
        {
            if (p_condi._hearer > -1)
                b_create_speaker = true;
        }
        else
        {
            if (p_condi._hearer > 0)
                b_create_speaker = true;
        }
        if (b_create_speaker)
        {
            if (0 < p_condi._ui_res)
            {
                bool b_change = true;
                ui_panel_portrait p = null;

                p = is_same_potrait(p_condi, p_condi._hearer, p_condi._inter_hearer, p_condi._b_slot_hearer, p_condi._e_friendship_hearer);
                if (null != p)
                {
                    // An existing matching portrait switches to the hearer role instead of being
                    // created again.
                    p.change_speeker(false);
                    b_change = false;
                }

                if (b_change)
                {
                    GameObject ui_speaker = null;

                    e_ui_anchor anchor = e_ui_anchor._e_center;
                    if (p_condi._inter_hearer == e_dgs_inter._portrait_center)
                        anchor = e_ui_anchor._e_center;
                    else if (p_condi._inter_hearer == e_dgs_inter._portrait_left)
                        anchor = e_ui_anchor._e_left;
                    else if (p_condi._inter_hearer == e_dgs_inter._portrait_right)
                        anchor = e_ui_anchor._e_right;

                    ui_speaker = mgr_gui.singleton.create_ui(p_condi._ui_res, anchor);

                    ui_panel_portrait pnl = ui_speaker.GetComponent<ui_panel_portrait>();
                    if (null != pnl)
                    {
                        this._lst_portrait.Add(pnl);
                        pnl.set_info(p_condi, false);
                        pnl.start_panel();
                    }
                }
            }
        }

        // Starts the reveal of the new text from its first word.
        _t_cur = 0.0f;
        _idx_text = 0;
        _b_view_text = true;
    }

    public override bool on_back()
    {
        return true;
    }

    public override string type()
    {
        return type_name();
    }
    /// <summary>
    /// Type identifier string returned by type().
    /// </summary>
    public static string type_name()
    {
        return "ui_panel_qt_dialog";
    }
    /// <summary>
    /// Fades out and moves the panel back from _v_to to _v_from, the positions saved in
    /// start_panel. finish is called when the position tween ends, or at once if either tween is
    /// missing.
    /// </summary>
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

        m_tw_end_alpha.from = 1;
        m_tw_end_alpha.to = 0;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;

        m_tw_end_pos.method = _tw_e_method;
        m_tw_end_pos.eventReceiver = this.gameObject;
        m_tw_end_pos.callWhenFinished = "finish";
        m_tw_end_pos.from = _v_to;
        m_tw_end_pos.to = _v_from;
        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;
    }
    public override void start_panel()
    {
        // Fog is turned off while the dialog is open; finish restores the saved value.
        _b_fog = RenderSettings.fog;
        RenderSettings.fog = false;

        // Without a checker there is nothing to show, so the panel closes at once.
        if (null == _dgs_checker)
        {
            finish();
            return;
        }

        // The dialog sits at depth 180 and its background at 165, with the image panel at 170
        // between them.
        int depth = 180;
        mgr_gui.adjust_depth(gameObject, depth);
        _bg_layer = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_bg", e_ui_anchor._e_center);
        _bg_layer.layer = this.gameObject.layer;
        mgr_gui.adjust_depth(_bg_layer.gameObject, depth-15);

        if (null != mgr_gui.singleton._ui_3d_cam)
        {
            _save_3d_cam = mgr_gui.singleton._ui_3d_cam.enabled;
        }
        // The 3D UI camera and the main effect camera are turned off, the dialog light uses the
        // dialog layer mask, and input is locked. request_finish restores the lock and finish
        // restores the rest.
        mgr_gui.singleton.set_ui_3d_cam(false);

        mgr_input.singleton.set_active_dialog_light(true, mgr_input.singleton.get_layer_mask_dialog());
        mgr_input.singleton.set_main_eff_cam(false);

        this._b_save_lock = mgr_input.singleton.is_lock();
        mgr_input.singleton.set_lock_control(true);

        foreach (GameObject p in _lst_ui_compl)
        {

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

        // Opening reuses the end tweens: alpha goes 0 to 1 and position runs along its configured
        // range, which is saved for end_panel, then start is called.
        m_tw_end_alpha.from = 0;
        m_tw_end_alpha.to = 1;
        m_tw_end_alpha.ResetToBeginning();
        m_tw_end_alpha.enabled = true;

        m_tw_end_pos.method = _tw_s_method;
        m_tw_end_pos.eventReceiver = this.gameObject;
        m_tw_end_pos.callWhenFinished = "start";
        _v_from = m_tw_end_pos.from;
        _v_to = m_tw_end_pos.to;
        m_tw_end_pos.ResetToBeginning();
        m_tw_end_pos.enabled = true;
    }

    public override void start()
    {
        base.start();
    }
    public override void request_finish()
    {
        // Closes every portrait and the image panel, gives back the saved input lock and stops the
        // clip before base closing runs.
        foreach (ui_panel_portrait p in _lst_portrait)
        {
            p.request_finish();
        }
        _lst_portrait.Clear();

        if (null != _pl_qt_image)
        {
            _pl_qt_image.request_finish();
            _pl_qt_image = null;
        }

        mgr_input.singleton.set_lock_control(this._b_save_lock);

        if (null != _audio_clip)
        {
            mgr_sound.singleton.stop_sfx(_audio_clip);
        }
        base.request_finish();
    }
    public override void finish()
    {
        // Restores the fog saved in start_panel.
        RenderSettings.fog = this._b_fog;

        if (null != _bg_layer)
        {
            GameObject.DestroyObject(_bg_layer);
            _bg_layer = null;
        }

        if (null != mgr_gui.singleton)
        {
            mgr_gui.singleton.enable_collider_bg(false);
        }

        if (null != _query)
            _query();

        // The checker's game object is destroyed with the dialog, after _query has run.
        if (null != _dgs_checker)
        {
            GameObject.DestroyObject(_dgs_checker.gameObject);
        }

        // Switches the dialog light back to the base layer mask and restores both cameras.
        mgr_input.singleton.set_active_dialog_light(true, mgr_input.singleton.get_layer_mask_base());
        mgr_gui.singleton.set_ui_3d_cam(_save_3d_cam);
        mgr_input.singleton.set_main_eff_cam(true);

        base.finish();
    }
}
