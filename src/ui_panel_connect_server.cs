/*
 * Login panel that loads a saved account into the ID and password inputs and, while shown, keeps
 * retrying the ES connection at a fixed interval. start_panel registers the panel in
 * mgr_gui._pl_connect_server. start then loads the stored account, launches the retry coroutine
 * and calls base.start. send_auth_req reads both inputs, sends them through mgr_wrap_net and saves
 * them back as an auto-access account; it shares m_st_prefs_account with on_check and
 * load_pref_account. on_connect_gs closes this panel and opens the game-server connection panel,
 * and end_panel plays a collapse animation that ends in finish.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class ui_panel_connect_server : ui_panel_base
{
    public GameObject m_btn_enter;
    public UIInput m_input_id;
    public UIInput m_input_pw;
    public UIToggle m_cb_account;

    public string _str_id;
    private string _str_pw;

    // private
    private float m_f_timer = 5000.0f;
    /// <summary>
    /// Seconds waited between connection checks in coroutine_update_server, 20 by default.
    /// </summary>
    public float m_f_retry = 20.0f;

    /// <summary>
    /// Account record shared by three methods: load_pref_account fills it, on_check sets its
    /// auto-access flag, and send_auth_req overwrites and saves it.
    /// </summary>
    private st_prefs_account m_st_prefs_account;

    public UILabel m_lbl_explain;

    public int m_msg_index = -1;

    public string _id = string.Empty;
    public string _pw = string.Empty;

    public qualalio.gs_group_info _info = null;

    private void Awake()
    {
    }
    private void Start()
    {
    }


    // connection retry
    private IEnumerator coroutine_update_server()
    {
        // The check comes before the wait, so the first attempt is immediate and later ones follow
        // every m_f_retry seconds for as long as Unity keeps the coroutine running.
        while (true)
        {
            update_connect_server();
            yield return new WaitForSeconds(m_f_retry);
        }
    }
    public void start_coroutine_server()
    {
        StartCoroutine(coroutine_update_server());
    }

    private void update_connect_server()
    {
        // Connects only when the network manager exists and ES is not already connected, so
        // repeated calls while connected do nothing.
        if (null != mgr_network.singleton && false == mgr_network.singleton.is_es_connected())
        {
            // With either loader login flag set, the native login ID is passed; otherwise an empty
            // string is passed.
            if (mgr_loader.singleton.m_b_kakao || mgr_loader.singleton.m_b_facebook)
            {
                mgr_network.singleton.connect_es(mgr_wrap_native.singleton._login._id);
            }
            else
            {
                mgr_network.singleton.connect_es(string.Empty);
            }
        }
    }
    public void try_reconnect_es()
    {
        // 이미 연결 되었다면 실패 할 수 있다
        if (null != mgr_network.singleton)
        {
            if (!mgr_network.singleton.is_es_connected())
            {
                Debug.Log("ui_login : show msg");
            }
        }
    }

    private void OnEnable()
    {
    }

    private void send_auth_req()
    {
        Debug.Log("ui_login : send_auth_req()");

        if (m_input_id && m_input_pw)
        {
            // Symbols are stripped from each input. An input that is empty after stripping ends
            // the request before anything is sent or saved.
            string id = NGUITools.StripSymbols(m_input_id.text);
            if (!System.String.IsNullOrEmpty(id))
            {
                Debug.Log("ui_login : send_auth_req m_input_id: " + id);
                _str_id = id;
            }
            else
            {
                return;
            }

            id = NGUITools.StripSymbols(m_input_pw.text);
            if (!System.String.IsNullOrEmpty(id))
            {
                Debug.Log("ui_login : send_auth_req m_input_pw set");
                _str_pw = id;
            }
            else
            {
                return;
            }
        }
        else
        {
            Debug.Log("ui_login : send_auth_req() m_input_id && m_input_pw null ");
            return;
        }

        mgr_wrap_net.singleton.send_auth_req(_str_id, _str_pw);

        // After sending, the entered credentials are stored with auto-access turned on, whatever
        // the checkbox state.
        m_st_prefs_account._b_auto_access = true;
        m_st_prefs_account._id = _str_id;
        m_st_prefs_account._pwd = _str_pw;

        mgr_network.singleton.network.save_st_prefs_account(m_st_prefs_account);
    }

    public void on_check()
    {
        m_st_prefs_account._b_auto_access = m_cb_account.isChecked;
    }
    public void load_pref_account()
    {
        m_st_prefs_account = mgr_network.singleton.network.load_st_prefs_account();
        // The inputs are filled only when auto-access was saved. If the saved ID is empty, fixed
        // fallback values go into both fields.
        if (m_st_prefs_account._b_auto_access)
        {
            m_input_id.text = m_st_prefs_account._id;
            m_input_pw.text = m_st_prefs_account._pwd;

            if (m_input_id.text == string.Empty)
            {
                m_input_id.text = "test";
                m_input_pw.text = "2580";
            }
        }

        // The checkbox mirrors the loaded flag, and is skipped when it is not assigned.
        if (null != m_cb_account)
        {
            m_cb_account.isChecked = m_st_prefs_account._b_auto_access;
        }
    }

    public void on_load_table()
    {
        request_finish();
    }
    public void on_connect_gs()
    {
        // This panel is closed first. The game-server panel is then created at the centre anchor
        // and started if it carries that component.
        request_finish();

        GameObject go = mgr_gui.singleton.create_ui_by_path("res_ui_base/panel/panel_connect_gs", e_ui_anchor._e_center);
        if (null != go)
        {
            ui_panel_connect_gs pl = go.GetComponent<ui_panel_connect_gs>();
            if (null != pl)
            {
                pl.start_panel();
            }
        }
    }
    override public void start_panel()
    {
        mgr_gui.singleton._pl_connect_server = this;
        base.start_panel();
    }
    override public void start()
    {
        load_pref_account();
        start_coroutine_server();
        base.start();
    }
    override public void request_finish()
    {
        mgr_gui.singleton._pl_connect_server = null;
        base.request_finish();
    }
    override public void end_panel()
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
        // in/out animation
        m_tw_start_scale.eventReceiver = this.gameObject;
        m_tw_start_scale.callWhenFinished = "finish";	// 애니메이션이 끝나면 호출 할 함수. finish 또는 type callback (객체 함수) 이어야 한다.
        m_tw_start_scale.from.x = 1.0f;
        m_tw_start_scale.from.y = 1.0f;
        m_tw_start_scale.from.z = 1.0f;
        m_tw_start_scale.to.x = 1.0f;
        m_tw_start_scale.to.y = 0.01f;
        m_tw_start_scale.to.z = 1.0f;
        m_tw_start_scale.ResetToBeginning();
        m_tw_start_scale.enabled = true;
    }
    override public void finish()
    {
        base.finish();
    }
}
