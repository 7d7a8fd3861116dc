/*
 * Runs the patch-check screen. start_panel applies the saved graphic, sound and alarm options,
 * sets the panel depth, and may play the certify music. It works out the cache-clearing flags from
 * PlayerPrefs and then calls start. start asks for the service info and quits the application if
 * that load returns false; otherwise it sets _b_check. Update polls _b_check each frame until the
 * manager reports the service status, then calls request_finish. finish opens the table-loading
 * panel. A separate chain fetches a checker through mgr_dgs and drives a story panel with
 * condition callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ui_panel_check_patch : ui_panel_base
{
    //------------------------------------------------------------------------------------
    public e_progress_patch _progress = e_progress_patch._e_skip;
    public UILabel          m_lbl_explain = null;

    public GameObject _pb_processor = null;
    public UILabel _lbl_progress = null;
    public String m_str_progress = string.Empty;

    public UILabel _lbl_tip = null;
    public string m_str_tip = string.Empty;

    public UISlider _sl_bar = null;

    public bool _b_check = false;
    public bool _b_load_patch = false;
    public bool _b_complete = false;

    public string _url_info = string.Empty;
    public List<patch_info> _lst_patch_info = new List<patch_info>();

    public float _f_progress = 0.0f;
    public float _hold_time = 5.0f;
    public float _cur_time = 5.0f;

    public bool _clean_cache = false;
    public bool _clean_cache_once = false;
    public int _ver_clean_cache = 1;
    /// <summary>
    /// Set only in start_panel: it is the saved PlayerPrefs value, 0 after a cache-version change,
    /// or 1 when _clean_cache_once is off.
    /// </summary>
    int _sav_clean_cache = 0;

    public bool _show_terms = false;

    private util_dm_url _dm_url = new util_dm_url();

    public string get_word(int p_idx)
    {
        // Guards against an empty list or an index past its end; with three entries, index 3
        // returns an empty string.
        if (0 == _lst_patch_word.Count || _lst_patch_word.Count <= p_idx)
        {
            return string.Empty;
        }

        return table_string.singleton.get_string_by_key(_lst_patch_word[p_idx]);
    }

    public void on_load_table()
    {
        mgr_loader.singleton.load_table_base();

        GameObject obj = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_load_table", e_ui_anchor._e_center);
        // The created object may be null or lack the panel component; in either case no panel is
        // started.
        if (null != obj)
        {
            ui_panel_load_table _panel = obj.GetComponent<ui_panel_load_table>();
            if (null != _panel)
            {
                _panel.start_panel();
            }
        }
    }

    public void on_enter_game()
    {
        Debug.Log("------------------------show_title 0");

        GameObject obj = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_enter_game", e_ui_anchor._e_bottom);
        if (null != obj)
        {
            obj.SetActive(true);
            ui_panel_enter_game _panel = obj.GetComponent<ui_panel_enter_game>();
            if (null != _panel)
            {
                _panel.start_panel();
            }
        }
    }

    public List<string> _lst_asset = new List<string>();
    public List<string> _lst_remove = new List<string>();
    private List<string> _lst_temp_asset = new List<string>();

    public List<int> _lst_patch_word = new List<int>();

    public bool _b_bgm = true;

    private bool _b_init = false;
    private int _total_cnt = 0;
    public bool _b_test_story = false;
    public bool _b_patch_word = false;
    public bool _b_comp_patch = false;

    public ui_panel_story _pl_story = null;
    public bool _finish_pl_story = false;
    public dgs_checker _pf_dgs_chk = null;
    //------------------------------------------------------------------------------------
    private void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
        // The check finishes once the service status has arrived.
        if (_b_check && mgr_gui.singleton._b_service_status_from_server)
        {
            // The flag is cleared before request_finish so the hand-off runs once per start rather
            // than on every later frame.
            _b_check = false;
            request_finish();
        }
    }

    public void fail_get_url()
    {
        Application.Quit();
    }

    public override void end_panel()
    {
        finish();
    }

    public override void start_panel()
    {
        if (null != mgr_gui.singleton)
        {
            mgr_gui.singleton.update_opt_graphic();
            mgr_gui.singleton.update_opt_sound();
            mgr_gui.singleton.update_opt_alarm();
        }

        int depth = 170;
        mgr_gui.adjust_depth(gameObject, depth);

        if (_b_bgm && null != mgr_sound.singleton._bgm_certify)
        {
            mgr_sound.singleton.do_music_play(mgr_sound.singleton._bgm_certify, 1f);
        }

        // A pending reset forces the skip state and consumes the reset flag, so it applies only to
        // this start.
        if (mgr_reset._b_rest)
        {
            _progress = e_progress_patch._e_skip;
            mgr_reset._b_rest = false;
        }

        if (null != m_lbl_explain)
        {
            m_lbl_explain.text = table_string.singleton.get_string_by_key(2068);
        }

        // The stored flag is trusted only while the stored version matches _ver_clean_cache. For
        // example, a stored version of 0 against a field value of 1 resets the flag to 0 and
        // writes 1.
        if (_clean_cache_once)
        {
            _sav_clean_cache = PlayerPrefs.GetInt("_CLEAN_CACHE", 0);

            int ver = PlayerPrefs.GetInt("_VER_CLEAN_CACHE", 0);
            if (ver != _ver_clean_cache)
            {
                _sav_clean_cache = 0;
                PlayerPrefs.SetInt("_VER_CLEAN_CACHE", _ver_clean_cache);
            }
        }
        else
        {
            // With the once-mode off, the flag is forced to 1 and both stored keys are reset to 0.
            _sav_clean_cache = 1;
            PlayerPrefs.SetInt("_CLEAN_CACHE", 0);
            PlayerPrefs.SetInt("_VER_CLEAN_CACHE", 0);
        }
        start();
    }

    public override void start()
    {
        base.start();

        // The service info is loaded first; Update hands off to table loading once its status has
        // arrived. Without a service-info address the game cannot go on.
        mgr_gui.singleton._b_service_status_from_server = false;
        if (false == FenteRio.service_info.singleton.load(null))
        {
            fail_get_url();
            return;
        }
        _b_check = true;
    }

    public override void request_finish()
    {
        base.request_finish();
    }

    public override void finish()
    {
        // The table-loading panel is opened before the base class finishes this panel.
        on_load_table();
        base.finish();
    }

    public void request_pl_story()
    {
        // Without a checker prefab the story chain never starts.
        if (null == _pf_dgs_chk)
        {
            return;
        }

        mgr_dgs.singleton.request_dgs(_pf_dgs_chk, query_dgs_load);
    }

    void query_dgs_load(dgs_checker p_checker)
    {
        // A null checker means no story can be shown, so the chain goes straight to
        // finish_pl_story.
        if (null == p_checker)
        {
            finish_pl_story();
            return;
        }

        _pl_story = mgr_gui.singleton.request_pl_story();
        if (null != _pl_story)
        {
            // The checker reports conditions to dgs_query, and the story panel reports its end to
            // finish_pl_story.
            p_checker._query = dgs_query;
            _pl_story.set_dgs_checker(p_checker);

            _pl_story._query = finish_pl_story;
            _pl_story.start_panel();
        }
        else
        {
            finish_pl_story();
        }
    }

    void dgs_query(dgs_condi p_condi)
    {
        // A character condition passes only its first child condition to the story panel. An end
        // condition asks the panel to finish, and any other type is ignored.
        if (e_dgs_type._char == p_condi._type)
        {
            dgs_condi _condi = p_condi._lst_condi[0];
            _pl_story.set_dgs_condi(_condi);
        }
        else if (e_dgs_type._end == p_condi._type)
        {
            _pl_story.request_finish();
        }
    }

    void finish_pl_story()
    {
        // Unless _finish_pl_story is true, each finished story triggers another request, so the
        // chain repeats.
        if (_finish_pl_story)
        {
            return;
        }

        request_pl_story();
    }
}
