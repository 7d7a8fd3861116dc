/*
 * Loading screen panel. start_panel sets up the background and progress, registers the panel as
 * mgr_gui's load panel, and calls start at once, which runs the completion callback and asks
 * mgr_loader to load the next scene. initialize_before_first_update chooses between two layouts:
 * load_type.first shows m_pb_load and _spr_bg, while load_type.normal shows the second slider, a
 * percentage label and a black background whose sprite may come from the next scene's table entry.
 * set_pb_value sends progress to the slider the layout uses, and set_load_file animates trailing
 * dots. request_finish can be held off while a quest controls the screen; once it goes ahead, it
 * marks the quest's loading control done, fills the bar and unregisters the panel. end_panel fades
 * out, and finish hides the background and turns the main effect camera back on.
 */
using UnityEngine;

public class ui_panel_load : ui_panel_base 
{
    public UILabel m_txt_load    = null;
    public UISlider m_pb_load    = null;
    public int m_loading_point  = 0;
    public int m_limit_loading_point =5;
    public string m_str_tip = string.Empty;

    public UILabel m_lbl_tip = null;

    public float _cur_time = 0.0f;

    public float _hold_time = 5.0f;

    public bool _b_game = false;

    public UISprite _spr_bg;

    public UILabel _label_text_2 = null;
    public UISlider _slider_progress_2 = null;
    public UISprite _sprite_bg_black = null;

    public query_empty _query_compl = null;

    private load_type _load_type = load_type.first;

    public bool _b_ctl_quest = false;
    public bool _b_ctl_continue = false;

	// Use this for initialization
	void Start () 
	{
        m_loading_point = 0;
        if(null != m_txt_load)
        {
            m_txt_load.text = "[ff0000]Loading";
        }
        if (null != m_lbl_tip)
        {
            m_lbl_tip.enabled = false;
        }
    }

    void Update()
    {
        // _cur_time counts up to just past _hold_time, then returns to 0, so it cycles over that
        // span.
        _cur_time += Time.deltaTime;
        if (_hold_time < _cur_time)
        {
            _cur_time = 0.0f;
        }
    }

    /// <summary>
    /// Sets the layout; call it before set_pb_value, which picks its slider from _load_type (first
    /// unless changed here).
    /// </summary>
    public void initialize_before_first_update(load_type p_load_type)
    {
        _load_type = p_load_type;
        switch(_load_type)
        {
            case load_type.first:
                {
                    if(m_pb_load != null)
                    {
                        m_pb_load.gameObject.SetActive(true);
                    }
                    if(null != _spr_bg)
                    {
                        _spr_bg.gameObject.SetActive(true);
                    }
                    if(_slider_progress_2 != null)
                    {
                        _slider_progress_2.gameObject.SetActive(false);

                    }
                    if(null != _sprite_bg_black)
                    {
                        _sprite_bg_black.gameObject.SetActive(false);
                    }

                    if (null != _label_text_2)
                    {
                        _label_text_2.gameObject.SetActive(false);
                    }
                }
                break;
            case load_type.normal:
                {
                    if (m_pb_load != null)
                    {
                        m_pb_load.gameObject.SetActive(false);
                    }
                    if (null != _spr_bg)
                    {
                        _spr_bg.gameObject.SetActive(false);
                    }
                    if (_slider_progress_2 != null)
                    {
                        _slider_progress_2.gameObject.SetActive(true);
                    }
                    if (null != _sprite_bg_black)
                    {
                        _sprite_bg_black.gameObject.SetActive(true);
                    }
                    if (null != _label_text_2)
                    {
                        _label_text_2.gameObject.SetActive(true);
                    }
                }
                break;
        }
    }

    public void set_load_file(string p_name)
    {
        // Without the label nothing advances, including the dot count.
        if(null == m_txt_load)
        {
            return;
        }

        // With the default limit of 5, the text grows to six dots, and the seventh call resets it
        // to "Loading" and adds one dot.
        if(m_loading_point > m_limit_loading_point)
        {
            if(null != m_txt_load)
            {
                m_txt_load.text = "[ff0000]Loading";
            }
            m_loading_point = 0;
        }

        ++m_loading_point;
        m_txt_load.text += ".";
    }

    public void set_pb_value(float p_val)
    {
        switch (_load_type)
        {
            case load_type.first:
                {
                    if (m_pb_load != null)
                    {
                        m_pb_load.sliderValue = p_val;
                    }
                }
                break;
            case load_type.normal:
                {
                    if (_slider_progress_2 != null)
                    {
                        _slider_progress_2.sliderValue = p_val;
                    }


                    if (null != _label_text_2)
                    {
                        // The cast truncates, so 0.999 shows 99% and the 1.0 set by request_finish
                        // shows 100%.
                        int i_per = (int)(p_val * 100.0f);
                        System.Text.StringBuilder cs_str = new System.Text.StringBuilder();
                        cs_str.AppendFormat("{0}%", i_per);
                        _label_text_2.text = cs_str.ToString();
                    }

                }
                break;
        }
    }

    public override void start_panel()
    {
        // The main effect camera stays off while loading; finish turns it back on.
        mgr_input.singleton.set_main_eff_cam(false);

        int i_depth = 25;
        i_depth = mgr_gui.singleton.get_popup_depth();

        mgr_gui.adjust_depth(gameObject, i_depth);

        mgr_gui.singleton.set_sprite_bg("windown_background");

        mgr_gui.singleton._pl_background.start_panel();

        scene_info v_info = table_scene.singleton.find_info(mgr_loader.singleton._next_scene);
        // The black background's atlas and sprite are swapped only when the table entry has a
        // positive info_atlas_load and that atlas is found.
        if (null != v_info && null != _sprite_bg_black && 0 < v_info.info_atlas_load)
        {
            UIAtlas v_atlas = mgr_gui.singleton.get_ui_atlas(v_info.info_atlas_load);
            if(null != v_atlas)
            {
                _sprite_bg_black.atlas = v_atlas;
                _sprite_bg_black.spriteName = v_info.info_Sprite;
            }
        }

        m_loading_point = 0;

        if(null != m_txt_load)
        {
            m_txt_load.text = "[ff0000]Loading";
        }
        
        // Resets only the slider chosen by the current _load_type.
        set_pb_value(0.0f);

        mgr_gui.singleton._pl_load = this;

        // There is no fade-in here: start runs in the same call, so the scene load begins
        // immediately.
        start();
    }

    public override void start()
    {
        if(null != _query_compl)
        {
            // The callback is not cleared after it runs, so it fires again on any later start.
            _query_compl();
        }

        base.start();

        mgr_loader.singleton.load_next_scene();
    }

    public override void request_finish()
    {
        // While a quest controls the screen, requests return early until _b_ctl_continue is set.
        // After that, _b_ctl_quest is cleared below so later requests go through.
        if(_b_ctl_quest)
        {
            if(!_b_ctl_continue)
            {
                // 퀘스트에서 직접 로딩화면을 조작하는 경우. 조작 중에는 리퀘스트만이 가능하다.
                return;
            }
        }

        // 퀘스트 로드일 경우 이 시점에서 퀘스트가 활성화시킨 로딩이 끝났음을 기록한다.
        obj_quest v_quest = mgr_quest.singleton.get_active();
        if(null != v_quest)
        {
            v_quest._b_ctl_ui_load = false; // 프로시져는 끝나지 않았지만. 로딩화면의 프로시져는 끝났다.
        }
        _b_ctl_quest = false;

        set_pb_value(1.0f);

        mgr_gui.singleton._pl_load = null;

        base.request_finish();
    }

    public override void end_panel()
    {
        if(null == m_tw_end_alpha)
        {
            finish();
        }
        else
        {
            m_tw_end_alpha.eventReceiver = gameObject;
            m_tw_end_alpha.callWhenFinished = "finish";
            m_tw_end_alpha.from = 1.0f;
            m_tw_end_alpha.to = 0.0f;
            // No duration is set here, so the fade-out uses the tween's current duration.
            m_tw_end_alpha.ResetToBeginning();
            m_tw_end_alpha.enabled = true;
        }
    }

    public override void finish()
    {
        // Hides the background that start_panel started.
        mgr_gui.singleton._pl_background.set_active_bg(false);

        mgr_input.singleton.set_main_eff_cam(true);

        base.finish();
    }

    public enum load_type : int
    {
        /// <summary>
        /// first is the default value of _load_type.
        /// </summary>
        first = 0,
        normal,
    }
}
