/*
 * Shows a modal message panel with a configurable set of buttons, a dimming background layer, an
 * optional countdown that closes the panel, and a progress mode. A caller picks the layout with
 * show_msg, show_msg_regen or set_ui_process, sets text with set_message and
 * set_text_notice_and_btn, and may call set_auto_destroy, set_loader or set_lock_evt_hide first.
 * start_panel turns off the 3D UI and effect cameras, creates the background and sets depths, and
 * finish later restores the cameras and removes the background. Button handlers and the back
 * button record an event in m_e_event. finish uses that event to send the matching callback by
 * method name to m_receiver.
 */
using UnityEngine;

//! 메시지 패널
/*! 주로 알람이나 경고 메시지 표시를 위해 사용할 것
*/
public class ui_panel_msg : ui_panel_base
{
    public int m_index = -1; //!< 메시지 인덱스 - 만약 0 보다 작으면 관리되지 않는 메시지다. 그렇지 않으면 매니저에 의해 관리되는 특정 메시지 타입이다.
    public e_ui_msg_type m_type = e_ui_msg_type._e_invalid; //!< 메시지 타입

    public e_msg_event m_e_event = e_msg_event._e_invalid; //! 메시지 이벤트 (확인 or 취소?)

    public UILabel _lbl_notice;
    public bool m_auto_destroy = false; //!< 자동으로 파괴되나?
    /// <summary>
    /// Lifetime in seconds for an auto-closing panel, counted against m_cur_time in Update; only
    /// read while m_auto_destroy is true.
    /// </summary>
    public float m_expire_time = 0.0f;
    public float m_cur_time = 0.0f; //!< 현재까지 경과한 시간

    public GameObject m_btn_confirm; //!< 확인 버튼
    public UILabel m_lbl_confirm;
    public GameObject m_btn_close; //!< 취소 버튼
    public UILabel m_lbl_close;
    public GameObject m_btn_yes;
    public UILabel m_lbl_yes;
    public GameObject m_btn_no;
    public UILabel m_lbl_no;

    public GameObject m_btn_regen; //!< 다시하기
    public GameObject m_btn_giveup; //!< 포기하기
    public UILabel m_lbl_regen;
    public UILabel m_lbl_giveup;

    public UILabel m_lbl_price;
    public UISprite m_icon_gold;

    public GameObject m_ui_input; //!< 인풋 입력시
    public UILabel m_lbl_input_text;
    public UILabel m_lbl_input_title;
    public UIInput m_inp_input;
    public UIButtonMessage m_ok_msg_user, m_cancel_msg_user;

    public UILabel m_ui_msg; //!< 메시지 라벨
    /// <summary>
    /// Holds a composite format string while counting down; Update fills its {0} with the whole
    /// seconds left.
    /// </summary>
    public string m_str_msg = string.Empty;

    // 콜백 정보
    public GameObject m_receiver; //!< 콜백을 호출할 인스턴스
    /// <summary>
    /// Callbacks are sent by name with SendMessage and DontRequireReceiver, so a name with no
    /// matching method on the receiver is ignored without an error.
    /// </summary>
    public string m_callback_ok; //!< 확인시 호출할 함수
    public string m_callback_cancel; //!< 취소시 호출할 함수
    public string m_callback_yes;
    public string m_callback_no;

    public GameObject m_bg; //!< 3캠으로 세팅된 검은 배경 오브젝트
    public GameObject m_bg_layer; //!< 3캠으로 세팅된 검은 배경 오브젝트

    /// <summary>
    /// When true, start_panel leaves this panel's depth alone and only places the background panel
    /// one depth below it.
    /// </summary>
    bool _b_use_custom_depth = false; //!< 깊이 조정을 상위 클래스에서 직접하도록 할것인가?

    public UILabel m_lbl_process;
    public UISprite m_ui_process;
    public UISpriteAnimation m_ui_ani_process;

    public GameObject m_ui_gui;
    public GameObject m_map;

    /// <summary>
    /// Set through set_loader; when true start_panel creates no background layer, so m_bg_layer
    /// stays null and finish has nothing to destroy.
    /// </summary>
    bool _b_loader;


    /// <summary>
    /// Enabled state of the 3D UI camera captured in start_panel; finish puts it back.
    /// </summary>
    bool _save_3d_cam;

    /// <summary>
    /// Invoked once when the countdown runs out; finish clears it, so it cannot fire after the
    /// panel has closed.
    /// </summary>
    query_empty _time_expire_callback;

    public GameObject m_msg_box;

    // .. UI_MSG
    public e_ui_msg _type_msg;
    public UILabel m_lbl_ok_0; // 내부 확인버튼
    public UILabel m_lbl_ok_1; // 외부 확인버튼
    public UILabel m_lbl_cancel_0; // 내부 취소버튼
    public UILabel m_lbl_cancel_1; // 외부 취소버튼

    void Start()
    {

    }

    void Update()
    {
        // Without set_auto_destroy the panel never closes on its own and the text is never
        // rewritten here.
        if (false == m_auto_destroy) return;

        m_cur_time += Time.deltaTime;
        // Once time runs out, the expiry callback runs before request_finish. The timer and flag
        // are then reset so a panel that is still alive does not expire a second time.
        if (m_expire_time <= m_cur_time)
        {
            if (null != _time_expire_callback)
            {
                _time_expire_callback();
            }
            request_finish();
            m_cur_time = 0.0f;
            m_auto_destroy = false;
        }
        else
        {
            // The cast truncates rather than rounds. With m_expire_time 5 and m_cur_time 2.3, 2.7
            // seconds remain and the label shows 2, so the display reads 0 during the last second.
            int sec_expire = (int)(m_expire_time - m_cur_time);
            // The processing layout shows its text on m_lbl_process, while every other type uses
            // m_ui_msg; set_message picks the label the same way.
            if (m_type == e_ui_msg_type._e_processing)
            {
                m_lbl_process.text = string.Format(m_str_msg, sec_expire);
            }
            else
            {
                m_ui_msg.text = string.Format(m_str_msg, sec_expire);
            }
        }
    }

    public void set_use_custon_depth(bool p_use)
    {
        _b_use_custom_depth = p_use;
    }

    public void set_call_event_to_tw_start(GameObject p_receiver, string p_call_back)
    {
        
    }

    /// <summary>
    /// start_panel calls this every time, so the four inner and outer button labels are refreshed
    /// from the string table on each show. A label that is not assigned is skipped.
    /// </summary>
    public void set_text()
    {
        if (null != m_lbl_ok_0)
        {
            m_lbl_ok_0.text = table_string.singleton.get_string_by_key(60000022); //확인			
        }
        if (null != m_lbl_ok_1)
        {
            m_lbl_ok_1.text = table_string.singleton.get_string_by_key(60000022); //확인			
        }

        if (null != m_lbl_cancel_0)
        {
            m_lbl_cancel_0.text = table_string.singleton.get_string_by_key(60000023); //취소			
        }
        if (null != m_lbl_cancel_1)
        {
            m_lbl_cancel_1.text = table_string.singleton.get_string_by_key(60000023); //취소			
        }
    }

    /// <summary>
    /// Back-button handling, reached through on_back. It returns true only when the panel closed
    /// itself.
    /// </summary>
    bool process_back_btn()
    {
        // m_lock_button comes from the base class; while it is set, the back button does nothing
        // here.
        if (m_lock_button == true)
        {
            return false;
        }

        // UI MSG 체크 : back btn 처리
        e_msg_event _evt_temp = m_e_event;
        // Only the ok/cancel and yes/no layouts close on back, and both close as a cancel. Every
        // other layout ignores the back button.
        bool b_talk_off = false;

        // Branches that leave b_talk_off false keep m_e_event unchanged and fall through to return
        // false.
        if (_type_msg == e_ui_msg._e_none)
        {
        }
        else if (_type_msg == e_ui_msg._e_ok_cancel)
        {
            b_talk_off = true;
            m_e_event = e_msg_event._e_cancel;
        }
        else if (_type_msg == e_ui_msg._e_ok)
        {
        }
        else if (_type_msg == e_ui_msg._e_cancel)
        {
        }
        else if (_type_msg == e_ui_msg._e_regen)
        {
        }
        else if (_type_msg == e_ui_msg._e_input)
        {
        }
        else if (_type_msg == e_ui_msg._e_yes_no)
        {
            b_talk_off = true;
            m_e_event = e_msg_event._e_cancel;
        }

        // 특정 메세지는 back btn 처리를 하지 않기위한 처리 
        if (_lock_evt_hide == m_e_event)
        {            
            m_e_event = _evt_temp;
            return false;
        }

        if (true == b_talk_off)
        {
            hide_msg();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Switches to the progress layout by hiding every button, the input area and the message box,
    /// and showing the progress label, sprite and animation. Unlike the show_msg variants it does
    /// not call start_panel, so the caller still has to start the panel.
    /// </summary>
    public void set_ui_process()
    {
        if (null != m_btn_confirm)
        {
            m_btn_confirm.SetActive(false);
        }

        if (null != m_btn_yes)
        {
            m_btn_yes.SetActive(false);
        }

        if (null != m_btn_no)
        {
            m_btn_no.SetActive(false);
        }

        if (null != m_ui_input)
        {
            m_ui_input.SetActive(false);
        }

        if (null != m_btn_close)
        {
            m_btn_close.SetActive(false);
        }

        if (null != m_btn_regen)
        {
            NGUITools.SetActiveSelf(m_btn_regen, false);
        }

        if (null != m_btn_giveup)
        {
            m_btn_giveup.SetActive(false);
        }

        if (null != m_msg_box)
        {            
            m_msg_box.SetActive(false);
        }

        if (null != m_ui_msg)
        {
            m_ui_msg.enabled = false;
        }

        if (null != m_lbl_process)
        {
            m_lbl_process.enabled = true;
        }

        if (null != m_ui_ani_process)
        {
            m_ui_ani_process.enabled = true;
        }

        if (null != m_ui_process)
        {
            m_ui_process.enabled = true;
        }
    }

    /// <summary>
    /// Retry layout with a price shown beside the gold icon. It sets _type_msg itself, so the back
    /// button treats the panel as _e_regen, and it starts the panel at the end.
    /// </summary>
    public void show_msg_regen(ulong p_price)
    {
        _type_msg = e_ui_msg._e_regen;

        if (null != m_btn_confirm)
        {
            m_btn_confirm.SetActive(false);
        }

        if (null != m_btn_yes)
        {
            m_btn_yes.SetActive(false);
        }

        if (null != m_btn_no)
        {
            m_btn_no.SetActive(false);
        }

        if (null != m_ui_input)
        {
            m_ui_input.SetActive(false);
        }

        if (null != m_btn_close)
        {
            m_btn_close.SetActive(false);
        }

        if (null != m_btn_regen)
        {
            m_btn_regen.SetActive(true);
        }

        if (null != m_btn_giveup)
        {
            m_btn_giveup.SetActive(true);
        }

        if (null != m_lbl_price)
        {
            // The price is written as a plain unsigned number with no grouping or currency text.
            m_lbl_price.text = p_price.ToString();
        }

        if (null != m_icon_gold)
        {
            m_icon_gold.enabled = true;
        }

        start_panel();
    }

    /// <summary>
    /// Every branch sets each button's visibility explicitly, so a reused panel shows no leftovers
    /// from a previous type. _e_none hides all buttons.
    /// </summary>
    public void show_msg(e_ui_msg p_type)
    {
        _type_msg = p_type;

        if (p_type == e_ui_msg._e_none)
        {
            if (null != m_btn_confirm)
            {
                m_btn_confirm.SetActive(false);
            }
            if (null != m_btn_yes)
            {
                m_btn_yes.SetActive(false);
            }
            if (null != m_btn_no)
            {
                m_btn_no.SetActive(false);
            }
            if (null != m_ui_input)
            {
                m_ui_input.SetActive(false);
            }
            if (null != m_btn_close)
            {
                m_btn_close.SetActive(false);
            }
            if (null != m_btn_regen)
            {
                m_btn_regen.SetActive(false);
            }
            if (null != m_btn_giveup)
            {
                m_btn_giveup.SetActive(false);
            }
        }
        else if (p_type == e_ui_msg._e_ok_cancel)
        {
            // Only the ok/cancel, ok and yes/no layouts set the notice text from the string table.
            // To replace it, call set_text_notice_and_btn after show_msg.
            if (null != _lbl_notice)
            {
                _lbl_notice.text = table_string.singleton.get_string_by_key(2078);
            }
            if (null != m_btn_confirm)
            {
                m_btn_confirm.SetActive(true);
            }
            if (null != m_btn_yes)
            {
                m_btn_yes.SetActive(false);
            }
            if (null != m_btn_no)
            {
                m_btn_no.SetActive(false);
            }
            if (null != m_btn_close)
            {
                m_btn_close.SetActive(true);                
            }
            if (null != m_ui_input)
            {
                m_ui_input.SetActive(false);
            }
            if (null != m_btn_regen)
            {
                m_btn_regen.SetActive(false);
            }
            if (null != m_btn_giveup)
            {
                m_btn_giveup.SetActive(false);
            }            
        }
        else if (p_type == e_ui_msg._e_ok)
        {
            if (null != _lbl_notice)
            {
                _lbl_notice.text = table_string.singleton.get_string_by_key(2079);
            }
            if (null != m_btn_confirm)
            {
                m_btn_confirm.SetActive(true);
            }
            if (null != m_btn_yes)
            {
                m_btn_yes.SetActive(false);
            }
            if (null != m_btn_no)
            {
                m_btn_no.SetActive(false);
            }
            if (null != m_btn_close)
            {
                m_btn_close.SetActive(false);
            }
            if (null != m_ui_input)
            {
                m_ui_input.SetActive(false);
            }
            if (null != m_btn_regen)
            {
                m_btn_regen.SetActive(false);
            }
            if (null != m_btn_giveup)
            {
                m_btn_giveup.SetActive(false);
            }
        }
        else if (p_type == e_ui_msg._e_cancel)
        {
            if (null != m_btn_confirm)
            {
                m_btn_confirm.SetActive(false);
            }
            if (null != m_btn_yes)
            {
                m_btn_yes.SetActive(false);
            }
            if (null != m_btn_no)
            {
                m_btn_no.SetActive(false);
            }
            if (null != m_ui_input)
            {
                m_ui_input.SetActive(false);
            }
            if (null != m_btn_close)
            {
                m_btn_close.SetActive(true);
            }
            if (null != m_btn_regen)
            {
                m_btn_regen.SetActive(false);
            }
            if (null != m_btn_giveup)
            {
                m_btn_giveup.SetActive(false);
            }
        }
        else if (p_type == e_ui_msg._e_regen)
        {
            if (null != m_btn_confirm)
            {
                m_btn_confirm.SetActive(false);
            }
            if (null != m_btn_yes)
            {
                m_btn_yes.SetActive(false);
            }
            if (null != m_btn_no)
            {
                m_btn_no.SetActive(false);
            }
            if (null != m_ui_input)
            {
                m_ui_input.SetActive(false);
            }
            if (null != m_btn_close)
            {
                m_btn_close.SetActive(false);
            }
            if (null != m_btn_regen)
            {
                m_btn_regen.SetActive(true);
            }
            if (null != m_btn_giveup)
            {
                m_btn_giveup.SetActive(true);
            }
        }
        else if (p_type == e_ui_msg._e_input)
        {            
            if (null != m_btn_confirm)
            {
                m_btn_confirm.SetActive(true);
            }
            if (null != m_btn_yes)
            {
                m_btn_yes.SetActive(false);
            }
            if (null != m_btn_no)
            {
                m_btn_no.SetActive(false);
            }
            if (null != m_ui_input)
            {
                m_ui_input.SetActive(true);
            }
            if (null != m_btn_close)
            {
                m_btn_close.SetActive(true);
            }
            if (null != m_btn_regen)
            {
                m_btn_regen.SetActive(false);
            }
            if (null != m_btn_giveup)
            {
                m_btn_giveup.SetActive(false);
            }
            // The input layout hides the main message label; set_message then writes to the input
            // title instead. The yes/no branch turns the label back on, and the other branches
            // leave its state as it is.
            if (null != m_ui_msg)
            {
                m_ui_msg.enabled = false;
            }
        }
        else if (p_type == e_ui_msg._e_yes_no)
        {
            if (null != _lbl_notice)
            {
                _lbl_notice.text = table_string.singleton.get_string_by_key(2078);
            }
            if (null != m_btn_confirm)
            {
                m_btn_confirm.SetActive(false);
            }
            if (null != m_btn_yes)
            {
                m_btn_yes.SetActive(true);
            }
            if (null != m_btn_no)
            {
                m_btn_no.SetActive(true);
            }
            if (null != m_ui_input)
            {
                m_ui_input.SetActive(false);
            }
            if (null != m_btn_close)
            {
                m_btn_close.SetActive(false);
            }
            if (null != m_btn_regen)
            {
                m_btn_regen.SetActive(false);
            }
            if (null != m_btn_giveup)
            {
                m_btn_giveup.SetActive(false);
            } 
            if (null != m_ui_msg)
            {
                m_ui_msg.enabled = true;
            }
        }

        // Each layout, including _e_none, ends by starting the panel, so show_msg is the last
        // setup call. Settings that start_panel reads, such as set_loader or set_use_custon_depth,
        // must be made before it.
        start_panel();
    }

    public void hide_msg()
    {
        // 우선 뒤로가기 처리
        request_finish();
    }

    /// <summary>
    /// The result depends on the state at call time. With auto-destroy on, the text is kept as a
    /// format string and shown with the full lifetime, so set_auto_destroy must come before this
    /// call for a countdown. Without it, the text goes to the progress label, the input title or
    /// the main label.
    /// </summary>
    public void set_message(string p_str_msg)
    {
        if (true == m_auto_destroy)
        {
            m_str_msg = p_str_msg;

            if (m_type == e_ui_msg_type._e_processing)
            {
                // The first frame shows the whole lifetime. For "{0}s left" with a 5.5 second
                // lifetime this gives "5s left", before Update starts counting down.
                m_lbl_process.text = string.Format(p_str_msg, (int)m_expire_time);
            }
            else
            {
                m_ui_msg.text = string.Format(p_str_msg, (int)m_expire_time);
            }
        }
        else
        {
            if (m_type == e_ui_msg_type._e_processing)
            {
                m_lbl_process.text = p_str_msg;
            }
            else if (_type_msg == e_ui_msg._e_input)
            {
                if (null != m_lbl_input_title)
                {
                    Debug.Log("set_message : " + p_str_msg);
                    m_lbl_input_title.text = p_str_msg;
                }
            }
            else
            {                
                // Only this branch stores the text in m_str_msg; the progress and input branches
                // leave the stored string unchanged.
                m_str_msg = p_str_msg;
                m_ui_msg.text = p_str_msg;
            }
        }
    }

    /// <summary>
    /// Records an ok. If ok is the locked event, the panel stays open and the ok callback is sent
    /// right away, once per click. Otherwise the panel closes and finish sends the callback.
    /// </summary>
    public void on_click_ok() // UI MSG : 내부 확인버튼
    {
        m_e_event = e_msg_event._e_ok;

        if (_lock_evt_hide == m_e_event)
        {
            if (null != m_receiver && false == string.IsNullOrEmpty(m_callback_ok))
            {
                if (null != m_inp_input && _type_msg == e_ui_msg._e_input)
                {
                    // For the input layout the callback receives the typed text after
                    // NGUITools.StripSymbols has processed it, instead of no argument.
                    string str_string = NGUITools.StripSymbols(m_inp_input.text);
                    m_receiver.SendMessage(m_callback_ok, str_string, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    m_receiver.SendMessage(m_callback_ok, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else
        {
            hide_msg();
        }
    }

    /// <summary>
    /// Same pattern as on_click_ok but for cancel. A locked cancel keeps the panel open and calls
    /// the cancel callback directly, passing the stripped input text for the input layout.
    /// </summary>
    public void on_click_cancel() // UI MSG : 내부 취소버튼
    {
        m_e_event = e_msg_event._e_cancel;

        if (_lock_evt_hide == m_e_event)
        {
            if (null != m_receiver && false == string.IsNullOrEmpty(m_callback_cancel))
            {
                if (null != m_inp_input && _type_msg == e_ui_msg._e_input)
                {
                    string str_string = NGUITools.StripSymbols(m_inp_input.text);
                    m_receiver.SendMessage(m_callback_cancel, str_string, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    m_receiver.SendMessage(m_callback_cancel, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else
        {
            hide_msg();
        }
        
    }

    /// <summary>
    /// Destroys the object directly without going through finish. No callback is sent, the manager
    /// entries and background layer are not removed, and the cameras are not restored.
    /// </summary>
    public void destroy_msg()
    {
        GameObject.DestroyObject(gameObject);
    }

    public override string type()
    {
        return type_name();
    }

    /// <summary>
    /// Static so callers can compare against type() without an instance.
    /// </summary>
    public static string type_name()
    {
        return "ui_panel_msg";
    }

    public override bool on_back()
    {
        return process_back_btn();
    }

    /// <summary>
    /// Overrides the base start to prepare the modal before any animation. It saves and disables
    /// the 3D UI camera, disables the effect camera, and creates the background unless in loader
    /// mode. It then sets depths, refreshes the button labels and either starts at once or hands
    /// off to the base class.
    /// </summary>
    public override void start_panel()
    {
        //일단 3D 카메라(in-game)을 먼저 비활성화해준다.
        if (null != mgr_gui.singleton._ui_3d_cam)
        {
            // The camera state is captured only when the camera exists; otherwise _save_3d_cam
            // keeps its previous value, which is false by default.
            _save_3d_cam = mgr_gui.singleton._ui_3d_cam.enabled;
        }

        mgr_gui.singleton.set_ui_3d_cam(false);
        mgr_input.singleton.set_main_eff_cam(false);

        // 배경을 둔다
        int _background_depth = 25;
        if (!_b_loader)
        {
            // A prefab already held by the GUI manager is preferred; otherwise the background is
            // loaded from its resource path.
            if (null != mgr_gui.singleton._pf_pl_bg)
            {
                m_bg_layer = mgr_gui.singleton.create_ui_by_prefabs(mgr_gui.singleton._pf_pl_bg, e_ui_anchor._e_center);
            }
            else
            {
                m_bg_layer = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_bg", e_ui_anchor._e_center);
            }   
         
            if (null != m_bg_layer)
            {
                m_bg_layer.SetActive(true);
                // The background is given the same layer as this panel so the same UI camera
                // renders both.
                m_bg_layer.layer = this.gameObject.layer;
            }
            if (_b_use_custom_depth == false) 
            {
                mgr_gui.adjust_depth(m_bg_layer.gameObject, _background_depth - 1);
            }
            else
            {
                //배경 패널을 본 패널보다 z-index를 낮게 설정한다.
                bool confirm_panel_consistency = true;

                UIPanel panel = this.gameObject.GetComponent<UIPanel>();
                if (panel == null)
                {
                    log_reporter.ReportError("panel_msg has no UIPanel component.");
                    confirm_panel_consistency = false;
                }

                UIPanel panel_background = m_bg_layer.gameObject.GetComponent<UIPanel>();
                if (confirm_panel_consistency == true && panel_background == null)
                {
                    log_reporter.ReportError("panel_bg has no UIPanel component.");
                    confirm_panel_consistency = false;
                }

                if (confirm_panel_consistency == true)
                {
                    panel_background.depth = panel.depth - 1;
                }
            }
        }

        if (_b_use_custom_depth == false)
        {
            mgr_gui.adjust_depth(this.gameObject, _background_depth);
        }

        set_text();

        //panel의 타입에 따라 action을 둔다.

        if (m_type == e_ui_msg_type._e_processing)
        {
            start();
        }
        else
        {
            base.start_panel();
        }
    }

    /// <summary>
    /// For a managed type, the panel and its background are shifted along z by -5 times the enum's
    /// integer value. A value of 3 moves both by -15, so different message types do not share the
    /// same depth plane.
    /// </summary>
    public override void start()
    {
        if (m_type != e_ui_msg_type._e_invalid)
        { // 화면의 제일 앞쪽에 배치하도록 한다.
            Vector3 v_gui_position = this.gameObject.transform.localPosition;
            float z_offset = -5.0f * (int)(m_type);
            v_gui_position.z += z_offset;

            if (null != m_bg_layer)
            {
                m_bg_layer.transform.localPosition = v_gui_position;
            }
            this.gameObject.transform.localPosition = v_gui_position;            
        }

        base.start();
    }

    /// <summary>
    /// The processing layout and any panel missing either tween finish at once. Otherwise the panel
    /// fades its alpha from 1 to 0 and squashes its height from 1 to 0.01, and finish runs when the
    /// scale tween completes.
    /// </summary>
    public override void end_panel()
    {
        if (m_type == e_ui_msg_type._e_processing)
        {
            finish();
        }
        else
        {
            if (null == m_tw_end_alpha)
            {
                finish();
                return;
            }

            if (null == m_tw_start_scale)
            {
                finish();
                return;
            }

            m_tw_end_alpha.from = 1.0f;
            m_tw_end_alpha.to = 0.0f;
            m_tw_end_alpha.ResetToBeginning();
            m_tw_end_alpha.enabled = true;

            m_tw_start_scale.eventReceiver = this.gameObject;
            // NGUI calls this method by name on eventReceiver when the tween ends; renaming finish
            // would stop the close sequence here.
            m_tw_start_scale.callWhenFinished = "finish";

            m_tw_start_scale.from.x = 1.0f;
            m_tw_start_scale.from.y = 1.0f;
            m_tw_start_scale.from.z = 1.0f;

            m_tw_start_scale.to.x = 1.0f;
            m_tw_start_scale.to.y = 0.01f;
            m_tw_start_scale.to.z = 1.0f;

            m_tw_start_scale.ResetToBeginning();
            m_tw_start_scale.enabled = true;
        }
    }

    /// <summary>
    /// Final cleanup, run on every path through end_panel. It clears the expiry callback, removes
    /// the panel from the GUI manager by type and by index, sends one callback according to
    /// m_e_event, destroys the background and restores the cameras.
    /// </summary>
    public override void finish()
    {
        _time_expire_callback = null;

        // 관리되는 메시지 타입이었다면
        if (m_type != e_ui_msg_type._e_invalid)
        {
            mgr_gui.singleton.remove_type_msg(m_type);
        }

        // 관리되는 인덱스 값이 있는 메시지라면
        if (m_index > -1)
        {
            mgr_gui.singleton.remove_msg_by_index(m_index);
        }

        // 콜백 호출
        if (m_e_event == e_msg_event._e_ok)
        {
            if (null != m_receiver && false == string.IsNullOrEmpty(m_callback_ok))
            {
                if (null != m_inp_input && _type_msg == e_ui_msg._e_input)
                {
                    string str_string = NGUITools.StripSymbols(m_inp_input.text);
                    m_receiver.SendMessage(m_callback_ok, str_string, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    m_receiver.SendMessage(m_callback_ok, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else if (m_e_event == e_msg_event._e_cancel)
        {
            if (null != m_receiver && false == string.IsNullOrEmpty(m_callback_cancel))
            {
                m_receiver.SendMessage(m_callback_cancel, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            if (null != m_receiver && false == string.IsNullOrEmpty(m_callback_ok))
            {
                m_receiver.SendMessage(m_callback_ok, SendMessageOptions.DontRequireReceiver);
            }
        }

        // 배경 삭제!
        if (null != m_bg_layer)
        {
            GameObject.DestroyObject(m_bg_layer);
            m_bg_layer = null;
        }

        mgr_gui.singleton.set_ui_3d_cam(_save_3d_cam);
        // The 3D UI camera gets its saved state back, but the effect camera is always re-enabled,
        // whatever its state was before start_panel.
        mgr_input.singleton.set_main_eff_cam(true);

        base.finish();
    }

    /// <summary>
    /// Starts a countdown of p_expire seconds from zero. Call it before set_message so the text is
    /// treated as a format string. A lifetime of 0 or less closes the panel on the next Update.
    /// </summary>
    public void set_auto_destroy(float p_expire, query_empty p_expire_callback)
    {
        m_auto_destroy = true;
        m_expire_time = p_expire;
        m_cur_time = 0.0f; //! init!!!
        _time_expire_callback = p_expire_callback;
    }

    public void set_loader(bool p_val)
    {
        _b_loader = p_val;
    }

    /// <summary>
    /// A matching event keeps the panel open: the button handlers then send their callback without
    /// closing, and the back button is ignored.
    /// </summary>
    public void set_lock_evt_hide(e_msg_event p_evt)
    {
        _lock_evt_hide = p_evt;
    }

    public e_msg_event _lock_evt_hide = e_msg_event._e_invalid;

    /// <summary>
    /// Overrides the notice text for any type. Button labels change only for _e_ok (confirm, from
    /// p_yes) and _e_yes_no (yes and no). Call it after show_msg, because show_msg writes the
    /// string-table notice for some types.
    /// </summary>
    public void set_text_notice_and_btn(e_ui_msg p_type, string p_notice, string p_yes, string p_no)
    {
        if (null != _lbl_notice)
        {
            _lbl_notice.text = p_notice;
        }

        if (p_type == e_ui_msg._e_none)
        {
        }
        else if (p_type == e_ui_msg._e_ok_cancel)
        {
        }
        else if (p_type == e_ui_msg._e_ok)
        {
            if (null != m_lbl_confirm)
            {
                m_lbl_confirm.text = p_yes;
            }
        }
        else if (p_type == e_ui_msg._e_cancel)
        {
        }
        else if (p_type == e_ui_msg._e_regen)
        {
        }
        else if (p_type == e_ui_msg._e_input)
        {
            
        }
        else if (p_type == e_ui_msg._e_yes_no)
        {
            if (null != m_lbl_yes)
            {
                m_lbl_yes.text = p_yes;
            }
            if (null != m_lbl_no)
            {
                m_lbl_no.text = p_no;
            }
        }
    }
}
